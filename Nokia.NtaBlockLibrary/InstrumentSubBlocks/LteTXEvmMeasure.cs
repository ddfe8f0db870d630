/*
 * Describes an LTE TX EVM measurement extension reported as
 * InstrumentExtensionType.LteTXEvmMeasure. BlockSlot and NoOfFollowingSubFrames are the settings a
 * user edits, while six double properties hold EVM, IQ origin offset and frequency error values
 * that the property grid does not show.
 */
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;


namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    [TypeConverter(typeof(PropertySorter))]
    public class LteTXEvmMeasure : InstrumentExtension
    {
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get { return InstrumentExtensionType.LteTXEvmMeasure; }
        }

        /// <summary>
        /// The description says the first burst's template in the frame is measured when this is
        /// not defined, but the class itself applies no default and the string stays null until
        /// set.
        /// </summary>
        [PropertyOrder(1)]
        [Description("Used to identify which slots of the signal should be measured or if the measurement is on multiple sub blocks. \r \nIf not defined the template of the first burst in the frame is measured")]
        public string BlockSlot { get; set; }

        /// <summary>
        /// Consequently measured sub frames.
        /// </summary>
        [PropertyOrder(2)]
        [Description("Consequently measured sub frames.")]
        public uint NoOfFollowingSubFrames { get; set; }


        /// <summary>
        /// Browsable(false) hides this property and the next five from the grid, so their
        /// Description texts only document the values in code and are never shown there.
        /// </summary>
        [Browsable(false)]
        [Description("Largest RMS Error vector Magnitude in %.")]
        public double MaxRmsEvm { get; set; }
        [Description("Largest Peak Error vector Magnitude in %.")]
        [Browsable(false)]
        public double MaxPeakEvm { get; set; }
        [Browsable(false)]
        [Description("EVM of Demodulation reference symbols in %.")]
        public double DmrsEvm { get; set; }
        [Browsable(false)]
        [Description("IQ Origin offset (relative carrier leakage power) in dB.")]
        public double IqOriginOffset { get; set; }
        [Description("Peak frequency error relative to carrier frequency in ppm.")]
        [Browsable(false)]
        public double FrequencyErrorPpm { get; set; }
        [Description("Peak frequency error relative to carrier frequency in Hz.")]
        [Browsable(false)]
        public double FrequencyErrorHz { get; set; }
    }
}
