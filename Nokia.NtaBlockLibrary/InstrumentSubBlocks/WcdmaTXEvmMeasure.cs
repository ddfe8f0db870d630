/*
 * Instrument extension describing a WCDMA transmit EVM measurement, with the same slot, step,
 * duration and offset settings as the ACLR extension, plus five doubles hidden from the property
 * grid: maximum RMS and peak EVM, I/Q origin offset, and frequency error in ppm and in Hz.
 */
using System.Linq;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
    public class WcdmaTXEvmMeasure : InstrumentExtension
    {
        [PropertyOrder(1)]
        [System.ComponentModel.Description("Used to identify which slots of the signal should be measured or if the measurement is on multiple sub blocks. \r \n" +
                                            "If not defined the template of the first burst in the frame is measured")]
        public string BlockSlot { get; set; }

        [PropertyOrder(2)]
        [System.ComponentModel.Description("Consequently measured steps.")]
        public uint NoOfFollowingSteps { get; set; }

        [PropertyOrder(3)]
        [System.ComponentModel.Description("Currently not supported. Derived from StepDuration from the Sub block it attached to. Duration in 3.84MHz clock ticks.")]
        public ushort MeasurementDuration { get; set; }

        [PropertyOrder(4)]
        [System.ComponentModel.Description("Measurement start offset in 3.84 MHz clock ticks.")]
        public ushort MeasurementOffset { get; set; }

        [System.ComponentModel.Browsable(false)]      
        public double MaxRmsEvm { get; set; }

        [System.ComponentModel.Browsable(false)]      
        public double MaxPeakEvm { get; set; }

        [System.ComponentModel.Browsable(false)]      
        public double IqOriginOffset { get; set; }

        [System.ComponentModel.Browsable(false)]      
        public double FrequencyErrorPpm { get; set; }

        /// <summary>
        /// The ppm and Hz frequency errors are separate properties; nothing in this class derives
        /// one from the other or keeps them consistent.
        /// </summary>
        [System.ComponentModel.Browsable(false)]      
        public double FrequencyErrorHz { get; set; }

        public WcdmaTXEvmMeasure() { }

        [PropertyOrder(0)]
        public override Nokia.NtaBlockLibrary.InstrumentSubBlocks.InstrumentExtensionType InstrumentExtentionType
        {
            get { return Nokia.NtaBlockLibrary.InstrumentSubBlocks.InstrumentExtensionType.WcdmaTXEvmMeasure; }
        }
    }
}
