/*
 * Holds one GSM receive measurement point (band, channel, signal path, expected level and time),
 * shown in a property grid ordered by PropertyOrder and serialized through ISerializable. Values
 * come in through the typed constructor, the string-band constructor or the setters. None of these
 * check ranges, so any raw value is kept as given. GetObjectData and the protected constructor
 * must use the same key names for a stored point to read back. GetLevelInDbm and
 * GetTimeInMilliseconds turn the stored raw integers into physical units only when called.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;
using Nokia.NtaBlockLibrary.Utility;

namespace Nokia.NtaBlockLibrary
{
    [Serializable()]
    [TypeConverter(typeof(PropertySorter))]
    public class GsmRXPoint:ISerializable
    {
        [NonSerialized()]
        private GsmBand rfBand;
        /// <summary>
        /// Kept as text. Nothing here parses it or checks it against the ETSI ranges listed in the
        /// description.
        /// </summary>
        private string channel;
        /// <summary>
        /// Raw Q8 fixed-point value. Only GetLevelInDbm turns it into dBm.
        /// </summary>
        private Int16 level;
        /// <summary>
        /// Raw count in GSM symbol periods. Only GetTimeInMilliseconds turns it into a duration.
        /// </summary>
        private UInt32 time;
        private RFSignalPath rfSignalPath;
        [PropertyOrder(10)]
        [Description("Band\r\n\n" +
                    "0=GSM850, 1=GSM900, 2=GSM1800, 3=GSM1900")]
        public GsmBand RFBand
        {
            get { return rfBand; }
            set { rfBand = value; }
        }

        [Description("ETSI channel\r\n\n" +
                    "(975-1023, 0-124, 128-251, 512-885)\r\n")]
        [PropertyOrder(20)]
        public string Channel
        {
            get { return channel; }
            set { channel = value; }
        }

        [PropertyOrder(30)]
        [Description("RF Signal Path\r\n\n" +
                     "0: MainPath\r\n"+
                     "1: DiversityPath")]
        public RFSignalPath RFSignalPath
        {
            get { return rfSignalPath; }
            set { rfSignalPath = value; }
        }

        [PropertyOrder(40)]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [Description("Expected level [dBm]\r\n\n" +
                    "Interpreted value = Value (Q8)\r\n"+
                    "Available Range: [-128.996 ,127.996] dBm\r\n" +
                    "Resolution:  1/256 dBm/bit")]
        public Int16 Level
        {
            get { return level; }
            set { level = value; }
        }

        [Description("Unit of measure: GSM Symbol time \r\n" +
                    "Available Range: [0, 15858.4] s \r\n" + 
                    "Resolution: 48/13.10^6 s/bit")]
        [PropertyOrder(50)]
        public UInt32 Time
        {
            get { return time; }
            set { time = value;}
        }

        public GsmRXPoint()
        { }

        public GsmRXPoint(GsmBand rfBand, string channel, Int16 level, UInt32 time, RFSignalPath rfSignalPath)
        {
            // Any exception raised while assigning is rethrown as a general Exception carrying the
            // original as its inner exception.
            try
            {
                RFBand = rfBand;
                Channel = channel;
                Level = level;
                Time = time;
                RFSignalPath = rfSignalPath;
            }
            catch (Exception ex)
                {
                   throw new Exception("creating GsmRXPoint object", ex);
                }

        }

        // Overloaded method in order to handle constructing with the rfBand as a string type.
        public GsmRXPoint(string strRFBand, string channel, Int16 level, UInt32 time, RFSignalPath rfSignalPath)
        {
            // Accepts GSM or EDGE band names in any letter case. An unknown name throws
            // NtaBlockException before any field is set, and a null name throws
            // NullReferenceException inside Convert.
            var RFBand = StringConversions.Convert(strRFBand);
            this.RFBand = RFBand;
            this.Channel = channel;
            this.Level = level;
            this.Time = time;
            this.RFSignalPath = rfSignalPath;
        }
        
        /// <summary>
        /// Writes the five fields under fixed keys, with the channel under "etsiChannel". These
        /// keys must stay identical to the ones the protected constructor reads, or stored data can
        /// no longer be read back.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("rfBand", rfBand);
            info.AddValue("etsiChannel", channel);
            info.AddValue("level", level);
            info.AddValue("time", time);
            info.AddValue("rfSignalPath", rfSignalPath);
 
        }

        /// <summary>
        /// Deserialization constructor that rebuilds the point from the keys written by
        /// GetObjectData. A missing key makes SerializationInfo throw.
        /// </summary>
        protected GsmRXPoint(SerializationInfo info, StreamingContext context)
        {
            rfBand = (GsmBand)info.GetValue("rfBand", typeof(GsmBand));
            channel = info.GetString("etsiChannel");
            level = info.GetInt16("level");
            time = info.GetUInt32("time");
            rfSignalPath = (RFSignalPath)info.GetValue("rfSignalPath", typeof(RFSignalPath));
        }

        public override string ToString()
        {
            if (this != null)
            {
                // Shows the raw Q8 level rather than dBm, and leaves out time and signal path.
                return (String.Format("Band {0}, channel#{1}, expected level={2}", rfBand, channel, level));
            }
            else
            {
                return base.ToString();
            }
        }
        
        public double GetLevelInDbm()
        {
            // Delegates the Q8 conversion. Per the Level description each unit is 1/256 dBm, so a
            // raw -2560 reads as -10 dBm.
            double dValue = NumberConversions.ConvertQ8ToDouble(level);
            return dValue; // This is the value requested        
        }

        /// <summary>
        /// Normert för GSM 13m, skall delas med en symboltid (=3,6923us)
        /// </summary>
        /// <returns>Time in milliseconds (not symbols)</returns>
        public double GetTimeInMilliseconds()
        {
            // Each unit is 48/13 µs, so time=1000 gives 1000 × 3.6923e-6 s, which times 1000 is
            // 3.6923 ms.
            double dValue = (time * (48.0 / 13.0 / 1000.0 / 1000.0)) * 1000.0;
            return dValue;          //This is the value requested
        }

    }
}
