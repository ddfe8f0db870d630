/*
 * Describes one W-CDMA receive point: band, channel, signal path, expected level in Q8 dBm, and a
 * sync time in chips. It does its own serialization. Each field is written under a fixed key and
 * read back in the private constructor, so the two methods must keep the same keys and types.
 * Helpers turn the level and time into dBm and milliseconds, and ToString gives a short label.
 */
namespace Nokia.NtaBlockLibrary
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using Nokia.NtaBlockLibrary.UISupport;
    using Nokia.NtaBlockLibrary.Utility;
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public class WcdmaRXPoint : ISerializable
    {
        [NonSerialized]
        private WcdmaBand rfBand;
        private string channel;
        private short level;
        /// <summary>
        /// Chip count at 3.84 MHz according to the description. The uint maximum of 4294967295
        /// divided by 3840000 is about 1118.48 s, which matches the range given there.
        /// </summary>
        private uint time;
        private RFSignalPath rfSignalPath;
        [PropertyOrder(1)]
        public WcdmaBand RFBand
        {
            get { return this.rfBand; }
            set { this.rfBand = value; }
        }
        [PropertyOrder(2)]
        public string Channel
        {
            get { return this.channel; }
            set { this.channel = value; }
        }
        [PropertyOrder(3)]
        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        public RFSignalPath RFSignalPath
        {
            get { return this.rfSignalPath; }
            set { this.rfSignalPath = value; }
        }

        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [PropertyOrder(4)]
        [Description("Expected level at the device antenna [dBm]\r\n\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128.996 ,127.996] dBm\r\nResolution:  1/256 dBm/bit")]
        public short Level
        {
            get { return level; }
            set { level = value; }
        }

        [PropertyOrder(5)]
        [Description("Sync on time\r\n\nW-CDMA chip time 1/3.84MHz\r\nAvailable Range: [0, 1118] s\r\nResolution: 1/3.84*10^6 s/bit")]
        public uint Time
        {
            get { return time; }
            set { time = value; }
        }

        public WcdmaRXPoint() { }

        public WcdmaRXPoint(WcdmaBand rfBand, string channel, short level, uint time, RFSignalPath rfSignalPath)
        {
            this.RFBand = rfBand;
            this.Channel = channel;
            this.Level = level;
            this.Time = time;
            this.RFSignalPath = rfSignalPath;
        }

        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Every field, rfBand included, is written by hand here. With ISerializable, the field
            // attributes do not decide what is stored.
            info.AddValue("rfBand", this.rfBand);
            info.AddValue("channel", this.channel);
            // The level is stored under the key expectedLevel, which the constructor below reads
            // back with GetInt16.
            info.AddValue("expectedLevel", this.level);
            info.AddValue("time", this.time);
            info.AddValue("rfSignalPath", this.rfSignalPath);
        }

        /// <summary>
        /// The formatter calls this during deserialization. A missing key makes GetValue or
        /// GetString throw SerializationException.
        /// </summary>
        private WcdmaRXPoint(SerializationInfo info, StreamingContext context)
        {
            this.rfBand = (WcdmaBand)info.GetValue("rfBand", typeof(WcdmaBand));
            this.channel = info.GetString("channel");
            this.level = info.GetInt16("expectedLevel");
            this.time = info.GetUInt32("time");
            this.rfSignalPath = (RFSignalPath)info.GetValue("rfSignalPath", typeof(RFSignalPath));
        }

        #endregion

        public override string ToString()
        {
            if (this == null)
            {
                return base.ToString();
            }
            // level / 256 is integer division, so only whole dBm are shown and the fraction is
            // dropped toward zero. For example, -12800 shows as -50 and -12672 shows as -49.
            return String.Format("Band {0}, channel#{1}, expected level={2}dBm", this.rfBand, this.channel, this.level / 256);
        }
        public double GetLevelInDbm()
        {
            double levelInDbm = NumberConversions.ConvertQ8ToDouble(level);
            return levelInDbm;
        }

        public double GetTimeInMilliseconds()
        {
            // If the chip time constant is 1/3.84 MHz, then 3840000 chips give 1000 ms.
            double timeInMilliseconds = time * SignalAdaption.Constant.wcdmaChipTimeSec * 1000;
            return timeInMilliseconds;
        }


    }
}
