using System;
using Nokia.Chi;

namespace Nokia.Chi.Product.Information
{
    /// <summary>
    /// Interface for Product Information QATOOLS-386.
    /// </summary>
    public interface IChiInformation : IVersionInformation
    {

        /// <summary>
        /// The timeout for wait when phone start to configure
        /// </summary>
        long ConfigureTimeout { get; set; }

        /// <summary>
        /// The timeout for waiting response from the system
        /// </summary>
        TimeSpan ResponseTimeout { get; set; }

        #region Type designator

        /// <summary>
        /// Gets the specified type designator that contains hw, sw and branding information.
        /// </summary>
        /// <returns>Returns the type designator.</returns>
        string GetTypeDesignator();

        #endregion

        #region Product code / PSN

        /// <summary>
        /// Gets the defined product code.
        /// </summary>
        /// <returns>Returns the product code.</returns>
        string GetProductCode();

        /// <summary>
        /// Gets the defined PSN code.
        /// </summary>
        /// <returns>Returns the PSN.</returns>
        string GetPsn();

        /// <summary>
        /// Gets the defined basic produce product code.
        /// </summary>
        /// <returns>Returns the basic produce product code.</returns>
        string GetBasicProductCode();

        /// <summary>
        /// Gets the defined HW module code.
        /// </summary>
        /// <returns>Returns the HW module  code.</returns>
        string GetModuleCode();

        /// <summary>
        /// Writes PSN to device.
        /// </summary>
        /// <param name="psn">PSN to be written.</param>
        /// <returns>Returns true if succeeds otherwise false.</returns>
        bool WritePsn(string psn);

        /// <summary>
        /// Writes Hwid to device.
        /// </summary>
        /// <param name="hwid">Hwid to be written.</param>
        /// <returns>Returns true if succeeds otherwise false.</returns>
        bool WriteHwid(string hwid);

        /// <summary>
        /// Writes module code to device.
        /// </summary>
        /// <param name="module">module code to be written.</param>
        /// <returns>Returns true if succeeds otherwise false.</returns>
        bool WriteModuleCode(string module);

        /// <summary>
        /// Writes basic product code to device.
        /// </summary>
        /// <param name="basicprodcode">basicprodcode to be written.</param>
        /// <returns>Returns true if succeeds otherwise false.</returns>
        bool WriteBasicProductCode(string basicprodcode);

        /// <summary>
        /// Writes product code to device.
        /// </summary>
        /// <param name="prodcode">prodcode to be written.</param>
        /// <returns>Returns true if succeeds otherwise false.</returns>
        bool WriteProductCode(string prodcode);
        #endregion
        /// <summary>
        /// Gets the BOM code. Returns the BOM code string. It is declared outside the product code
        /// and PSN region, and this interface has no matching write method for it, unlike the PSN,
        /// HWID, module code, basic product code and product code.
        /// </summary>
        string GetBomCode();
    }
}
