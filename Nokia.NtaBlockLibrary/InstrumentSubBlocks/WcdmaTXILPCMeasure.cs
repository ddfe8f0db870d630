/*
 * Holds the settings of a WCDMA TX inner loop power control measurement and an array of slot
 * powers, shown in a property grid that PropertySorter orders by PropertyOrder.
 */
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    /// <summary>
    /// WCDMA TX Inner Loop Power Control Measurement
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class WcdmaTXILPCMeasure : InstrumentExtension
    {
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get { return InstrumentExtensionType.WcdmaTXILPCMeasure; }
        }

        [Description("Used to identify which slots of the signal should be measured or if the measurement is on multiple sub blocks. \r \nIf not defined the template of the first burst in the frame is measured")]
        [PropertyOrder(1)]
        public string BlockSlot { get; set; }

        [Description("Consequently measured steps.")]
        [PropertyOrder(2)]
        public uint NoOfFollowingSteps { get; set; }

        /// <summary>
        /// Hidden from the grid; the array stays null until something assigns it, so callers should
        /// check it before indexing.
        /// </summary>
        [Description("Measured power of each slot [dBm].")]
        [Browsable(false)]
        public double[] SlotPower { get; set; }
    }
}
