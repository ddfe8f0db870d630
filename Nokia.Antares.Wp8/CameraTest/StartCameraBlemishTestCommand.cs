/*
 * Asks the camera component to run the blemish test on one camera and returns no data; blemish
 * values are read separately with ReadCameraBlemishTestResultCommand. Any response other than
 * Passed is raised as a DeviceTestResponseException.
 */
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.Camera;

namespace Nokia.Antares.Wp8.CameraTest
{
    /// <summary>
    /// Perform blemish test on Main or Front camera.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Local)]
    public sealed class StartCameraBlemishTestCommand : Nokia.Antares.Command.Command
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        private readonly int cameraId;

        /// <summary>
        /// Perform blemish test on Main or Front camera.
        /// </summary>
        /// <param name="cameraId">Camera id.</param>
        public StartCameraBlemishTestCommand(int cameraId = (int) CameraId.MainCamera)
        {
           this.cameraId = cameraId;
        }

        protected override void ExecuteCore()
        {
            IChiCamera chiCameraComponent;
            using (Factory.Create(out chiCameraComponent))
            {
                // RunTest takes the camera id and the SensorConfig test selector as ints; the int
                // response is compared with Passed and otherwise cast back to
                // DeviceTestErrorReason.
                var response = chiCameraComponent.RunTest(cameraId, (int)SensorConfig.BlemishTest);
                if (response != (int)DeviceTestErrorReason.Passed)
                {
                    throw new DeviceTestResponseException(
                        (DeviceTestErrorReason)response, "Failed to perform blemish test on camera.");
                }
            }
        }
    }
}
