/*
 * Reads the hardware version through whichever adaptation the selected connection reports as
 * ready. It uses the NCSd interface when the device is in normal mode, and otherwise the label
 * interface when the CHI test adaptation is ready. Any other state throws
 * AdaptationNotReadyException without contacting the device.
 */
using Nokia.Antares.Query;
using Nokia.Antares.Wp8.Connectivity;
using Nokia.Antares.Wp8.Connectivity.Exceptions;
using Nokia.Chi;
using Nokia.Chi.Product.Connections;
using Nokia.Chi.Product.DeviceControl;
using Nokia.Murzim.Label.Label;
using Nokia.Murzim.Ncsd;

namespace Nokia.Antares.Wp8.PhoneInfo
{
    /// <summary>
    /// A Query that reads the Hardware version.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Test)]
    public sealed class ReadHwVersionQuery : Query<string>
    {
        #region Variables

        [Dependency]
        internal Wp8ComponentsFactory Factory;

        [Dependency]
        internal SelectedConnection SelectedConnection;

        #endregion

        #region Methods

        /// <summary>
        /// Executes the core.
        /// </summary>
        /// <returns>
        /// Returns the result of the query.
        /// </returns>
        /// <exception cref="Nokia.Antares.Wp8.Connectivity.Exceptions.AdaptationNotReadyException">Device is not in NORMAL nor in TEST mode.</exception>
        protected override string ExecuteCore()
        {
            string hwVersion;
            // The NCSd check comes first, so if both flags were true the NCSd reading would be
            // used.
            if (SelectedConnection.MurzimNcsdIsReady)
            {
                IMurzimNcsd murzimNcsd;
                using (Factory.Create(out murzimNcsd))
                {
                    hwVersion = murzimNcsd.ReadHwVersion();
                }
            }
            else if (SelectedConnection.ChiTestIsReady)
            {
                // In test mode the version is read through the label interface, not through a CHI
                // interface.
                IMurzimLabel murzimLabel;
                using (Factory.Create(out murzimLabel))
                {
                    hwVersion = murzimLabel.ReadHWVersion();
                }
            }
            else
            {
                // Thrown when neither readiness flag is true, before any interface is created.
                throw new AdaptationNotReadyException("Device is not in NORMAL nor in TEST mode.");
            }

            return hwVersion;
        }

        #endregion
    }
}
