/*
 * Pulses a phone's vibration motor in service mode by alternating on and off commands once per
 * second. ExecuteCore first verifies the Chi link, then loops through the action context with a
 * one-second sleep after each command. The motor is turned off in finally. The method returns true
 * whether the loop ends normally or is cancelled.
 */
using System;
using System.Threading;
using Nokia.Antares.Activity;
using Nokia.Antares.Untestable;
using Nokia.Antares.Wp8.Adaptation;

namespace Nokia.Antares.Wp8.VibraTest
{
    /// <summary>
    /// Activity to test vibration
    /// </summary>
    [PhoneMode(PhoneMode.ServiceMode)]
    [Wp8Contract]
    public sealed class VibraTestActivity : Activity<bool>
    {
        [Dependency]
        internal IActionContext ActionContext = null;

        /// <summary>
        /// This is the number of one-second steps. The value -1 means the loop has no count limit,
        /// while 0 or any other negative value skips the loop entirely.
        /// </summary>
        private readonly int timeout;
        /// <summary>
        /// This is null when the one-argument constructor is used, which makes ExecuteCore use
        /// VibraOnCommand's parameterless constructor.
        /// </summary>
        private readonly int? intensity;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="timeout">Test timeout</param>
        public VibraTestActivity(int timeout)
        {
            this.timeout = timeout;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="timeout">Test timeout</param>
        /// <param name="intensity">Vibration intensity</param>
        public VibraTestActivity(int timeout, int intensity)
        {
            this.timeout = timeout;
            this.intensity = intensity;
        }

        /// <summary>
        /// Executes activity
        /// </summary>
        protected override bool ExecuteCore()
        {     
            //test Chi link 
            ActionContext.Execute(new VerifyChiReadyCommand(), this.CancellationToken);
            VibraOffCommand vibraOff = null;
            
            try
            {
                VibraOnCommand vibraOn = this.intensity != null ? new VibraOnCommand(this.intensity.Value) : new VibraOnCommand();
                vibraOff = new VibraOffCommand();               
                // Counts i down from timeout. With timeout 4, i runs 4 on, 3 off, 2 on, 1 off,
                // which takes about four seconds. With -1 the condition stays true while i keeps
                // falling, so odd negative values switch the motor off and even ones switch it on
                // until cancellation stops the loop.
                for (var i = timeout; i > 0 || (timeout == -1); i--)
                {
                    if (i%2 == 0)
                        ActionContext.Execute(vibraOn, this.CancellationToken);
                    else
                        ActionContext.Execute(vibraOff, this.CancellationToken);
                    ActionContext.Execute(new SleepCommand(1000), this.CancellationToken);
                }
                return true;
            }
            catch (OperationCanceledException)
            {
                // An OperationCanceledException from any step ends the test with true instead of
                // an error.
                return true;
            }
            finally
            {
                //turn off vibra
                ActionContext.Execute(vibraOff, this.CancellationToken);
            }
           
        }
    }
}
