using System.Collections.Generic;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Lookup tables for WLAN subblocks, built once in the static constructor. Requests are keyed
    /// by SubBlockType and responses by subblock id.
    /// </summary>
    public class ChiNta2WlanConversions
    {
        /// <summary>
        /// List of all subblock converters used in for Wlan
        /// </summary>
        public static readonly Dictionary<SubBlockType, INta2SubblockConverter> INta2WlanSubblockConverterConverters;
        
        /// <summary>
        /// List of all subblock converters for sniffed Wlan responses.
        /// </summary>
        public static readonly Dictionary<int, INta2ResponseSubblockConverter> INta2WlanResponseSubblocConverters;


        /// <summary>
        /// Static constructor.
        /// Initializes all collections.
        /// </summary>
        static ChiNta2WlanConversions()
        {
            // First for requests
            INta2WlanSubblockConverterConverters = new Dictionary<SubBlockType, INta2SubblockConverter>();
            // A duplicate key here throws inside the type initializer and leaves the class
            // unusable.
            INta2WlanSubblockConverterConverters.Add(SubBlockType.WlanRXRssiRequest, new WlanRXRssiRequestConversion());
            INta2WlanSubblockConverterConverters.Add(SubBlockType.WlanTXPowerRequest, new WlanTXPowerRequestConversion());
            INta2WlanSubblockConverterConverters.Add(SubBlockType.WlanRXTriggerRequest, new WlanRXTriggerRequestConversion());

            // Then for sniffed reposnses
            INta2WlanResponseSubblocConverters = new Dictionary<int, INta2ResponseSubblockConverter>();
            // Each key must match the id its decoder expects in the first two bytes.
            INta2WlanResponseSubblocConverters.Add(0x1A04, new WlanRXRssiResponseConversion());
            INta2WlanResponseSubblocConverters.Add(0x1A0A, new WlanTXPowerResponseConversion());
            INta2WlanResponseSubblocConverters.Add(0x1A02, new WlanRXTriggerResponseConversion());
        }
    }
}
