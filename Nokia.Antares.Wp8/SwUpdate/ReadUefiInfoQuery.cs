/*
 * Collects boot manager details from a phone in flash mode into a string dictionary. It opens a
 * boot manager through the injected factory and takes one InfoQuery snapshot. Six fields are
 * copied under fixed keys while the session is open. Every value is a string, so the dictionary
 * stays usable after the using block disposes the session.
 */
using System.Collections.Generic;
using Nokia.Antares.Query;
using Nokia.Murzim.Uefi.BootManager;

namespace Nokia.Antares.Wp8.SwUpdate
{
    /// <summary>
    /// This Query reads Uefi Info
    /// </summary>
    [PhoneMode(PhoneMode.FlashMode)]
    [Wp8Contract]
    public sealed class ReadUefiInfoQuery : Query<IDictionary<string, string>>
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory = null;
        /// <summary>
        /// Executes query
        /// </summary>
        protected override IDictionary<string, string> ExecuteCore()
        {
            // Each Add below uses a different literal key, so the Add calls cannot collide.
            Dictionary<string, string> retValResult = new Dictionary<string, string>();
            IMurzimBootManager bootManager = null;
            BootManagerInfoQuery bootManagerInfoQuery;

            using (this.Factory.Create(out bootManager))
            {
                bootManagerInfoQuery = bootManager.InfoQuery();
                retValResult.Add("UefiApp", bootManagerInfoQuery.UefiApp.ToString());
                // Invariant culture keeps the number free of locale-specific formatting on any
                // host.
                retValResult.Add("BlockTransferSize", bootManagerInfoQuery.BlockTransferSize.ToString(System.Globalization.CultureInfo.InvariantCulture));
                // Versions are stored as Major.Minor, so Major 2 with Minor 10 becomes "2.10", not
                // "2.1".
                retValResult.Add("FlashAppApplicationVersion", string.Format("{0}.{1}", bootManagerInfoQuery.FlashAppApplicationVersion.Major, bootManagerInfoQuery.FlashAppApplicationVersion.Minor));
                retValResult.Add("FlashAppProtocolVersion", string.Format("{0}.{1}", bootManagerInfoQuery.FlashAppProtocolVersion.Major, bootManagerInfoQuery.FlashAppProtocolVersion.Minor));
                retValResult.Add("BootManagerApplicationVersion", string.Format("{0}.{1}", bootManagerInfoQuery.BootManagerApplicationVersion.Major, bootManagerInfoQuery.BootManagerApplicationVersion.Minor));
                retValResult.Add("BootManagerProtocolVersion", string.Format("{0}.{1}", bootManagerInfoQuery.BootManagerProtocolVersion.Major, bootManagerInfoQuery.BootManagerProtocolVersion.Minor));
            }
            return retValResult;
        }
    }
}
