/*
 * Reads the stored test record of one camera and copies its AF brightness values into a
 * CameraAfBrightnessTestResult: high and low brightness plus vignetting, at both the infinity and
 * macro positions. It does not run the test itself; StartCameraAfBrightnessTestCommand issues that
 * run through the same camera component. A non-zero status in the record is raised as a
 * DeviceTestResponseException, so no partial values are returned.
 */
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.Camera;

namespace Nokia.Antares.Wp8.CameraTest
{
    /// <summary>
    /// Reads AF brightness test result from Main or Front camera.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Local)]
    public sealed class ReadCameraAfBrightnessTestResultCommand : Nokia.Antares.Command.Command<CameraAfBrightnessTestResult>
    {
        /// <summary>
        /// Set once at construction and passed unchanged to ReadTestResult; the default is the main
        /// camera's id.
        /// </summary>
        private readonly int cameraId;

        [Dependency]
        internal Wp8ComponentsFactory Factory;

        /// <summary>
        /// Reads AF brightness test result from Main or Front camera.
        /// </summary>
        /// <param name="cameraId">Camera id.</param>
        public ReadCameraAfBrightnessTestResultCommand(int cameraId = (int) CameraId.MainCamera)
        {
            this.cameraId = cameraId;
        }

        protected override CameraAfBrightnessTestResult ExecuteCore()
        {
            CameraAfBrightnessTestResult result;
            IChiCamera chiCameraComponent;
            using (Factory.Create(out chiCameraComponent))
            {
                // ReadTestResult returns a record that holds fields for every camera test; only
                // the AF brightness ones are copied.
                var cameraResult = chiCameraComponent.ReadTestResult(cameraId);
                // Zero is success; any other status is cast to DeviceTestErrorReason and thrown,
                // so result is always assigned before the return.
                if (cameraResult.TestResultStatus == 0)
                {
                    result = new CameraAfBrightnessTestResult()
                                 {
                                     InfinityBrightnessHigh =
                                         cameraResult.InfinityBrightnessHigh,
                                     InfinityBrightnessLow =
                                         cameraResult.InfinityBrightnessLow,
                                     InfinityVignetting =
                                         cameraResult.InfinityVignetting,
                                     MacroBrightnessHigh =
                                         cameraResult.MacroBrightnessHigh,
                                     MacroBrightnessLow =
                                         cameraResult.MacroBrightnessLow,
                                     MacroVignetting =
                                         cameraResult.MacroVignetting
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
