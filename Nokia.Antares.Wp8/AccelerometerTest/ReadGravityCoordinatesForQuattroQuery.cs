/*
 * Reads three axis samples through the sensors controller's GyroscopeValueRead call and returns
 * them as a Coordinates object, copying X, Y and Z samples into GravityX, GravityY and GravityZ.
 * The controller comes from the injected factory and exists only inside a using block, so it is
 * disposed even when a nonzero read status raises DeviceTestResponseException.
 */
#region Using Directives
using Nokia.Antares.Query;
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.Sensors;

#endregion

namespace Nokia.Antares.Wp8.AccelerometerTest
{
    /// <summary>
    /// Reads the coordinates.
    /// </summary>
    [PhoneMode(PhoneMode.ChiMode)]
    [Wp8Contract]
    public sealed class ReadGravityCoordinatesForQuattroQuery : Query<Coordinates>
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        protected override Coordinates ExecuteCore()
        {
            IChiSensors controller;
            using (this.Factory.Create(out controller))
            {
                var result = controller.GyroscopeValueRead();
                // Any nonzero status counts as failure, and the message carries the raw status
                // number.
                if (result.ValueReadStatus != 0)
                {
                    throw new DeviceTestResponseException(
                        string.Format("GyroscopeValueRead: Not OK status received: {0}", result.ValueReadStatus));
                }

                return new Coordinates
                {
                    GravityX = result.XSample,
                    GravityY = result.YSample,
                    GravityZ = result.ZSample,
                };
            }
        }

    }
}
