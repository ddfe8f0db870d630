/*
 * Two lookup tables pair subblock kinds with their converters. One maps SubBlockType to request
 * converters that build outgoing byte arrays. The other maps numeric SubBlockId values to response
 * converters that parse incoming bytes. Each converter instance is created once and reused for
 * every lookup.
 */
using System.Collections.Generic;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    using global::Nokia.NtaBlockLibrary;

    public class ChiNta2EMConversions
    {

        /// <summary>
        /// Request side, keyed by SubBlockType. readonly fixes only the reference, so entries can
        /// still be added or replaced at run time.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<SubBlockType, INta2SubblockConverter> INta2EMSubblockConverterConverters = new Dictionary<SubBlockType, INta2SubblockConverter>()

        {
            {SubBlockType.EmAdcRawMeasureRequest, new EmAdcRawMeasureRequestConversion()},
            {SubBlockType.EmAdcTriggerRequest, new EmAdcTriggerRequestConversion()},
            {SubBlockType.EmBackupBatteryChargeTestRequest, new EmBackupBatteryChargeTestRequestConversion()},
            {SubBlockType.EmBackupBatteryDischargeTestRequest, new EmBackupBatteryDischargeTestRequestConversion()},

        };

        /// <summary>
        /// Keyed by the SubBlockId cast to int, so lookups must use that int form. A duplicate key
        /// in either initializer throws when the class is first used.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<int, INta2ResponseSubblockConverter> INta2EMResponseSubblocConverters = new Dictionary<int, INta2ResponseSubblockConverter>()
        {
            {(int) SubBlockId.RxEM_ADC_RawMeasure_Response, new EmAdcRawMeasureResponseConversion()},
            {(int) SubBlockId.RxEM_ADC_Trigger_Response, new EmAdcTriggerResponseConversion()},
            {(int) SubBlockId.RxEM_BackupBattery_ChargeTest_Response, new EmBackupBatteryChargeTestResponseConversion()},
            {(int) SubBlockId.RxEM_BackupBattery_DischargeTest_Response, new EmBackupBatteryDischargeTestResponseConversion()},
        };
    }
}
