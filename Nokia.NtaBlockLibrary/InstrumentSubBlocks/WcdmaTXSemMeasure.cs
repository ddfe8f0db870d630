/*
 * Carries the settings and results of one WCDMA TX instrument extension. The browsable properties
 * are edited in a property grid in PropertyOrder sequence, while the three non-browsable
 * properties are hidden from the grid and hold measured values.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    /// <summary>
    /// WcdmaTXSemMeasure
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class WcdmaTXSemMeasure : InstrumentExtension
    {
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get { return InstrumentExtensionType.WcdmaTXSemMeasure; }
        }

        [Description("Used to identify which slots of the signal should be measured or if the measurement is on multiple sub blocks. \r \nIf not defined the template of the first burst in the frame is measured")]
        [PropertyOrder(1)]
        public string BlockSlot { get; set; }
        
        [Description("Consequently measured steps.")]
        [PropertyOrder(2)]
        public uint NoOfFollowingSteps { get; set; }

        /// <summary>
        /// Counted in 3.84 MHz ticks, so 38400 ticks is 10 ms and the ushort maximum of 65535
        /// reaches about 17.07 ms.
        /// </summary>
        [PropertyOrder(3)]
        [Description("Duration in 3.84MHz clock ticks.")]
        public ushort MeasurementDuration { get; set; }
        
        [PropertyOrder(4)]
        [Description("Measurement start offset in 3.84 MHz clock ticks.")]
        public ushort MeasurementOffset { get; set; }
        
        [PropertyOrder(5)]
        [Description("Frequency segments to measure n = {1,2,3,4}")]
        public ushort[] Segments { get; set; }

        /// <summary>
        /// Hidden from the property grid, so only code, not the user, sets these values.
        /// </summary>
        [Browsable(false)]
        public double TemplatePassPct { get; set; }

        [Browsable(false)]
        public double[][][] SegmentPower { get; set; }

        [Browsable(false)]
        public double[][] SegmentFreq { get; set; }
    }
}
