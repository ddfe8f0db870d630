/*
 * Instrument extension requesting a WCDMA receive loop BER measurement over a chosen number of
 * bits, and holding a BER value kept out of the property grid.
 */
using System;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
    public class WcdmaRXLoopBERMeasure : InstrumentExtension
    {
        /// <summary>
        /// Starts at 10000, the lowest value the setter accepts, so a new instance is already in
        /// range.
        /// </summary>
        private uint numberOfBits = 10000;

        public WcdmaRXLoopBERMeasure() { }

        [System.ComponentModel.Description("(not in use – for future purpose) \r\nUsed to identify which slots of the signal should be measured\r \n")]
        [PropertyOrder(1)]
        public string BlockSlot { get; set; }

        [PropertyOrder(2)]
        [System.ComponentModel.Description("Defines the amount of bits for the BER calculation \r\nRange: [10000;30000]")]
        public uint NumberOfBits 
        {
            get { return numberOfBits; }
            set 
            {
                // Bounds are inclusive: 10000 and 30000 are stored, while 9999 or 30001 throws
                // NotSupportedException and leaves the previous value in place.
                if (value < 10000 || value > 30000)
                {
                    throw new NotSupportedException("NumberOfBits needs to be in range of 10000 to 30000.");
                }
                numberOfBits = value; 
            }
        }

        [System.ComponentModel.Browsable(false)]
        public UInt32 BER { get; set; }

        [PropertyOrder(0)]
        public override Nokia.NtaBlockLibrary.InstrumentSubBlocks.InstrumentExtensionType InstrumentExtentionType
        {
            get { return Nokia.NtaBlockLibrary.InstrumentSubBlocks.InstrumentExtensionType.WcdmaRXLoopBERMeasure; }
        }
    }
}
