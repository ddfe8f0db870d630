/*
 * Blinks the light channels reported by the device, switching between on and off once a second,
 * either for a set number of steps or until cancelled. It switches them all off at the end,
 * provided the channel read succeeded.
 */
using System;
using Nokia.Antares.Activity;
using Nokia.Antares.Untestable;
using Nokia.Antares.Wp8.Adaptation;
using Nokia.Antares.Command;

namespace Nokia.Antares.Wp8.LightTest
{
    [Wp8Contract]
    [PhoneMode(PhoneMode.Flashing)]
    public sealed class LightTestActivity : Activity.Activity
    {
        [Dependency] 
        internal IActionContext ActionContext;

        private readonly int timeout;

        public LightTestActivity(int timeout)
        {
            this.timeout = timeout;
        }

        protected override void ExecuteCore()
        {
            ActionContext.Execute(new VerifyChiReadyCommand(), CancellationToken);

            SetAllChannelsOffCommand switchOffAllLight = null;
            try
            {
                var queryReadLightChannel = new ReadLightChannelsQuery();
                ActionContext.Execute(queryReadLightChannel, CancellationToken);
                var switchOnLight = new SetChannelsOnCommand(queryReadLightChannel.Result);
                switchOffAllLight = new SetAllChannelsOffCommand();

                // Counts down from timeout; even counts switch the channels on and odd counts
                // switch them off. For example, 3 gives off, on, off over three seconds. With -1
                // the loop never ends by count, and because -1 % 2 is -1 it starts with off. A
                // value of 0, or any negative value other than -1, skips the loop.
                for (int nTimeout = timeout; nTimeout > 0 || timeout == -1; nTimeout--)
                {
                    if (nTimeout % 2 == 0)
                    {
                        ActionContext.Execute(switchOnLight, CancellationToken);
                    }
                    else
                    {
                        ActionContext.Execute(switchOffAllLight, CancellationToken);
                    }
                    ActionContext.Execute(new SleepCommand(1000), CancellationToken);
                }
            }
            catch(OperationCanceledException){}
            finally
            {
                // Cancellation is swallowed, so it ends the activity normally; the off command is
                // null here only if the channel read failed.
                if (switchOffAllLight != null)
                    ActionContext.Execute(switchOffAllLight, CancellationToken);
            }
        }
    }
}
