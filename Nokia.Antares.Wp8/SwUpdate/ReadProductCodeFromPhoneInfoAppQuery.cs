namespace Nokia.Antares.Wp8.SwUpdate
{
    using Nokia.Antares.Query;
    using Nokia.Murzim.Uefi.PhoneInfoApp;

    /// <summary>
    /// Read device productcode from PhoneInfoApp
    /// </summary>
    /// <returns>Device product code</returns>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Uefi)]
    public sealed class ReadProductCodeFromPhoneInfoAppQuery : Query<string>
    {
        /// <summary>
        /// The factory for creating components.
        /// </summary>
        [Dependency]
        internal Wp8ComponentsFactory Factory;


        /// <summary>
        /// Read device productcode from PhoneInfoApp
        /// </summary>
        /// <returns>Device product code</returns>
        protected override string ExecuteCore()
        {
            IMurzimPhoneInfoApp phoneInfoAppProxy;

            // The product code must be read inside this using; the proxy is disposed once the
            // value has been returned.
            using (Factory.Create(out phoneInfoAppProxy))
            {
                // The string is returned exactly as read, with no trimming or validation.
                return phoneInfoAppProxy.ReadProductCode();
            }
        }
    }
}
