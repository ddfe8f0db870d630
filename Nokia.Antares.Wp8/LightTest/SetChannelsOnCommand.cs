using System;
using System.Collections.ObjectModel;
using Nokia.Antares.Command;
using Nokia.Chi.Product.UserInterface;

namespace Nokia.Antares.Wp8.LightTest
{
    /// <summary>
    /// A command to turn the light channels on.
    /// </summary>
    [PhoneMode(PhoneMode.Test), Wp8Contract]
    public sealed class SetChannelsOnCommand : Nokia.Antares.Command.Command
    {
        #region Variables

        [Dependency]
        internal Wp8ComponentsFactory Factory;
        /// <summary>
        /// Must not be null, because CreateBitmask enumerates it without a check.
        /// </summary>
        private readonly ReadOnlyCollection<LightChannel> lightChannels;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SetChannelsOnCommand" /> class.
        /// </summary>
        /// <param name="channels">The channels.</param>
        public SetChannelsOnCommand(ReadOnlyCollection<LightChannel> channels)
        {
            lightChannels = channels;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Executes the core.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Could not create bitmask from light channels.</exception>
        protected override void ExecuteCore()
        {
            IChiUserInterface chiUserInterface;
            using (Factory.Create(out chiUserInterface))
            {
                uint bitmask = CreateBitmask();
                // An empty channel list yields 0, which is rejected here before anything is sent
                // to the device.
                if (bitmask == 0)
                {
                    throw new InvalidOperationException("Could not create bitmask from light channels.");
                }
                chiUserInterface.LedControlOn(bitmask, 100);
            }
        }

        private uint CreateBitmask()
        {
            uint result = 0;
            foreach (LightChannel lightChannel in lightChannels)
            {
                // Channel numbers are one-based: channels 1 and 3 give bits 0 and 2, so the mask
                // is binary 101, which is 5.
                int shifter = 1 << (lightChannel.Number - 1);
                result += (uint)shifter;
            }

            return result;
        }

        #endregion
    }
}
