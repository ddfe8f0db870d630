/*
 * Fully reflashes a phone in flash mode from a software update package. ExecuteCore first runs
 * VerifyUefiReadyCommand. It then reads the package's VPL file for image names, resolves each name
 * against the VPL's folder and runs FlashDeviceCommand with user-data erasing turned on.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Nokia.Antares.Activity;
using Nokia.Antares.Wp8.Adaptation;

namespace Nokia.Antares.Wp8.SwUpdate
{
    /// <summary>
    /// Activity for performing full flashing
    /// Requires Flash Mode
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.FlashMode)]
    public sealed class RefurbishActivity : Activity.Activity
    {
        [Dependency]
        internal IActionContext ActionContext = null;

        private readonly string vplPath;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vplPath">Software Update package file path</param>
        public RefurbishActivity(string vplPath)
        {            
            this.vplPath = vplPath;
        }

        /// <summary>
        /// Executes Activity
        /// </summary>
        protected override void ExecuteCore()
        {
            ActionContext.Execute(new VerifyUefiReadyCommand(), this.CancellationToken);
            // GetImageFilePaths is evaluated as an argument, so the VPL file is read only after
            // the UEFI check has completed without throwing.
            ActionContext.Execute(new FlashDeviceCommand(GetImageFilePaths(), true), this.CancellationToken);
        }

        private IEnumerable<string> GetImageFilePaths()
        {
            var imageFileSetQuery = new GetImageFilesFromVplFileQuery(vplPath);
            ActionContext.Execute(imageFileSetQuery, this.CancellationToken);
            var imageFilesPath = Directory.GetParent(vplPath).FullName;
            // Names are combined lazily with the VPL's parent folder. For a VPL at D:\pkg\sw.vpl,
            // the name image.bin becomes D:\pkg\image.bin. Path.Combine keeps a rooted name as it
            // is.
            return imageFileSetQuery.Result.Select(fileName => Path.Combine(imageFilesPath, fileName));
        }
    }
}
