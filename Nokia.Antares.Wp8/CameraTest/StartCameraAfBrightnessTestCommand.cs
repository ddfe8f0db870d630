using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.Camera;

namespace Nokia.Antares.Wp8.CameraTest
{
    /// <summary>
    /// Perform AF brightness test on Main or Front camera.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Local)]
    public sealed class StartCameraAfBrightnessTestCommand : Nokia.Antares.Command.Command
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        private readonly int cameraId;

        /// <summary>
        /// Perform AF brightness test on Main or Front camera.
        /// </summary>
        /// <param name="cameraId">Camera id.</param>
        public StartCameraAfBrightnessTestCommand(int cameraId = (int) CameraId.MainCamera)
        {
           // Defaults to the main camera when no id is given.
           this.cameraId = cameraId;
        }

        protected override void ExecuteCore()
        {
            IChiCamera chiCameraComponent;
            using (Factory.Create(out chiCameraComponent))
            {
                // RunTest returns an int status. Only Passed counts as success.
                var response = chiCameraComponent.RunTest(
                    cameraId, (int) SensorConfig.AfBrightnessTest);
                if (response != (int)DeviceTestErrorReason.Passed)
                {
                    // Any other value, even one outside DeviceTestErrorReason, is cast and carried
                    // in the exception. The component is disposed on the way out.
                    throw new DeviceTestResponseException(
                        (DeviceTestErrorReason)response, "Failed to perform AF brightness test on camera.");
                }
            }
        }
    }
}
