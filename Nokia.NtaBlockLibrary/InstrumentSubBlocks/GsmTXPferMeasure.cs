/*
 * Describes a GSM TX measurement extension identified by InstrumentExtensionType.GsmTXPferMeasure.
 * Callers set which slots to measure and how many following bursts to take, while the phase error,
 * frequency error and modulation array sit in properties hidden from the property grid.
 */
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;


namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    [TypeConverter(typeof(PropertySorter))]
    public class GsmTXPferMeasure : InstrumentExtension
    {
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get { return InstrumentExtensionType.GsmTXPferMeasure; }
        }

        [PropertyOrder(1)]
        [Description("Used to identify which slots of the signal should be measured or if the measurement is on multiple sub blocks. \r \nIf not defined the template of the first burst in the frame is measured")]
        public string BlockSlot { get; set; }

        /// <summary>
        /// Consequently measured bursts.
        /// </summary>
        [PropertyOrder(2)]
        [Description("Consequently measured bursts.")]
        public uint NoOfFollowingBursts { get; set; }

        /// <summary>
        /// Browsable(false) keeps this property and the four after it out of the property grid,
        /// though they stay public and settable from code.
        /// </summary>
        [Browsable(false)]
        public double MaxPeakPhaseError { get; set; }
        [Browsable(false)]
        public double MaxRmsPhaseError { get; set; }
        [Browsable(false)]
        public double FrequencyErrorPpm { get; set; }
        [Browsable(false)]
        public double FrequencyErrorHz { get; set; }

        [Browsable(false)]
        public GsmModulation[] ModScheme { get; set; }
    }
}
