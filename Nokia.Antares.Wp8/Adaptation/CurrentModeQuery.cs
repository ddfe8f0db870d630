/*
 * Reports the phone's mode from the readiness flags of the injected SelectedConnection. It checks
 * NCSD, then Chi test, then UEFI, and returns Unknown when none of them is ready.
 */
#region Using Directives
using Nokia.Antares.Query;
using Nokia.Antares.Wp8.Connectivity;

#endregion

namespace Nokia.Antares.Wp8.Adaptation
{
    /// <summary>
    /// Gets phone current mode.
    /// </summary>
    [PhoneMode(someMode: PhoneMode.Any)]
    [Wp8Contract]
    public sealed class CurrentModeQuery : Query<PhoneMode>
    {
        [Dependency()]
        internal SelectedConnection SelectedConnection;

        protected override PhoneMode ExecuteCore()
        {
            // The order of the checks sets priority: when NCSD and Chi test are both ready, the
            // result is PNSMode, never ChiMode.
            if (this.SelectedConnection.MurzimNcsdIsReady)
            {
                return PhoneMode.PNSMode;
            }

            if (this.SelectedConnection.ChiTestIsReady)
            {
                return PhoneMode.ChiMode;
            }

            if (this.SelectedConnection.MurzimUefiIsReady)
            {
                return PhoneMode.BOTMode;
            }

            return PhoneMode.Unknown;
        }
    }
}
