using Nokia.Antares.Command;

namespace Nokia.Antares.Wp8.VibraTest
{
    /// <summary>
    /// Command to inform that all operations on VibrateActivity which has been subscribe to event are ended.
    /// </summary>
    [PhoneMode(PhoneMode.Any)]
    [Wp8Contract]
    public sealed class EndVibraOperationsCommand : Command<bool>
    {
        private readonly bool vibraWorking;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vibraWorking">Parameter which inform if vibra is working or not.</param>
        public EndVibraOperationsCommand(bool vibraWorking)
        {
            this.vibraWorking = vibraWorking;
        }

        /// <summary>
        /// Executes command
        /// </summary>
        protected override bool ExecuteCore()
        {
            // Only echoes the constructor flag; nothing is sent to the phone, so it runs in any
            // phone mode.
            return this.vibraWorking;
        }
    }
}
