/*
 * Holds the settings of a WCDMA TX output power measurement and a property for the measured power,
 * shown in a property grid that PropertySorter orders by PropertyOrder.
 */
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    /// <summary>
    /// WCDMA TX Output Power Measurement
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class WcdmaTXOutputPowerMeasure : InstrumentExtension
    {
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get { return InstrumentExtensionType.WcdmaTXOutputPowerMeasure; }
        }

        [Description("Used to identify which slots of the signal should be measured or if the measurement is on multiple sub blocks. \r \nIf not defined the template of the first burst in the frame is measured")]
        [PropertyOrder(1)]
        public string BlockSlot { get; set; }

        [Description("Consequently measured steps.")]
        [PropertyOrder(2)]
        public uint NoOfFollowingSteps { get; set; }

        /// <summary>
        /// Browsable(false) hides this property, so its description text never appears in the grid.
        /// </summary>
        [Description("Measured output power [dBm].")]
        [Browsable(false)]
        public double OutputPower { get; set; }
    }
}
