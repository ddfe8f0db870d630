/*
 * Instrument extension describing a Gsm TX EVM measurement. The two browsable properties say which
 * slot to measure and how many following bursts to include, and the hidden double properties hold
 * the results. PropertySorter orders the grid so the extension type comes first.
 */
namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    using Nokia.NtaBlockLibrary.UISupport;
    using System.ComponentModel;

    [TypeConverter(typeof(PropertySorter))]
    public class GsmTXEvmMeasure : InstrumentExtension
    {
        [PropertyOrder(1)]
        [Description("Used to identify which slots of the signal should be measured or if the measurement is on multiple sub blocks. \r \nIf not defined the template of the first burst in the frame is measured")]
        public string BlockSlot { get; set; }

        [PropertyOrder(2)]
        [Description("Consequently measured bursts.")]
        public uint NoOfFollowingBursts { get; set; }

        /// <summary>
        /// Result properties are hidden from the property grid, so they start at 0.0 and change
        /// only when code sets them.
        /// </summary>
        [Browsable(false)]
        public double AveragePeakEvm { get; set; }

        [Browsable(false)]
        public double MaxRmsEvm { get; set; }

        [Browsable(false)]
        public double Max95Percentile { get; set; }

        [Browsable(false)]
        public double MinOriginOffsetSuppression { get; set; }

        [Browsable(false)]
        public double FrequencyErrorPpm { get; set; }

        [Browsable(false)]
        public double FrequencyErrorHz { get; set; }

        /// <summary>
        /// Null until assigned; no element count is enforced.
        /// </summary>
        [Browsable(false)]
        public GsmModulation[] ModScheme { get; set; }

        public GsmTXEvmMeasure()
        {
        }

        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get
            {
                return InstrumentExtensionType.GsmTXEvmMeasure;
            }
        }
    }
}
