/*
 * Holds the settings of a TD-SCDMA TX occupied bandwidth measurement and a property for the
 * measured bandwidth, shown in a property grid that PropertySorter orders by PropertyOrder.
 */
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    /// <summary>
    /// TD-SCDMA TX Occupied Bandwidth Measurement
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class TdscdmaTXObwMeasure : InstrumentExtension
    {
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get { return InstrumentExtensionType.TdscdmaTXObwMeasure; }
        }

        [Description("Used to identify which slots of the signal should be measured or if the measurement is on multiple sub blocks. \r \nIf not defined the template of the first burst in the frame is measured")]
        [PropertyOrder(1)]
        public string BlockSlot { get; set; }

        /// <summary>
        /// Unsigned, so a negative count can't be entered; zero is the default.
        /// </summary>
        [Description("Consequently measured steps.")]
        [PropertyOrder(2)]
        public uint NoOfFollowingSteps { get; set; }

        /// <summary>
        /// Browsable(false) hides this property, so its description text never appears in the grid.
        /// </summary>
        [Description("Measure occupied bandwith.")]
        [Browsable(false)]
        public double OccupiedBandwith { get; set; }
    }
}
