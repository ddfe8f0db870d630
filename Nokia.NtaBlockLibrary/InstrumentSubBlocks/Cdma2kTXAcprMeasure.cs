using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;


namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    /// <summary>
    /// ACPR measurement extension. Setup properties come first in the grid, and the result
    /// properties are hidden.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class Cdma2kTXAcprMeasure : InstrumentExtension
    {
        #region Properties

        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get { return InstrumentExtensionType.Cdma2kTXAcprMeasure; }
        }

        [PropertyOrder(1)]
        [Description("Used to identify which slots of the signal should be measured or if the measurement is on multiple sub blocks. " +
        "\r \nIf not defined the template of the first burst in the frame is measured")]
        public string BlockSlot { get; set; }

        [PropertyOrder(2)]
        [Description("Consequently measured steps.")]
        public uint NoOfFollowingSteps { get; set; }

        /// <summary>
        /// Example: 1228 ticks of the 1.2288 MHz clock is about 1 ms.
        /// </summary>
        [PropertyOrder(3)]
        [Description("Derived from StepDuration from the Sub block it attached to. Duration in 1.2288 MHz clock ticks.")]
        public uint MeasurementDuration { get; set; }

        [Description("Measured result")]
        [Browsable(false)]
        public double ACPR_Carrier_pwr { get; set; }

        /// <summary>
        /// Jagged result array that stays null until it is assigned, so check it before indexing.
        /// </summary>
        [Browsable(false)]
        [Description("Measured result")]
        public double[][] ACPR { get; set; }

        #endregion
    }
}
