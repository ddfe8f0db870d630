/*
 * Holds one setting of a WCDMA RX level measurement and two hidden properties for signal power and
 * level, with the grid order given by PropertyOrder through PropertySorter.
 */
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    /// <summary>
    /// WCDMA RX level measurement
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class WcdmaRXLevelMeasure : InstrumentExtension
    {
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get { return InstrumentExtensionType.WcdmaRXLevelMeasure; }
        }

        /// <summary>
        /// The two adjacent string literals are joined into one description at compile time.
        /// </summary>
        [Description("(not in use – for future purpose) \r\n" +
                     "Used to identify which slots of the signal should be measured\r \n")]
        [PropertyOrder(1)]
        public string BlockSlot { get; set; }

        [Browsable(false)]
        public double RXSignalPower { get; set; }

        /// <summary>
        /// Hidden from the grid like RXSignalPower, and unsigned, so it cannot hold a negative
        /// value.
        /// </summary>
        [Browsable(false)]
        public uint RXLevel { get; set; }
    }
}
