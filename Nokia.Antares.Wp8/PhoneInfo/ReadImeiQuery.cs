/*
 * Returns an identifier of the device over whichever adaptation the shared SelectedConnection
 * reports as ready. When NCSD is ready, it reads the IMEI through IMurzimNcsd. Otherwise, when CHI
 * test is ready, it returns the serial number from the label component. Each path creates its
 * component from the factory and disposes it after the read.
 */
using System;

using Nokia.Chi.Product;
using Nokia.Murzim.Label.Label;
using Nokia.Murzim.Ncsd;
using Nokia.Murzim.Uefi.PhoneInfoApp;

using Nokia.Antares;
using Nokia.Antares.Query;
using Nokia.Antares.Wp8;
using Nokia.Antares.Wp8.Connectivity;
using Nokia.Antares.Wp8.Connectivity.Exceptions;


namespace Nokia.Antares.Wp8.PhoneInfo
{
    /// <summary>
    /// This query returns the Imei number of the device.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Ncsd)]
    public sealed class ReadImeiQuery : Query<String>
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;
        [Dependency]
        internal SelectedConnection SelectedConnection;

        ///<inheritdoc />
        protected override String ExecuteCore()
        {
            // NCSD is checked first, so when both report ready the IMEI path is taken. When
            // neither is ready, AdaptationNotReadyException is raised.
            if (this.SelectedConnection.MurzimNcsdIsReady) return this.ReadMurzim();
            if (this.SelectedConnection.ChiTestIsReady) return this.ReadChiTest();
            throw new AdaptationNotReadyException("Device is not in NORMAL nor in TEST mode.");
        }

        private String ReadMurzim()
        {
            IMurzimNcsd murzim;
            using (this.Factory.Create(out murzim))
            {
                return murzim.ReadImei();
            }
        }
 
        private String ReadChiTest()
        {
            IMurzimLabel murzim;
            using (this.Factory.Create(out murzim))
            {
                return murzim.ReadSerialNumber();
            }
        }
    }
}
