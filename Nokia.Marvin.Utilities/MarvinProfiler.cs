using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Nokia.Marvin.Utilities
{
    /// <summary>
    /// Zips the parts of the Marvin config folder that the user ticked in the <see cref="MarvinProfilerForm"/>
    /// into an offline profile (*.OflPro). Each part is a folder of the config folder named as on the form
    /// (Ta_release and EepCfgFiles are folders of ProductApi); the offline config files are its *.ofl files.
    /// </summary>
    public class MarvinProfiler
    {
        private MarvinTraceSource trace = new MarvinTraceSource(typeof(MarvinProfiler).Namespace);
        private string configDir;

        /// <summary>
        /// Initializes a new instance of the <see cref="MarvinProfiler"/> class.
        /// </summary>
        /// <param name="configDir">The Marvin config folder.</param>
        public MarvinProfiler(string configDir)
        {
            // Full path with no trailing separator, so entry names can be cut at configDir.Length
            // + 1. Example: "C:\Users\Marvin\" becomes "C:\Users\Marvin", and
            // "C:\Users\Marvin\Drivers\a.dll" gives the entry "Drivers/a.dll".
            this.configDir = Path.GetFullPath(configDir).TrimEnd(Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Zips the chosen parts of the config folder into <paramref name="fileName"/>, reporting each file and the end to the form.
        /// </summary>
        public void CompressProfile(string fileName, bool drivers, bool productApi, bool taRelease, bool eepCfgFiles, bool ofl,
            bool localCfg, bool testExecutive, bool testplan, bool flashFiles, MarvinProfilerForm form)
        {
            // This runs on the worker thread. The form methods called here post themselves to the
            // UI thread.
            form.toggleUI(false);
            try
            {
                List<string> files = new List<string>();
                if (drivers) files.AddRange(this.GetFiles("Drivers"));
                if (productApi)
                {
                    // The trailing separator keeps the prefix test from also matching a sibling
                    // folder such as "Ta_release2".
                    string taReleaseDir = Path.Combine(this.configDir, "ProductApi", "Ta_release") + Path.DirectorySeparatorChar;
                    string eepCfgDir = Path.Combine(this.configDir, "ProductApi", "EepCfgFiles") + Path.DirectorySeparatorChar;
                    files.AddRange(this.GetFiles("ProductApi").Where(f => (taRelease || !f.StartsWith(taReleaseDir)) && (eepCfgFiles || !f.StartsWith(eepCfgDir))));
                }
                // Offline files are taken only from the top level of the config folder, not from
                // subfolders.
                if (ofl) files.AddRange(Directory.GetFiles(this.configDir, "*" + MarvinInfo.OfflineFileExtension));
                if (localCfg) files.AddRange(this.GetFiles("LocalConfig"));
                if (testExecutive) files.AddRange(this.GetFiles("TestExecutive"));
                if (testplan) files.AddRange(this.GetFiles("TestPlan"));
                if (flashFiles) files.AddRange(this.GetFiles("FlashFiles"));

                // FileMode.Create overwrites an existing profile. Disposing the archive writes the
                // zip directory and closes the stream.
                using (ZipArchive zip = new ZipArchive(new FileStream(fileName, FileMode.Create), ZipArchiveMode.Create))
                {
                    foreach (string file in files)
                    {
                        form.UpdateStatus(file);
                        // Zip entry names use '/' as the separator, whatever the platform
                        // separator is.
                        zip.CreateEntryFromFile(file, file.Substring(this.configDir.Length + 1).Replace(Path.DirectorySeparatorChar, '/'));
                    }
                }
                this.trace.TraceVerbose("Profile {0}: {1} files", fileName, files.Count);
                form.FormClose(true);
            }
            catch (Exception e)
            {
                // On failure the form stays open and its controls are enabled again, so the user
                // can retry.
                this.trace.TraceError("Profile {0} not created: {1}", fileName, e.Message);
                form.toggleUI(true);
            }
        }

        /// <summary>
        /// A missing part folder only logs a warning and adds no files, so the profile is still
        /// created.
        /// </summary>
        private string[] GetFiles(string part)
        {
            string dir = Path.Combine(this.configDir, part);
            if (!Directory.Exists(dir))
            {
                this.trace.TraceWarning("{0} not found", dir);
                return new string[0];
            }
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
        }
    }
}
