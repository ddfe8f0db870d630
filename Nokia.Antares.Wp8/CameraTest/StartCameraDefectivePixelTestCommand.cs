/*
 * Asks the camera component to run the defective pixel test on the chosen camera, by default the
 * main one, and returns no data; pixel counts are read separately with
 * ReadCameraDefectivePixelTestResultCommand. A response other than Passed becomes a
 * DeviceTestResponseException.
 */
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.Camera;

namespace Nokia.Antares.Wp8.CameraTest
{
    /// <summary>
    /// Perform defective pixel test on Main or Front camera.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Local)]
    public sealed class StartCameraDefectivePixelTestCommand : Nokia.Antares.Command.Command
    {
        private readonly int cameraId;

        [Dependency]
        internal Wp8ComponentsFactory Factory;

        /// <summary>
        /// Perform defective pixel test on Main or Front camera.
        /// </summary>
        /// <param name="cameraId">Camera id.</param>
        public StartCameraDefectivePixelTestCommand(int cameraId = (int) CameraId.MainCamera)
        {
            this.cameraId = cameraId;
        }

        protected override void ExecuteCore()
        {
            IChiCamera chiCameraComponent;
            using (Factory.Create(out chiCameraComponent))
            {
                // The test is selected by casting SensorConfig.DefectivePixelTest to int; the int
                // response is cast back to DeviceTestErrorReason when it is not Passed.
                var response = chiCameraComponent.RunTest(
                    cameraId, (int) SensorConfig.DefectivePixelTest);
                if (response != (int)DeviceTestErrorReason.Passed)
                {
                    throw new DeviceTestResponseException(
                        (DeviceTestErrorReason)response, "Failed to perform defective pixel test on camera.");
                }
            }
        }
    }
}
