/*
 * Describes a WCDMA RX bit error rate request, adding signal path, expected level, number of bits,
 * PRBS sequence, duration and calibration pattern to the band and channel kept by WcdmaSubBlock.
 * The AmountOfBits and Sequence setters validate their values and throw NotSupportedException on
 * bad ones. Their defaults, 10000 and 9, already pass those checks.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Measure WCDMA BER in production line.
    /// </summary>
    [System.SerializableAttribute()]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class WcdmaRXBerRequest : WcdmaSubBlock, ISerializable
    {
        ushort duration;
        ushort configPattern;
        RFSignalPath rfSignalPath;
        short expectedLevel;
        /// <summary>
        /// 10000 is the lowest value the AmountOfBits setter accepts; 9 is one of the four accepted
        /// sequences.
        /// </summary>
        ushort amountOfBits = 10000;
        ushort sequence = 9;

        public WcdmaRXBerRequest()
        {
        }

        private WcdmaRXBerRequest(WcdmaBand rfBand, string channel)
            : base(rfBand, channel)
        {
        }

        /// <summary>
        /// Assigns through the properties in the order written, so an out-of-range bit count or an
        /// unsupported sequence throws after duration, pattern, path and level are already set, and
        /// the object is never returned.
        /// </summary>
        public WcdmaRXBerRequest(WcdmaBand rfBand, string channel, RFSignalPath rfSignalPath, 
                                short expectedLevel, ushort amountOfbits, ushort sequence,
                                ushort duration, ushort configPattern)
            : base(rfBand, channel)
        {
            this.Duration = duration;
            this.ConfigPattern = configPattern;
            this.RFSignalPath = rfSignalPath;
            this.ExpectedLevel = expectedLevel;
            this.AmountOfBits = amountOfbits;
            this.Sequence = sequence;
        }
        [PropertyOrderAttribute(0)]
        public override NtaBlockLibrary.SubBlockType SubBlockType
        {
            get
            {
                return NtaBlockLibrary.SubBlockType.WcdmaRXBerRequest;
            }
        }

        [PropertyOrderAttribute(3)]
        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        public RFSignalPath RFSignalPath
        {
            get
            {
                return rfSignalPath;
            }
            set
            {
                rfSignalPath = value;
            }
        }

        /// <summary>
        /// Raw Q8 value at 1/256 dBm per bit, so raw -15360 stands for -60 dBm.
        /// </summary>
        [Description("Expected level at the device antenna [dBm]\r\n\n(modem will find AGC setting for expected input level)\r\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128.996 ,127.996] dBm\r\nResolution:  1/256 dBm/bit")]
        [TypeConverter(typeof(Nokia.NtaBlockLibrary.UISupport.Q8dBmTypeConverter))]
        [PropertyOrderAttribute(4)]
        public System.Int16 ExpectedLevel
        {
            get
            {
                return expectedLevel;
            }
            set
            {
                expectedLevel = value;
            }
        }

        [PropertyOrderAttribute(5)]
        [Description(@"Available Range: [10000 – 30000] bits")]
        public UInt16 AmountOfBits
        {
            get
            {
                return amountOfBits;
            }
            set
            {
                // Both bounds are inclusive: 10000 and 30000 pass, while 9999 or 30001 throw and
                // leave the stored count unchanged.
                if ((value < 10000) || value > 30000)
                {
                    throw new NotSupportedException("Please define the Amounts of Bits between 10000 to 30000.");
                }
                amountOfBits = value;
            }
        }

        [Description("Pseudorandom binary sequence {9, 11, 15, 16}")]
        [PropertyOrderAttribute(6)]
        public UInt16 Sequence
        {
            get
            {
                return sequence;
            }
            set
            {
                // Only the four listed values are stored; any other, such as 10, throws and keeps
                // the previous sequence.
                if (value == 9 || value == 11 || value == 15 || value == 16)
                {
                    sequence = value;
                    return;
                }
                throw new NotSupportedException("Possible values of Sequence is 9, 11, 15 or 16.");
            }
        }

        /// <summary>
        /// Counted in microseconds, so 25000 is 25 ms.
        /// </summary>
        [PropertyOrderAttribute(7)]
        [Description("Duration in multiple of N * 1 us \r\n\nValid Range: [1;25000]us \r\n\nResolution: 1 us/bit")]
        public UInt16 Duration
        {
            get
            {
                return duration;
            }
            set
            {
                duration = value;
            }
        }

        [Description("Calibration bit pattern ,vendor specified calibrations, can include self calibrations")]
       [PropertyOrderAttribute(8)]
        public UInt16 ConfigPattern
        {
            get
            {
                return configPattern;
            }
            set
            {
                configPattern = value;
            }
        }
    }
}
