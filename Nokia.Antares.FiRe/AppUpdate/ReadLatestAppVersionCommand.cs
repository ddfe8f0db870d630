/*
 * Finds the install packet with the highest dotted numeric version among all packets the
 * repository lists for one application id. ExecuteCore fetches the id list, loads each packet one
 * by one, and keeps the largest according to Compare, which first turns both version strings into
 * integer parts through Convert.
 */
using System;
using System.Collections.ObjectModel;
using Nokia.Antares.Command;
using Nokia.FiRe.Repository;

namespace Nokia.Antares.FiRe.AppUpdate
{
    [FiReContract]
    public class ReadLatestAppVersionCommand : Command<InstallPacket>
    {
        /// <summary>
        /// Handed to each new RepositoryClient as its access settings.
        /// </summary>
        [Dependency]
        internal ServerAccessProperties ServerAccessProperties;

        private readonly int appId;

        public ReadLatestAppVersionCommand(int appId)
        {
            this.appId = appId;
        }

        protected override InstallPacket ExecuteCore()
        {
            var repositoryClient = new RepositoryClient { AccessProperties = ServerAccessProperties };
            ReadOnlyCollection<long> list = repositoryClient.GetInstallPacketList(appId);
            if (list.Count > 0)
            {
                // The first listed packet seeds the maximum; with equal versions the earlier
                // packet stays, since only a strictly greater result replaces it.
                InstallPacket maxPacket = repositoryClient.GetInstallPacket(list[0]);
                for (int i = 1; i < list.Count; i++)
                {
                    long id = list[i];
                    InstallPacket packet = repositoryClient.GetInstallPacket(id);
                    if (Compare(packet.Version, maxPacket.Version) > 0)
                    {
                        maxPacket = packet;
                    }
                }

                return maxPacket;
            }

            // An app with no listed packets yields null rather than an exception.
            return null;
        }


        private int Compare(string a, string b)
        {
            int[] aparts = Convert(a);
            int[] bparts = Convert(b);
            for (int index = 0; index < Math.Min(aparts.Length, bparts.Length); index++)
            {
                int aversion = aparts[index];
                int bversion = bparts[index];
                if (aversion != bversion)
                {
                    // Parts compare as numbers from left to right, so 1.10 ranks above 1.9 because
                    // 10 exceeds 9.
                    return aversion - bversion;
                }
            }

            // When one version is a prefix of the other, the longer wins, so 1.2.0 ranks above
            // 1.2.
            return aparts.Length - bparts.Length;
        }

        private int[] Convert(string version)
        {
            string[] parts = version.Split('.');
            int[] result = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                // An empty or non-numeric part makes int.Parse throw, which fails the whole
                // command.
                result[i] = int.Parse(parts[i]);
            }

            return result;
        }
    }
}
