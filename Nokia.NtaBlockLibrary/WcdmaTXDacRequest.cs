using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// WcdmaTXDacRequest
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(UISupport.PropertySorter))]
    public sealed class WcdmaTXDacRequest : WcdmaSubBlock, ISerializable
    {
        /// <summary>
        /// Defaults make a parameterless instance consistent: zero duration and no control data.
        /// </summary>
        private ushort stepDuration = 0;

        /// <summary>
        /// The default 4 is the smallest value the SpreadingFactor setter accepts.
        /// </summary>
        [NonSerialized]
        private ushort spreadingFactor = 4;

        /// <summary>
        /// The default is 1 (one 16-bit word per step). The constructor rejects 0 but the setter
        /// does not, which is why the getters test for zero.
        /// </summary>
        private ushort dataSize = 1;

        private ushort[] txControlData = new ushort[0];

        /// <summary>
        /// Creates a new instance of the <see cref="WcdmaTXDacRequest" /> class.
        /// </summary>
        public WcdmaTXDacRequest()
        {
        }


        /// <summary>
        /// Creates a new instance of the <see cref="WcdmaTXDacRequest" /> class.
        /// </summary>
        /// <param name="rfBand">RF band to be used.</param>
        /// <param name="channel">Channel number to be used.</param>
        private WcdmaTXDacRequest(WcdmaBand rfBand, string channel)
            : base(rfBand, channel)
        {
        }

        /// <summary>
        ///  Creates a new instance of the <see cref="WcdmaTXDacRequest" /> class.
        /// </summary>
        /// <param name="rfBand">RF band to be used.</param>
        /// <param name="channel">Channel number to be used.</param>
        /// <param name="spreadingFactor">Spreading Factor</param>
        /// <param name="stepDuration">Duration for which measurement is to be made</param>
        /// <param name="dataSize">Size of each TxControlData step</param>
        /// <param name="txControlData">RF chipset vendor agreed content</param>
        public WcdmaTXDacRequest(WcdmaBand rfBand, string channel, ushort spreadingFactor, ushort stepDuration, ushort dataSize, ushort[] txControlData) : base(rfBand, channel)
        {
            // Checked before any assignment, so an invalid size throws before anything is stored.
            if (dataSize < 1)
            {
                throw new NtaBlockException(String.Format("datasize={0} is not valid, mmust be 1=16bit, 2=32bit, ...", dataSize));
            }

            // The order of these assignments does not matter for DataSize. The TxControlData
            // setter ignores dataSize, and only the getters divide by it.
            this.TxControlData = txControlData;
            this.SpreadingFactor = spreadingFactor;
            this.StepDuration = stepDuration;
            this.DataSize = dataSize;
        }

        #region Properties

        /// <summary>
        /// The subblock type
        /// </summary>
        [UISupport.PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.WcdmaTXDacRequest; }
        }

        /// <summary>
        /// Spreading Factor
        /// </summary>
        /// <remarks>
        /// Valid range: [4; 512]
        /// </remarks>
        [UISupport.PropertyOrder(4)]
        [Description("Spreading Factor\r\n\nValid range: [4; 512]")]
        public ushort SpreadingFactor
        {
            set
            {
                uint MIN = 4;
                uint MAX = 512;
                // Inclusive bounds: 4 and 512 pass, while 3 and 513 throw.
                if ((value < MIN) || (value > MAX))
                {
                    throw new ArgumentOutOfRangeException(String.Format(
                        "Range check: value={0} outside allowable range ({1}, {2})", value, MIN, MAX));
                }
                spreadingFactor = value;
            }
            get { return spreadingFactor; }
        }

        /// <summary>
        /// Duration for which measurement is to be made
        /// </summary>
        /// <remarks>
        /// Unit of measure: W-CDMA chip time (i.e. 1 / (3.84*10^6) s)
        /// Available range: [0, 17.0667] ms
        /// Resolution: 1 / (3.84*10^6) s/bit
        /// </remarks>
        [UISupport.PropertyOrder(5)]
        [Description("Duration for which measurement is to be made\r\n\nUnit of measure: W-CDMA chip time (i.e. 1 / (3.84*10^6) s)\r\nAvailable range: [0, 17.0667] ms\r\nResolution: 1 / (3.84*10^6) s/bit")]
        public ushort StepDuration
        {
            // The unit is one W-CDMA chip at 3.84 Mcps, so 3840 means 1 ms. The ushort maximum
            // 65535 is about 17.07 ms, the documented upper bound.
            set { stepDuration = value; }
            get { return stepDuration; }
        }

        /// <summary>
        /// Size of each TxControlData step
        /// </summary>
        /// <remarks>
        /// Unit of measure is number of 16bit words (1=16bit, 2=32bit)
        /// </remarks>
        [UISupport.PropertyOrder(6)]
        [Description("Size of each TxControlData step\r\n\nUnit of measure is number of 16bit words (1=16bit, 2=32bit)")]
        public ushort DataSize
        {
            set { dataSize = value; }
            get { return dataSize; }
        }

        /// <summary>
        /// Number of steps to transmit
        /// </summary>
        [UISupport.PropertyOrder(7)]
        [Description("Number of steps to transmit")]
        [Editor(typeof(UISupport.DataLengthEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ushort NumberOfSteps 
        {
            get { 
                if (dataSize != 0)
                {
                    // Example: 6 words with DataSize 2 gives 3 steps. 7 words gives
                    // ushort.MaxValue, a marker that the array is not a whole number of steps.
                    return (txControlData.Length % dataSize) == 0 ? (ushort)(txControlData.Length / dataSize) : ushort.MaxValue; 
                }
                else
                {
                    return ushort.MaxValue;
                }
            }        
        }

        /// <summary>
        /// TX control data
        /// </summary>
        /// <remarks>
        /// RF chipset vendor agreed content
        /// size of array is [NumberOfSteps]
        /// </remarks>
        [Editor(typeof(UISupport.CustomArrayEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [UISupport.PropertyOrder(8)]
        [Description("RF chipset vendor agreed content\r\n\nsize of array is [NumberOfSteps]")]
        public ushort[] TxControlData
        {
            // A null array is accepted here, and both getters that use it then throw.
            set { txControlData = value; }
            get { 
                
                if (dataSize != 0)
                {
                    // Getter side effect: publishes the whole-step count to the shared static
                    // DataLengthEditor.dataArrayCount, dropping any remainder. For 7 words and
                    // DataSize 2 this publishes 3, while NumberOfSteps reports 65535.
                    UISupport.DataLengthEditor.dataArrayCount = (ushort)(txControlData.Length / dataSize);
                }
                return txControlData; 
            }
        }
        #endregion
    }
}
