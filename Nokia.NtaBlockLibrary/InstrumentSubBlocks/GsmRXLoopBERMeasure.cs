/*
 * Configures an instrument-side GSM loop bit error rate measurement. The bit count is set and
 * range-checked before the run, and the BER result is held in a property hidden from property
 * browsing.
 */
using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    [TypeConverter(typeof(PropertySorter))]
    public class GsmRXLoopBERMeasure : InstrumentExtension
    {
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get
            {
                return InstrumentExtensionType.GsmRXLoopBERMeasure;
            }
        }

        [PropertyOrder(1)]
        [Description("(not in use – for future purpose) \r\nUsed to identify which slots of the signal should be measured\r \n")]
        public string BlockSlot
        {
            get;
            set;
        }

        /// <summary>
        /// The default of 10000 lies inside the allowed range. The range reaches 200000, which is
        /// past the 65535 limit of a ushort, so a 32-bit type holds it.
        /// </summary>
        uint numberOfBits = 10000;
        [PropertyOrder(2)]
        [Description("Defines the amount of bits for the BER calculation \r\nRange: [100;200000]")]
        public UInt32 NumberOfBits
        {
            get
            {
                return numberOfBits;
            }
            set
            {
                // Both ends are inclusive: 100 and 200000 pass, and 99 throws.
                if (value < 100 || value > 200000)
                {
                    throw new NotSupportedException("NumberOfBits needs to be in range of 100 to 200000.");
                }
                numberOfBits = value;
            }
        }

        [Browsable(false)]
        public UInt32 BER
        {
            get;
            set;
        }

        public GsmRXLoopBERMeasure()
        {
        }
    }
}
