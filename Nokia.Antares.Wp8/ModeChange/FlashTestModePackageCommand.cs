/*
 * Programs one MMOS image file into a phone in flash mode and reports progress as it goes.
 * ExecuteCore checks the path, gets a flash application from the injected factory and attaches
 * FlashAppOnProgressChanged to its ProgressChanged event only while ProgramMmosImage runs. Each
 * progress report is republished on the injected event pipe as a
 * FlashDeviceTestPackageProgressEvent that carries the command's cancellation token.
 */
using System;
using System.Threading;
using Nokia.Antares.Command;
using Nokia.Murzim.Uefi.FlashApp;

namespace Nokia.Antares.Wp8.ModeChange
{
    /// <summary>
    /// Contains business logic for flashing test package into phone
    /// For Reliability tests
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.FlashMode)]
    public sealed class FlashTestModePackageCommand : Command.Command
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory = null;

        [Dependency]
        internal EventPipe Events = null;

        private readonly string mmosImageFilePath;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mmosImageFilePath">Image file path</param>
        public FlashTestModePackageCommand(string mmosImageFilePath)
        {
            this.mmosImageFilePath = mmosImageFilePath;
        }

        /// <summary>
        /// Execute command
        /// </summary>
        protected override void ExecuteCore()
        {
            // Rejects a null or empty path before the factory is used, so no device session is
            // opened for a call that cannot succeed.
            if (string.IsNullOrEmpty(mmosImageFilePath))
            {
                throw new ArgumentException("Test package image file path is NULL");
            }

            IMurzimFlashApp flashApplication;
            using (Factory.Create(out flashApplication))
            {
                try
                {
                    flashApplication.ProgressChanged += this.FlashAppOnProgressChanged;
                    flashApplication.ProgramMmosImage(mmosImageFilePath);
                }
                finally
                {
                    // Detaching in finally removes the handler whether ProgramMmosImage returns or
                    // throws, and it does so before the using block disposes what Create returned.
                    flashApplication.ProgressChanged -= this.FlashAppOnProgressChanged;
                }
            }
        }

        private void FlashAppOnProgressChanged(object sender, ProgressionEventArgs progressionEventArgs)
        {
            // If Percentage carries a fraction, the int cast truncates it, so 42.9 is published as
            // 42.
            this.Events.Publish(new FlashDeviceTestPackageProgressEvent((int)progressionEventArgs.Percentage, CancellationToken));
        }
    }
}
