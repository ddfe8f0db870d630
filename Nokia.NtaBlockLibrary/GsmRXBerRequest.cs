/*
 * Describes a GSM receive bit error rate measurement. Band and channel come from the base class,
 * and this class adds signal path, expected input level, modulation, coding scheme, bit count,
 * test sequence, duration and calibration pattern. Three setters reject values outside their
 * allowed sets. The public full constructor assigns through the properties, so it throws
 * NotSupportedException on bad input. Two helpers turn the stored level and duration into dBm and
 * milliseconds.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;
using Nokia.NtaBlockLibrary.Utility;

namespace Nokia.NtaBlockLibrary
{
    // GSM RX BER measurement request
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class GsmRXBerRequest : GsmSubBlock, ISerializable
    {
        private ushort duration;
        private ushort configPattern;
        private RFSignalPath rfSignalPath;
        private short expectedLevel;
        private GsmModulation modulation;
        /// <summary>
        /// The defaults 1, 10000 and 9 already pass the MCS, AmountOfBits and Sequence checks, so
        /// an object from the parameterless constructor is valid as built.
        /// </summary>
        private ushort mcs = 1;
        private ushort amountOfBits = 10000;
        private ushort sequence = 9;

        public GsmRXBerRequest() { }

        /// <summary>
        /// Sets only band and channel through the base, keeping every field in this class at its
        /// default.
        /// </summary>
        private GsmRXBerRequest(GsmBand rfBand, string channel) : base(rfBand, channel) { }

        public GsmRXBerRequest(GsmBand rfBand, string channel, RFSignalPath rfSignalPath, short expectedLevel, GsmModulation modulation, ushort mcs, ushort amountOfBits, ushort sequence, ushort duration, ushort configPattern)
            : base(rfBand, channel)
        {
            RFSignalPath = rfSignalPath;
            ExpectedLevel = expectedLevel;
            Modulation = modulation;
            // MCS, AmountOfBits and Sequence are checked in this order. The first bad value throws
            // before Duration and ConfigPattern are assigned.
            MCS = mcs;
            AmountOfBits = amountOfBits;
            Sequence = sequence;
            Duration = duration;
            ConfigPattern = configPattern;
        }
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType { get { return SubBlockType.GsmRXBerRequest; } }

        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        [PropertyOrder(3)]
        public RFSignalPath RFSignalPath
        {
            get { return this.rfSignalPath; }
            set { this.rfSignalPath = value; }
        }

        /// <summary>
        /// A Q8 short spans -32768 to 32767, which at 1/256 dBm per step is -128 to about 127.996
        /// dBm.
        /// </summary>
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [PropertyOrder(4)]
        [Description("Expected level at the device antenna [dBm]\r\n\n(modem will find AGC setting for expected input level)\r\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128.996 ,127.996] dBm\r\nResolution:  1/256 dBm/bit")]
        public short ExpectedLevel { get { return this.expectedLevel; } set { expectedLevel = value; } }

        [PropertyOrder(5)]
        [Description("Modulation type of SE BER (0=GMSK, 1=8PSK)")]
        public GsmModulation Modulation { get { return this.modulation; } set { modulation = value; } }

        [Description("Modulation Coding Scheme, MSC = {1,..,4,5,…,9}")]
        [PropertyOrder(6)]
        public ushort MCS
        {
            get { return this.mcs; }
            set
            {
                // Accepts 1 through 9 inclusive, so both 0 and 10 throw.
                if (value < 1 || value > 9)
                    throw new NotSupportedException("Please define the MCS between 1 to 9.");
                mcs = value;
            }
        }

        [Description("Available Range: [10000 – 30000] bits")]
        [PropertyOrder(7)]
        public ushort AmountOfBits
        {
            get { return this.amountOfBits; }
            set
            {
                // The ushort type alone would allow up to 65535, and this check narrows it to
                // 10000 through 30000 inclusive.
                if (value < 10000 || value > 30000)
                    throw new NotSupportedException("Please define the Amounts of Bits between 10000 to 30000.");
                amountOfBits = value;
            }
        }

        [Description("Pseudorandom binary sequence {9, 11, 15, 16}")]
        [PropertyOrder(8)]
        public ushort Sequence
        {
            get { return this.sequence; }
            set
            {
                // Only the four listed values pass. For example, 10 throws even though it lies
                // between 9 and 11.
                if (value != 9 && value != 11 && value != 15 && value != 16)
                    throw new NotSupportedException("Possible values of Sequence is 9, 11, 15 or 16.");
                sequence = value;
            }
        }

        [PropertyOrder(9)]
        [Description("Duration for which measurement is to be made\r\n\nUnit of measure: Duration in number of GSM frame \r\n")]
        public ushort Duration { get { return this.duration; } set { duration = value; } }

        [PropertyOrder(10)]
        [Description("Calibration bit pattern ,vendor specified calibrations, can include self calibrations")]
        public ushort ConfigPattern { get { return this.configPattern; } set { configPattern = value; } }

        public double GetExpectedLevelInDbm()
        {
            double levelInDbm = NumberConversions.ConvertQ8ToDouble(expectedLevel);
            return levelInDbm;
        }

        public double GetTimeInMilliseconds()
        {
            // Duration counts GSM frames. It is scaled by the frame length in seconds from
            // SignalAdaption.Constant, then by 1000 to give milliseconds.
            double timeInMilliseconds = duration * SignalAdaption.Constant.gsmFrameTimeSec * 1000;
            return timeInMilliseconds;
        }

    }
}
