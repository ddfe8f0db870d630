/*
 * Reads the stored test record of one camera and returns its couplet values as a
 * CameraCoupletTestResult: exposure time, total pixel count, and border and centre readings for
 * the major and minor couplet. The camera component is obtained from the injected factory for the
 * single ReadTestResult call and disposed afterwards. A status of zero is the only success case;
 * any other status is raised as a DeviceTestResponseException.
 */
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.Camera;

namespace Nokia.Antares.Wp8.CameraTest
{
    /// <summary>
    /// Reads couplet test result from Main or Front camera.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Local)]
    public sealed class ReadCameraCoupletTestResultCommand : Nokia.Antares.Command.Command<CameraCoupletTestResult>
    {
        /// <summary>
        /// Camera whose record is read; defaults to the main camera's id when the constructor gets
        /// no argument.
        /// </summary>
        private readonly int cameraId;

        [Dependency]
        internal Wp8ComponentsFactory Factory;

        /// <summary>
        /// Reads couplet test result from Main or Front camera.
        /// </summary>
        /// <param name="cameraId">Camera id.</param>
        public ReadCameraCoupletTestResultCommand(int cameraId = (int) CameraId.MainCamera)
        {
            this.cameraId = cameraId;
        }

        protected override CameraCoupletTestResult ExecuteCore()
        {
            IChiCamera chiCameraComponent;
            CameraCoupletTestResult result;
            using (Factory.Create(out chiCameraComponent))
            {
                var cameraResult = chiCameraComponent.ReadTestResult(cameraId);
                // A non-zero status skips the copy and throws, so result is always assigned when
                // the return is reached.
                if (cameraResult.TestResultStatus == 0)
                {
                    result = new CameraCoupletTestResult()
                                 {
                                     ExposureTime = cameraResult.ExposureTime,
                                     TotalPixels = cameraResult.TotalPixels,
                                     MajorCoupletBorder =
                                         cameraResult.MajorCoupletBorder,
                                     MajorCoupletCentre =
                                         cameraResult.MajorCoupletCentre,
                                     MinorCoupletBorder =
                                         cameraResult.MinorCoupletBorder,
                                     MinorCoupletCentre =
                                         cameraResult.MinorCoupletCentre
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
