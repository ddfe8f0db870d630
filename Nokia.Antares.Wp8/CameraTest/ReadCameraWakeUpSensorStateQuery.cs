/*
 * Reads the switch state of the camera wake-up sensor through the connections component and maps
 * it to a CameraWakeUpSensorStatus. A true status means IndoorLight and false means
 * DaylightOrDark. If the returned array holds no entry for that sensor, a
 * DeviceTestResponseException is thrown.
 */
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.Connections;

namespace Nokia.Antares.Wp8.CameraTest
{
    /// <summary>
    /// Reads Camera Wake Up sensor state.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Local)]
    public sealed class ReadCameraWakeUpSensorStateQuery : Nokia.Antares.Query.Query<CameraWakeUpSensorStatus>
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        protected override CameraWakeUpSensorStatus ExecuteCore()
        {
            const int cameraWakeUpSensorId = (int) SwitchID.CameraWakeUpSensor;

            IChiConnections connectionsComponent;
            SwitchStateInfoStruct[] switchStateInfo;
            using (Factory.Create(out connectionsComponent))
            {
                switchStateInfo = connectionsComponent.SwitchStateRead(cameraWakeUpSensorId);
                // Only an entry whose SwitchId matches counts; an empty array, or one holding only
                // other switches, falls through to the throw.
                foreach (var info in switchStateInfo)
                {
                    if (info.SwitchId == cameraWakeUpSensorId)
                    {
                        return info.Status
                                   ? CameraWakeUpSensorStatus.IndoorLight
                                   : CameraWakeUpSensorStatus.DaylightOrDark;
                    }
                }
                throw new DeviceTestResponseException(
                    "Camera Wake Up sensor status reading failed. Check first if this functionality is supported!");
            }
        }
    }
}
