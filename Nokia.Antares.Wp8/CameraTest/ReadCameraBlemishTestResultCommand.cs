/*
 * Reads the stored test record of one camera and returns its high and low blemish counts and
 * thresholds as a CameraBlemishTestResult. The camera component comes from the injected factory
 * and is released once the read is done. A non-zero status in the record becomes a
 * DeviceTestResponseException carrying that status, so no partial result is returned.
 */
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.Camera;

namespace Nokia.Antares.Wp8.CameraTest
{
    /// <summary>
    /// Reads blemish test result from Main or Front camera.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Local)]
    public sealed class ReadCameraBlemishTestResultCommand : Nokia.Antares.Command.Command<CameraBlemishTestResult>
    {
        private readonly int cameraId;

        [Dependency]
        internal Wp8ComponentsFactory Factory;

        /// <summary>
        /// Reads blemish test result from Main or Front camera.
        /// </summary>
        /// <param name="cameraId">Camera id.</param>
        public ReadCameraBlemishTestResultCommand(int cameraId = (int) CameraId.MainCamera)
        {
            this.cameraId = cameraId;
        }

        protected override CameraBlemishTestResult ExecuteCore()
        {
            IChiCamera chiCameraComponent;
            CameraBlemishTestResult result;
            using (Factory.Create(out chiCameraComponent))
            {
                // The record returned here covers all camera tests; only the four blemish fields
                // are copied below.
                var cameraResult = chiCameraComponent.ReadTestResult(cameraId);
                // Status zero means success; otherwise the value is cast to DeviceTestErrorReason
                // and thrown, so result is assigned on every path that reaches the return.
                if (cameraResult.TestResultStatus == 0)
                {
                    result = new CameraBlemishTestResult()
                                 {
                                     BlemishCountHigh = cameraResult.BlemishCountHigh,
                                     BlemishCountLow = cameraResult.BlemishCountLow,
                                     TresholdHigh = cameraResult.TresholdHigh,
                                     TresholdLow = cameraResult.TresholdLow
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
