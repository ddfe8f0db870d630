/*
 * Reads the stored test record of one camera and returns its brightness values as a
 * CameraBrightnessTestResult: exposure time, total pixel count, and high and low average
 * brightness. Only a zero status in the record yields a result. Any other status is raised as a
 * DeviceTestResponseException, with the status cast to DeviceTestErrorReason.
 */
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.Camera;

namespace Nokia.Antares.Wp8.CameraTest
{
    /// <summary>
    /// Reads brightness test result from Main or Front camera.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Local)]
    public sealed class ReadCameraBrightnessTestResultCommand : Nokia.Antares.Command.Command<CameraBrightnessTestResult>
    {
        /// <summary>
        /// Chosen at construction, defaulting to the main camera, and passed to ReadTestResult
        /// without any range check.
        /// </summary>
        private readonly int cameraId;

        [Dependency]
        internal Wp8ComponentsFactory Factory;

        /// <summary>
        /// Reads brightness test result from Main or Front camera.
        /// </summary>
        /// <param name="cameraId">Camera id.</param>
        public ReadCameraBrightnessTestResultCommand(int cameraId = (int) CameraId.MainCamera)
        {
            this.cameraId = cameraId;
        }

        protected override CameraBrightnessTestResult ExecuteCore()
        {
            IChiCamera chiCameraComponent;
            CameraBrightnessTestResult result;
            using (Factory.Create(out chiCameraComponent))
            {
                // The returned record holds fields for every camera test, and its status must be
                // checked before any of them is used.
                var cameraResult = chiCameraComponent.ReadTestResult(cameraId);
                if (cameraResult.TestResultStatus == 0)
                {
                    result = new CameraBrightnessTestResult()
                                 {
                                     ExposureTime = cameraResult.ExposureTime,
                                     TotalPixels = cameraResult.TotalPixels,
                                     AverageBrightnessHigh = cameraResult.AverageBrightnessHigh,
                                     AverageBrightnessLow = cameraResult.AverageBrightnessLow
                                 };
                } 
                else
                {
                    throw new DeviceTestResponseException(
                        (DeviceTestErrorReason)cameraResult.TestResultStatus, "Failed retrieve camera test results.");
                }
            }
            return result;
        }
    }
}
