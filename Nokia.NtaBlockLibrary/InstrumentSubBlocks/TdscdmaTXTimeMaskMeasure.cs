using System.ComponentModel;

using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    /// <summary>
    /// Tdscdma extension for filtered time spectrumm measurement. Blocks and slots contains template for the measurement.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class TdscdmaTXTimeMaskMeasure : InstrumentExtension
    {
        /// <summary>
        /// Gets the InstrumentExtensionType, in this case InstrumentExtensionType.TdscdmaTXTimeMaskMeasure.
        /// </summary>
        /// <remarks>Summary>Returns the value of this instrument extension. <Summary>
        /// <remarks>Summary>Returns the value of this instrument extension. <Summary>
        /// </remarks>
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            // Only BlockSlot is editable. TemplatePassPct is hidden from the grid and is a
            // percentage of measured bursts, so 100 means every burst met the mask.
            get { return InstrumentExtensionType.TdscdmaTXTimeMaskMeasure; }
        }

        [PropertyOrder(1)]
        [Description(
            "Used to identify which slots of the signal should be measured or if the measurement is on multiple sub blocks. \r " +
            "\nIf not defined the template of the first burst in the frame is measured")]
        public string BlockSlot { get; set; }


        /// <remarks>
        /// Template pass percentage
        /// </remarks>
        [Browsable(false)]
        [Description(
            "The resulting value is how big a percentage of the measured bursts complied with the specification.")]
        public double TemplatePassPct { get; set; }


        /// <summary>
        /// The default constructor of TdscdmaTXTimeMaskMeasure.
        /// </summary>
        /// <remarks/>
        public TdscdmaTXTimeMaskMeasure()
        {

        }


    }

   
}
