//Cdma2kTxObwMeasure.cs


using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    /// <summary>
    /// PropertySorter with PropertyOrder values 0 to 4 fixes the display order; OccupiedBandwith
    /// has no order and is hidden.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class Cdma2kTXObwMeasure : InstrumentExtension
    {
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get { return InstrumentExtensionType.Cdma2kTXObwMeasure; }
        }

        /// <summary>
        /// Free text with no parsing or check here; null stays null.
        /// </summary>
        [PropertyOrder(1)]
        [Description("Used to identify which slots of the signal should be measured or if the " +
                     "measurement is on multiple sub blocks. \r \nIf not defined the template of the first burst in the frame is measured")]
        public string BlockSlot
        {
            get;
            set;
        }

        [PropertyOrder(2)]
        [Description("Consequently measured steps.")]
        public uint NoOfFollowingSteps
        {
            get;
            set;
        }

        /// <summary>
        /// Counts 1.2288 MHz ticks, about 1228.8 per millisecond, so the ushort maximum of 65535
        /// ticks spans roughly 53.3 ms.
        /// </summary>
        [PropertyOrder(3)]
        [Description("Duration in 1.2288MHz clock ticks.")]
        public ushort MeasurementDuration
        {
            get;
            set;
        }

        [PropertyOrder(4)]
        [Description("Measurement start offset in 1.2288 MHz clock ticks.")]
        public ushort MeasurementOffset
        {
            get;
            set;
        }

        /// <summary>
        /// Browsable(false) hides this from the property grid, so it is not offered for editing
        /// alongside the measurement settings.
        /// </summary>
        [Browsable(false)]
        [Description("Measure occupied bandwidth.")]
        public double OccupiedBandwith
        {
            get;
            set;
        }
    }
}
