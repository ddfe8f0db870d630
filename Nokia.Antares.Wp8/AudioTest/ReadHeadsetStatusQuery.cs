/*
 * Reports whether a headset is plugged in by calling AvPlugStatus on a connections controller from
 * the injected factory, which the using block disposes afterwards.
 */
#region Using Directives
using Nokia.Antares.Query;
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.Connections;
#endregion

namespace Nokia.Antares.Wp8.AudioTest
{
    /// <summary>
    /// Reads whether headset is connected to device.
    /// </summary>
    [PhoneMode(PhoneMode.ChiMode)]
    [Wp8Contract]
    public sealed class ReadHeadsetStatusQuery : Query<bool>
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        protected override bool ExecuteCore()
        {
            IChiConnections controller;
            using (this.Factory.Create(out controller))
            {
                var result = controller.AvPlugStatus();
                // Only 0 and 1 are plug states, with 1 meaning connected. Any other value, such as
                // 2, is treated as an error code and thrown as a DeviceTestErrorReason.
                if (result == 1 || result == 0)
                {
                    return result == 1;
                }

                throw new DeviceTestResponseException((DeviceTestErrorReason)result);
            }
        }
    }
}
