using System.Collections.Generic;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class ChiNta2MobileTvConversions
    {
        /// <summary>
        /// List of all subblock converters used in for MOBILE TV
        /// </summary>
        public static readonly Dictionary<SubBlockType, INta2SubblockConverter> INta2MobileTvSubblockConverterConverters;

        /// <summary>
        /// List of all subblock converters for sniffed MOBILE TV responses.
        /// </summary>
        public static readonly Dictionary<int, INta2ResponseSubblockConverter> INta2MobileTvResponseSubblocConverters;

        /// <summary>
        /// Static constructor.
        /// Initializes all collections.
        /// </summary>
        static ChiNta2MobileTvConversions()
        {
            // First for requests
            INta2MobileTvSubblockConverterConverters = new Dictionary<SubBlockType, INta2SubblockConverter>();
            // Keys must be unique. Add throws on a repeat, and inside the static constructor that
            // surfaces as a TypeInitializationException on every use of the class.
            INta2MobileTvSubblockConverterConverters.Add(SubBlockType.MobileTVRXBERRequest, new MobileTVRXBERRequestConversion());
            INta2MobileTvSubblockConverterConverters.Add(SubBlockType.MobileTVRXRssiRequest, new MobileTVRXRssiRequestConversion());
            INta2MobileTvSubblockConverterConverters.Add(SubBlockType.MobileTVRXTriggerRequest, new MobileTVRXTriggerRequestConversion());

            // Then for sniffed reposnses
            INta2MobileTvResponseSubblocConverters = new Dictionary<int, INta2ResponseSubblockConverter>();
            // Response ids are written in decimal here. 8454, 8452 and 8450 are 0x2106, 0x2104 and
            // 0x2102, which matters when comparing them with ids written in hex.
            INta2MobileTvResponseSubblocConverters.Add(8454, new MobileTVRXBERResponseConversion());
            INta2MobileTvResponseSubblocConverters.Add(8452, new MobileTVRXRssiResponseConversion());
            INta2MobileTvResponseSubblocConverters.Add(8450, new MobileTVRXTriggerResponseConversion());
        }
    }
}
