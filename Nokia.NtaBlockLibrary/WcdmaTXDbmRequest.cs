using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// WcdmaTXDbmRequest
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(UISupport.PropertySorter))]
    public sealed class WcdmaTXDbmRequest : WcdmaSubBlock, ISerializable
    {
        private ushort stepDuration;

        [NonSerialized]
        private short[] power = new short[0];
        
        /// <summary>
        /// The default 4 is the setter's lower bound, so a parameterless instance holds an accepted
        /// value.
        /// </summary>
        private ushort spreadingFactor = 4;

        /// <summary>
        /// Creates a new instance of the <see cref="WcdmaTXDbmRequest" /> class.
        /// </summary>
        public WcdmaTXDbmRequest()
        {
        }


        /// <summary>
        /// Creates a new instance of the <see cref="WcdmaTXDbmRequest" /> class.
        /// </summary>
        /// <param name="rfBand">RF band to be used.</param>
        /// <param name="channel">Channel number to be used.</param>
        private WcdmaTXDbmRequest(WcdmaBand rfBand, string channel)
            : base(rfBand, channel)
        {
        }

        /// <summary>
        ///  Creates a new instance of the <see cref="WcdmaTXDbmRequest" /> class.
        /// </summary>
        /// <param name="rfBand">RF band to be used.</param>
        /// <param name="channel">Channel number to be used.</param>
        /// <param name="power">Step Power [dBm]</param>
        /// <param name="spreadingFactor">Spreading Factor</param>
        /// <param name="stepDuration">Duration for which measurement is to be made</param>
        public WcdmaTXDbmRequest(WcdmaBand rfBand, string channel, short[] power, ushort spreadingFactor, ushort stepDuration ) : base(rfBand, channel)
        {
            // These go through the setters, so an out-of-range spreading factor makes the
            // constructor throw ArgumentOutOfRangeException.
            this.Power = power;
            this.SpreadingFactor = spreadingFactor;
            this.StepDuration = stepDuration;
        }

        #region Properties

        /// <summary>
        /// The subblock type
        /// </summary>
        [UISupport.PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.WcdmaTXDbmRequest; }
        }

        /// <summary>
        /// Spreading Factor
        /// </summary>
        /// <remarks>
        /// Valid range: [4; 512]
        /// </remarks>
        [Description("Spreading Factor\r\n\nValid range: [4; 512]")]
        [UISupport.PropertyOrder(3)]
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
        [Description("Duration for which measurement is to be made\r\n\nUnit of measure: W-CDMA chip time (i.e. 1 / (3.84*10^6) s)\r\nAvailable range: [0, 17.0667] ms\r\nResolution: 1 / (3.84*10^6) s/bit")]
        [UISupport.PropertyOrder(4)]
        public ushort StepDuration
        {
            // The unit is one chip at 3.84 Mcps, so 3840 means 1 ms. The ushort maximum 65535 is
            // about 17.07 ms.
            set { stepDuration = value; }
            get { return stepDuration; }
        }

        /// <summary>
        /// Number of steps to transmit
        /// </summary>
        [UISupport.PropertyOrder(5)]
        [Description("Number of steps to transmit")]
        public ushort NumberOfSteps
        {
            get { 
                // Follows power's length. A null array throws, and 65,536 entries would read as 0
                // after the cast.
                return (ushort)power.Length; 
            }        
        }

        /// <summary>
        /// Step Power [dBm]
        /// </summary>
        /// <remarks>
        /// Interpreted value = Value (Q8)
        /// Available Range: [-128.996 ,127.996] dBm
        /// Resolution:  1/256 dBm/bit
        /// Array Size: [number of steps]
        /// </remarks>
        [TypeConverter(typeof(UISupport.Q8dBmTypeConverter))]
        [UISupport.PropertyOrder(6)]
        [Description("Step Power [dBm]\r\n\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128.996 ,127.996] dBm\r\nResolution:  1/256 dBm/bit\r\nArray Size: [number of steps]")]
        public short[] Power
        {
            // Q8 fixed point, where raw / 256 gives dBm. For example 2560 is 10 dBm and -5120 is
            // -20 dBm.
            set { power = value; }
            get { return power; }
        }
        #endregion
    }
}
