/*
 * Instrument extension that sets up an LTE receive throughput measurement. It reports its
 * extension type and holds a slot string, a range-checked subframe count for the throughput
 * calculation, and a Throghput value hidden from browsing.
 */
using System;
using System.Drawing.Design;
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    [TypeConverter(typeof(PropertySorter))]
    public class LteRXThroughputMeasure : InstrumentExtension
    {
        #region Fields


        /// <summary>
        /// Starts at 320, which is inside the range the setter enforces, so a new instance is valid
        /// without setting it.
        /// </summary>
        private uint numberOfSubframes = 320;
        #endregion

        #region Constructors
        public LteRXThroughputMeasure()
        {
        }

        
        #endregion

        #region Properties
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get
            {
                return InstrumentExtensionType.LteRXThroughputMeasure;
            }
        }

        [Description("(not in use – for future purpose) \r\nUsed to identify which slots of the signal should be measured\r \n")]
        [PropertyOrder(1)]
        public string BlockSlot
        {
            get;
            set;
        }
        [Description("Defines the amount of subframe for the Throughput calculation.\r\nRange: [200;10000], needs to be check.")]
        [PropertyOrder(2)]
        public uint NumberOfSubframes
        {
            get { return numberOfSubframes; }
            set { 
                // Both bounds are inclusive: 200 and 10000 are stored, while 199 or 10001 throws
                // NotSupportedException and leaves the previous value in place.
                if(value<200 || value > 10000)
                {
                    throw new NotSupportedException("NumberOfBits needs to be in range of 200 to 10000."); 
                }
                else
                {
                    numberOfSubframes = value;
                }
                
            }
        }

        /// <summary>
        /// Browsable(false) hides it from property-grid style editors; nothing in this class sets
        /// it.
        /// </summary>
        [Browsable(false)]
        public uint Throghput
        {
            get;
            set;
        }
        #endregion




    }
}
