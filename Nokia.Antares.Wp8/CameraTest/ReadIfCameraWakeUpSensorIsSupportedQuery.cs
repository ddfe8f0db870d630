/*
 * Reports whether the camera wake-up sensor appears among the switches the connections component
 * lists as supported. The error message of ReadCameraWakeUpSensorStateQuery points callers to this
 * check.
 */
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.Connections;

namespace Nokia.Antares.Wp8.CameraTest
{
    /// <summary>
    /// Checks if Camera Wake Up sensor is supported
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Local)]
    public sealed class ReadIfCameraWakeUpSensorIsSupportedQuery : Nokia.Antares.Query.Query<bool>
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        protected override bool ExecuteCore()
        {
            const int cameraWakeUpSensorId = (int) SwitchID.CameraWakeUpSensor;

            IChiConnections connectionsComponent = null;
            SupportedSwitches[] supportedSwitches;
            using (Factory.Create(out connectionsComponent))
            {
                supportedSwitches = connectionsComponent.SupportedSwitchRead();
                // Returns true on the first matching SwitchId; an empty list or no match reaches
                // the false below after the component is disposed.
                foreach (var switchInfo in supportedSwitches)
                {
                    if (switchInfo.SwitchId == cameraWakeUpSensorId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
