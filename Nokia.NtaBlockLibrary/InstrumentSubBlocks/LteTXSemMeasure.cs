/*
 * Holds the settings and readings of an LTE TX spectrum emission mask measurement for a property
 * grid, where PropertySorter orders the visible properties by their PropertyOrder numbers and the
 * Browsable(false) ones stay hidden.
 */
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    /// <summary>
    /// LTE TX Spectrum Emission Mask Measurement
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class LteTXSemMeasure : InstrumentExtension
    {
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get { return InstrumentExtensionType.LteTXSemMeasure; }
        }

        [Description("Used to identify which slots of the signal should be measured or if the measurement is on multiple sub blocks. \r \nIf not defined the template of the first burst in the frame is measured")]
        [PropertyOrder(1)]
        public string BlockSlot { get; set; }

        /// <summary>
        /// Unsigned, so the grid rejects a negative count; zero is the default.
        /// </summary>
        [Description("Consequently measured sub frames.")]
        [PropertyOrder(2)]
        public uint NoOfFollowingSubFrames { get; set; }

        /// <summary>
        /// This and the two jagged arrays below are kept out of the grid and are not set anywhere
        /// in this class.
        /// </summary>
        [Browsable(false)]
        public double TemplatePassPct { get; set; }

        [Browsable(false)]
        public double[][] SegmentPower { get; set; }

        [Browsable(false)]
        public double[][] SegmentFreq { get; set; }
    }
}
