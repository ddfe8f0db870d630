/*
 * Fires the camera flashlight on a locally connected phone. Any status other than Passed becomes a
 * DeviceTestResponseException that carries that status.
 */
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.Camera;

namespace Nokia.Antares.Wp8.CameraTest
{
    /// <summary>
    /// Triggers camera flash action.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Local)]
    public sealed class CameraFlashlightFlashCommand : Nokia.Antares.Command.Command
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;
        protected override void ExecuteCore()
        {
            IChiCamera chiCameraComponent;
            // The object returned by Create is disposed when the block exits, including when the
            // exception below is thrown.
            using (Factory.Create(out chiCameraComponent))
            {
                int response = chiCameraComponent.FlashlightFlash();
                if (response != (int)DeviceTestErrorReason.Passed)
                {
                    throw new DeviceTestResponseException(
                        (DeviceTestErrorReason)response, "Failed to flash the camera.");
                }
            }
        }
    }
}
