/*
 * Reads the ambient light sensor value through the sensors controller's AlsValueRead call and
 * returns its SensorValue. The controller comes from the injected factory and is disposed by the
 * using block, including when a nonzero read status throws DeviceTestResponseException.
 */
#region Using Directives

using Nokia.Antares.Query;
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.Sensors;

#endregion

namespace Nokia.Antares.Wp8.AlsTest
{
    /// <summary>
    /// Reads the ambient light sensor brightness in units.
    /// </summary>
    [PhoneMode(PhoneMode.ChiMode)]
    [Wp8Contract]
    public class ReadAmbientLightSensorBrightnessForQuattroQuery : Query<uint>
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        protected override uint ExecuteCore()
        {
            IChiSensors controller;
            using (this.Factory.Create(out controller))
            {
                var result = controller.AlsValueRead();
                if (result.ValueReadStatus != 0)
                {
                    throw new DeviceTestResponseException(
                        string.Format("AlsValueRead: Not OK status received: {0}", result.ValueReadStatus));
                }

                return result.SensorValue;
            }
        }
    }
}
