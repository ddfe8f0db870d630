/*
 * Instrument extension describing a WCDMA transmit ACLR measurement: which slots, how many
 * following steps, and a duration and start offset in 3.84 MHz clock ticks. The carrier power and
 * the jagged ACLR array are hidden from the property grid and set by no code in this class.
 */
using System.Linq;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
    public class WcdmaTXAclrMeasure : InstrumentExtension
    {
        [PropertyOrder(0)]
        public override Nokia.NtaBlockLibrary.InstrumentSubBlocks.InstrumentExtensionType InstrumentExtentionType
        {
            get { return Nokia.NtaBlockLibrary.InstrumentSubBlocks.InstrumentExtensionType.WcdmaTXAclrMeasure; }
        }

        [PropertyOrder(1)]
        [System.ComponentModel.Description("Used to identify which slots of the signal should be measured or if the measurement is on multiple sub blocks. \r \n" +
                                            "If not defined the template of the first burst in the frame is measured")]
        public string BlockSlot { get; set; }

        [System.ComponentModel.Description("Consequently measured steps.")]
        [PropertyOrder(2)]
        public uint NoOfFollowingSteps { get; set; }

        [PropertyOrder(3)]
        [System.ComponentModel.Description("Currently not supported. Derived from StepDuration from the Sub block it attached to. Duration in 3.84MHz clock ticks.")]
        public ushort MeasurementDuration { get; set; }

        [PropertyOrder(4)]
        [System.ComponentModel.Description("Measurement start offset in 3.84 MHz clock ticks.")]
        public ushort MeasurementOffset { get; set; }

        [System.ComponentModel.Browsable(false)]   
        public double ACLR_Carrier_Pwr { get; set; }

        [System.ComponentModel.Browsable(false)]   
        public double[][] ACLR { get; set; }  

        public WcdmaTXAclrMeasure() { }
    }
}
