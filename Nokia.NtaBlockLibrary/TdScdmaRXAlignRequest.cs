/*
 * Describes a TD-SCDMA receive alignment request. Band and channel come from the base class, and
 * this class adds signal path, expected input level, duration and calibration pattern. The public
 * four-argument constructor sets only duration and pattern, so signal path and level keep their
 * defaults until assigned. Two helpers convert the stored level and duration into dBm and
 * milliseconds.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;
using Nokia.NtaBlockLibrary.Utility;

namespace Nokia.NtaBlockLibrary
{
    // TD-SCDMA RX Alignment request block
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class TdScdmaRXAlignRequest : TdScdmaSubBlock, ISerializable
    {
        private ushort duration;
        private ushort configPattern;
        private RFSignalPath rfSignalPath;
        private short expectedLevel;

        public TdScdmaRXAlignRequest() { }

        private TdScdmaRXAlignRequest(TdScdmaBand rfBand, string channel) : base(rfBand, channel) { }

        public TdScdmaRXAlignRequest(TdScdmaBand rfBand, string channel, ushort duration, ushort configPattern)
            : base(rfBand, channel)
        {
            Duration = duration;
            ConfigPattern = configPattern;
        }
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType { get { return SubBlockType.TdScdmaRXAlignRequest; } }

        /// <summary>
        /// This overrides a base property, so code holding the base type reads and writes this
        /// class's field.
        /// </summary>
        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        [PropertyOrder(3)]
        public override RFSignalPath RFSignalPath
        {
            get { return this.rfSignalPath; }
            set { this.rfSignalPath = value; }
        }
        /// <summary>
        /// A Q8 short spans -32768 to 32767, which is -128 to about 127.996 dBm at 1/256 dBm per
        /// step.
        /// </summary>
        [PropertyOrder(4)]
        [Description("Expected level at the device antenna [dBm]\r\n\n(modem will find AGC setting for expected input level)\r\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128 ,127.996] dBm\r\nResolution:  1/256 dBm/bit")]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        public short ExpectedLevel { get { return this.expectedLevel; } set { expectedLevel = value; } }

        [PropertyOrder(5)]
        [Description("Duration for which measurement is to be made\r\n\nUnit of measure: Duration in TD-SCDMA Sub frames (5ms)\r\n")]
        public ushort Duration { get { return this.duration; } set { duration = value; } }

        [PropertyOrder(6)]
        [Description("Calibration bit pattern ,vendor specified calibrations, can include self calibrations")]
        public ushort ConfigPattern { get { return this.configPattern; } set { configPattern = value; } }

        public double GetExpectedLevelInDbm()
        {
            double levelInDbm = NumberConversions.ConvertQ8ToDouble(expectedLevel);
            return levelInDbm;
        }

        public double GetTimeInMilliseconds()
        {
            // Duration counts sub frames. If the SignalAdaption constant matches the 5 ms in the
            // description, 4 sub frames give 4 × 0.005 × 1000 = 20 ms.
            double timeInMilliseconds = duration * SignalAdaption.Constant.tdscdmaSubFrameTimeSec * 1000;
            return timeInMilliseconds;
        }

    }
}
