using System;
using Nokia.Chi.Connectivity;

namespace Nokia.Chi.Product.Connections
{
    /// <summary>
    /// Connections interface add support for additional SW switch state functionality missing from chi.dll
    /// </summary>
    public interface IChiConnections : IInitializable, IReleasable
    {
        /// <summary>
        /// Gets or sets the configure timeout.
        /// </summary>
        /// <value>
        /// The timeout value.
        /// </value>
        [Obsolete("This method will be removed in future. Use ResponseTimeout instead, which is TimeSpan!!")]
        Int64 ConfigureTimeout { get; set; }

        /// <summary>
        /// Gets or sets the response timeout for IsiMessages.
        /// </summary>
        /// <value>
        /// The timeout value.
        /// </value>
        TimeSpan ResponseTimeout { get; set; }

        /// <summary>
        ///  This is SW switch statuding service interface. This service reads the current state of all memory card switches
        /// </summary>
        /// <param name="cardnumber">1 or 2</param>
        /// <returns>returns 1 if card is present, returns 0 if card is not present</returns>
        int MemoryCardStatus(Int32 cardnumber);

        /// <summary>
        /// This service reads the current switch state for given section of HW switches.
        /// SwitchId can be ORâed for this service which reads the SwitchId's as defined in the request.
        /// </summary>
        /// <param name="switchId">
        /// Switch id. SwitchId can be ORâed for this service which reads the SwitchId's as defined in the request.
        /// </param>
        /// <returns>
        /// Array of SwitchStateInfoStruct
        /// </returns>
        SwitchStateInfoStruct[] SwitchStateRead(Int32 switchId);

        /// <summary>
        /// This service enables to read the inserted state of AV plug and it detects a cable connection
        /// </summary>
        /// <returns></returns>
        int AvPlugStatus();

        /// <summary>
        /// This service can be used to get list of supported switches.
        /// </summary>
        /// <returns>Array of SupportedSwitches</returns>
        SupportedSwitches[] SupportedSwitchRead();
    }
}
