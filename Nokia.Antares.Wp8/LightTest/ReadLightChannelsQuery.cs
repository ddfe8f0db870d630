/*
 * Reads the LED channel configuration from the device's CHI user interface in test mode. Each
 * reported channel is returned as a LightChannel in a read-only collection. A nonzero status from
 * the device becomes a DeviceTestResponseException instead of a partial list.
 */
using System.Collections.ObjectModel;
using Nokia.Antares.Query;
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.UserInterface;

namespace Nokia.Antares.Wp8.LightTest
{
    /// <summary>
    /// Reads light channels.
    /// </summary>
    [PhoneMode(PhoneMode.Test), Wp8Contract]
    public sealed class ReadLightChannelsQuery : Query<ReadOnlyCollection<LightChannel>> 
    {
        #region Variables

        [Dependency]
        internal Wp8ComponentsFactory Factory;

        #endregion

        #region Methods

        /// <summary>
        /// Executes the core.
        /// </summary>
        /// <returns>Returns the light channels.</returns>
        protected override ReadOnlyCollection<LightChannel> ExecuteCore()
        {
            Collection<LightChannel> channels = new Collection<LightChannel>();

            IChiUserInterface chiUserInterface;
            // The interface from the factory is used only inside this using block, so the read and
            // the copy both finish before the created object is disposed.
            using (Factory.Create(out chiUserInterface))
            {
                LedChannels ledChannels = chiUserInterface.LedConfRead();

                if (ledChannels.Status != 0)
                {
                    throw new DeviceTestResponseException((DeviceTestErrorReason)ledChannels.Status, "Reading available led channels failed");
                }

                // Only the first LedChannelsAmount entries are copied. Names and numbers are
                // paired by the same index, and each number is cast to int.
                for (int i = 0; i < ledChannels.LedChannelsAmount; i++)
                {
                    channels.Add(
                        new LightChannel
                        {
                            Name = ledChannels.LedChannelName[i], 
                            Number = (int)ledChannels.LedChannel[i]
                        });
                }

                return new ReadOnlyCollection<LightChannel>(channels);
            }
        }

        #endregion
    }
}
