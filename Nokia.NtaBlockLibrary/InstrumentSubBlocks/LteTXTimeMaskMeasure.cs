/*
 * Describes an LTE TX time mask measurement extension of type
 * InstrumentExtensionType.LteTXTimeMaskMeasure, with one editable BlockSlot setting and one hidden
 * pass-percentage value.
 */
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;


namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    [TypeConverter(typeof(PropertySorter))]
    public class LteTXTimeMaskMeasure : InstrumentExtension
    {
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get { return InstrumentExtensionType.LteTXTimeMaskMeasure; }
        }

        [PropertyOrder(1)]
        [Description("Used to identify which slots of the signal should be measured or if the measurement is on multiple sub blocks. \r \nIf not defined the template of the first burst in the frame is measured")]
        public string BlockSlot { get; set; }

        /// <summary>
        /// Hidden from the property grid, so it is only set and read from code; its description
        /// gives it as the share of measured bursts that met the specification.
        /// </summary>
        [Browsable(false)]
        [Description("The resulting value is how big a percentage of the measured bursts complied with the specification.")]
        public double TemplatePassPct { get; set; }
    }
}
