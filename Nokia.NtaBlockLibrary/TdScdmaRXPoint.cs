/*
 * One TD-SCDMA RX point, edited in a property grid and serialized through ISerializable.
 * GetObjectData writes each field under a fixed key, and the protected constructor reads the same
 * keys back, so both must keep the keys and types in step. Level is a Q8 short that the grid shows
 * in dBm through Q8dBmTypeConverter.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// One TD-SCDMA RX point: band, channel, signal path, expected level and time.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public class TdScdmaRXPoint : ISerializable
    {
        /// <summary>
        /// GetObjectData adds this field by name, so it is still written along with the other four.
        /// </summary>
        [NonSerialized]
        private TdScdmaBand rfBand;
        private string channel;
        private short level;
        private uint time;
        private RFSignalPath rfSignalPath;

        [PropertyOrder(1)]
        [Description("Band")]
        public TdScdmaBand RFBand
        {
            get { return this.rfBand; }
            set { this.rfBand = value; }
        }

        [PropertyOrder(2)]
        [Description("Channel")]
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
            get { return this.level; }
            set { this.level = value; }
        }

        [PropertyOrder(5)]
        [Description("Sync on time\r\n\nTD-SCDMA chip time 1/1.28MHz")]
        public uint Time
        {
            // Counted in chips of 1/1.28 MHz, so 1280 is 1 ms, and a uint reaches about 3355 s.
            get { return this.time; }
            set { this.time = value; }
        }

        public TdScdmaRXPoint()
        {
        }

        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("rfBand", this.rfBand);
            info.AddValue("channel", this.channel);
            // Stored under "expectedLevel" rather than the field name; the constructor below reads
            // that same key.
            info.AddValue("expectedLevel", this.level);
            info.AddValue("time", this.time);
            info.AddValue("rfSignalPath", this.rfSignalPath);
        }

        /// <summary>
        /// Deserialization constructor; a key that is absent from the stored data makes the
        /// matching Get call throw. It is protected so derived classes can chain to it.
        /// </summary>
        protected TdScdmaRXPoint(SerializationInfo info, StreamingContext context)
        {
            this.rfBand = (TdScdmaBand)info.GetValue("rfBand", typeof(TdScdmaBand));
            this.channel = info.GetString("channel");
            this.level = info.GetInt16("expectedLevel");
            this.time = info.GetUInt32("time");
            this.rfSignalPath = (RFSignalPath)info.GetValue("rfSignalPath", typeof(RFSignalPath));
        }

        #endregion

        public override string ToString()
        {
            // Integer division truncates toward zero, so level 640 (2.5 dBm) prints as 2 and level
            // -300 prints as -1.
            return String.Format("Band {0}, channel#{1}, expected level={2}dBm", this.rfBand, this.channel, this.level / 256);
        }
    }
}
