/*
 * Reads the stored test record of one camera and returns its defective pixel counts as a
 * CameraDefectivePixelTestResult. For each of the four colour channels (red, blue, green-red and
 * green-blue) the record gives a dead and a weak pixel count, and exposure time and total pixel
 * count come along. A non-zero status is raised as a DeviceTestResponseException, and the camera
 * component is disposed either way.
 */
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.Camera;

namespace Nokia.Antares.Wp8.CameraTest
{
    /// <summary>
    /// Reads defective pixel test result from Main or Front camera.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Local)]
    public sealed class ReadCameraDefectivePixelTestResultCommand : Nokia.Antares.Command.Command<CameraDefectivePixelTestResult>
    {
        /// <summary>
        /// Set once by the constructor, defaulting to the main camera, and used as the only
        /// argument of ReadTestResult.
        /// </summary>
        private readonly int cameraId;

        [Dependency]
        internal Wp8ComponentsFactory Factory;

        /// <summary>
        /// Reads defective pixel test result from Main or Front camera.
        /// </summary>
        /// <param name="cameraId">Camera id.</param>
        public ReadCameraDefectivePixelTestResultCommand(int cameraId = (int) CameraId.MainCamera)
        {
            this.cameraId = cameraId;
        }

        protected override CameraDefectivePixelTestResult ExecuteCore()
        {
            CameraDefectivePixelTestResult result;
            IChiCamera chiCameraComponent;
            using (Factory.Create(out chiCameraComponent))
            {
                // The returned record carries fields for all camera tests; only the eight pixel
                // counts, exposure time and total pixel count are copied below.
                var cameraResult = chiCameraComponent.ReadTestResult(cameraId);
                // Zero is success; any other status is cast to DeviceTestErrorReason and thrown.
                if (cameraResult.TestResultStatus == 0)
                {
                    result = new CameraDefectivePixelTestResult()
                                 {
                                     BlueDeadPixels = cameraResult.BlueDeadPixels,
                                     BlueWeakPixels = cameraResult.BlueWeakPixels,
                                     ExposureTime = cameraResult.ExposureTime,
                                     GreenBlueDeadPixels =
                                         cameraResult.GreenBlueDeadPixels,
                                     GreenBlueWeakPixels =
                                         cameraResult.GreenBlueWeakPixels,
                                     GreenRedDeadPixels =
                                         cameraResult.GreenRedDeadPixels,
                                     GreenRedWeakPixels =
                                         cameraResult.GreenRedWeakPixels,
                                     RedDeadPixels = cameraResult.RedDeadPixels,
                                     RedWeakPixels = cameraResult.RedWeakPixels,
                                     TotalPixels = cameraResult.TotalPixels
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
