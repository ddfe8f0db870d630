/*
 * Describes an instrument extension for GSM RX level measurement. BlockSlot is the only input
 * shown in the property grid, while RXSignalPower and RXLevel are result fields that
 * Browsable(false) hides from the grid.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    [TypeConverter(typeof(PropertySorter))]
    public class GsmRXLevelMeasure : InstrumentExtension
    {
        /// <summary>
        /// This attribute is to identify which slots of the signal should be measured
        /// </summary>
        [Description("(not in use – for future purpose) \r\n" +
                     "Used to identify which slots of the signal should be measured\r \n")]
        [PropertyOrder(1)]
        public string BlockSlot
        {
            get;
            set;
        }

        [Browsable(false)]
        public double RXSignalPower
        {
            get;
            set;
        }


        [Browsable(false)]
        public uint RXLevel
        {
            get;
            set;
        }



        /// <summary>
        /// Order 0 puts the fixed extension tag above BlockSlot in the grid.
        /// </summary>
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get { return InstrumentExtensionType.GsmRXLevelMeasure; }
        }
    }
}
