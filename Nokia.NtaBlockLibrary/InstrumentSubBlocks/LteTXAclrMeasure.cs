using System.ComponentModel;

using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    /// <summary>
    /// LTE extension for ACLR measurements Uplink measurements. Blocks and slots contains template for the measurement.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class LteTXAclrMeasure : InstrumentExtension
    {
             /// <summary>
        /// Gets the InstrumentExtensionType, in this case InstrumentExtensionType.LteTXAclrMeasure.
        /// </summary>
        /// <remarks>Summary>Returns the value of this instrument extension. <Summary>
        /// <remarks>Summary>Returns the value of this instrument extension. <Summary>
        /// </remarks>
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            // Only BlockSlot and NoOfFollowingSubFrames appear in the property grid. The ACLR
            // results are hidden, and the jagged arrays stay null until something assigns them.
            get { return InstrumentExtensionType.LteTXAclrMeasure; }
        }

        [PropertyOrder(1)]
        [Description("Used to identify which slots of the signal should be measured or if the measurement is on multiple sub blocks. \r " +
            "\nIf not defined the template of the first burst in the frame is measured")]
        public string  BlockSlot { get; set; }

        /// <summary>
        /// Counted in LTE sub frames, unlike the step count of the CDMA2K EVM extension. Being
        /// uint, it cannot go negative.
        /// </summary>
        [PropertyOrder(2)]
        [Description("Consequently measured sub frames.")]
        public uint  NoOfFollowingSubFrames { get; set; }




        /// <remarks>
        /// Measured carrier power
        /// </remarks>
        [Browsable(false)]
        [Description("Measured result")]
        public double ACLR_Carrier_Pwr { get; set; }


         /// <remarks>
        /// ACLR UTRA
        /// </remarks>
        [Browsable(false)]
        [Description("Measured result")]
        public double[][] ACLR_UTRA { get; set; }


          /// <remarks>
        /// ACLR E-UTRA
        /// </remarks>
        [Browsable(false)]
        [Description("Measured result")]
        public double[][] ACLR_EUTRA { get; set; }


        /// <summary>
        /// The default constructor of LteTXAclrMeasure.
        /// </summary>
        /// <remarks/>
        public LteTXAclrMeasure()
        {

        }


    }
}
