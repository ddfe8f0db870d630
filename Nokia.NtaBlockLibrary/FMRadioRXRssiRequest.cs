using System;
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;


namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This sub block returns received signal strength on the specified FM Radio frequency.
    /// 
    /// 3.2.67.1 Valid Connections:
    /// Valid only for Standalone FM Radio measurements.
    /// 
    /// 3.2.67.2 Sub Block Specific Variable Definitions:
    /// </summary>
    [Serializable, TypeConverter(typeof(PropertySorter))]
    public sealed class FMRadioRXRssiRequest : SubBlock, ISerializable
    {
        public FMRadioRXRssiRequest()
            : base()
        { }
        /// <summary>
        /// Sets the antenna source, the frequency in kHz and the execution time in ms through the
        /// properties, without validating them.
        /// </summary>
        public FMRadioRXRssiRequest(FMRadioRFSource rfSource, uint frequency, ushort time)
            : base()
        {
            this.RfSource = rfSource;
            this.Frequency = frequency;
            this.Time = time;
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.FMRadioRXRssiRequest; }
        }

        [NonSerialized]
        private FMRadioRFSource rfSource;
        /// <summary>
        /// Source of antenna
        /// </summary>
        [PropertyOrder(1)]
        [Description("Source of antenna")]
        public FMRadioRFSource RfSource
        {
            get
            {
                return rfSource;
            }
            set
            {
                rfSource = value;
            }
        }

        /// <summary>
        /// Stored in kHz, so 98.5 MHz is held as 98500. The setter accepts any uint without a range
        /// check.
        /// </summary>
        private uint frequency;
        /// <summary>
        /// RX Frequency [kHz]
        /// 
        /// Range [0, 42949672.96] MHz
        /// 
        /// </summary>
        [PropertyOrder(2)]
        [Description("RX Frequency [kHz]\r\n\nRange [0, 42949672.96] MHz\r\n")]
        public uint Frequency
        {
            get
            {
                return frequency;
            }
            set
            {
                frequency = value;
            }
        }

        /// <summary>
        /// Block execution time in ms. Every ushort value from 0 to 65535 is accepted.
        /// </summary>
        private ushort time;
        /// <summary>
        /// Time for block execution [ms]
        /// 
        /// Range: [0; 65535] ms
        /// </summary>
        [PropertyOrder(4)]
        [Description("Time for block execution [ms]\r\n\nRange: [0; 65535] ms")]
        public ushort Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
            }
        }

    }

}
