/*
 * Programs a phone in flash mode from a list of image paths and republishes each progress report
 * from the flash application as a FlashDeviceProgressEvent. ExecuteCore opens a flash application
 * through the injected factory and subscribes the progress handler. It then calls Program with the
 * first path and the erase choice, and unsubscribes in finally before the factory result is
 * disposed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Nokia.Antares.Command;
using Nokia.Antares.Wp8.ModeChange;
using Nokia.Murzim.Uefi.FlashApp;

namespace Nokia.Antares.Wp8.SwUpdate
{
    /// <summary>
    /// Contains parameters for performing a flash base operation at once(firmware, recovery,OS)
    /// Requires Flash Mode
    /// </summary>
    [PhoneMode(PhoneMode.FlashMode)]
    [Wp8Contract]
    public sealed class FlashDeviceCommand : Command.Command
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory = null;

        [Dependency]
        internal EventPipe Events = null;

        /// <summary>
        /// ExecuteCore uses only the first element, so a lazy sequence is evaluated just far enough
        /// to yield it. An empty sequence makes First throw InvalidOperationException after the
        /// flash application has already been obtained.
        /// </summary>
        private readonly IEnumerable<string> imageFilePaths;
        /// <summary>
        /// This is passed as the last argument of Program. It defaults to true, so callers that
        /// leave it out erase user data.
        /// </summary>
        private readonly bool eraseUserArea;

        /// <param name="imageFilePaths">Files in FlashFileSet</param>
        /// <param name="eraseUserArea">Erase user data</param>
        public FlashDeviceCommand(IEnumerable<string> imageFilePaths, bool eraseUserArea = true)
        {           
            this.imageFilePaths = imageFilePaths;
            this.eraseUserArea = eraseUserArea;
        }

        /// <summary>
        /// Executes device programming
        /// </summary>
        protected override void ExecuteCore()
        {
            IMurzimFlashApp flashApp;
            using (Factory.Create(out flashApp))
            {
                try
                {
                    flashApp.ProgressChanged += this.FlashAppOnProgressChanged;
                    // All option flags before the erase flag are passed as false, so eraseUserArea
                    // is the only option that differs between calls.
                    flashApp.Program(
                        this.imageFilePaths.First(),
                        false, //verification
                        false, //toFactory
                        false,  //partition size
                        false, //calibration
                        false,
                        this.eraseUserArea);
                }
                finally
                {
                    flashApp.ProgressChanged -= this.FlashAppOnProgressChanged;
                }
            }
        }

        private void FlashAppOnProgressChanged(object sender, ProgressionEventArgs progressionEventArgs)
        {
            this.Events.Publish(new FlashDeviceProgressEvent((int)progressionEventArgs.Percentage, CancellationToken));
        }
    }
}
