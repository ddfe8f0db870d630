/*
 * Describes a TD-SCDMA transmit power request: a time-slot activity mask, modulation, scramble
 * code, spreading factor, uplink sync ID and a Q8 dBm power for each of the seven slots TS0 to
 * TS6. Band and channel go to the TdScdmaSubBlock base. One constructor takes typed values. The
 * other takes band, activity and modulation as strings and converts them, turning an
 * ArgumentException from a conversion into an NtaBlockException. Both assign through the
 * properties, so the ScrambleCode check also runs during construction, and the activity mask is
 * written to XML as a signed 16-bit number instead of the enum.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// TxDbm request to the device
    /// </summary>
    [TypeConverter(typeof(UISupport.PropertySorter))]
    [Serializable]
    public sealed class TdScdmaTXDbmRequest : TdScdmaSubBlock, ISerializable
	{
        /// <summary>
        /// constructor of a new TD-SCDMA Tx Dbm request
        /// </summary>
        public TdScdmaTXDbmRequest()
		{   
		}

        /// <summary>
        /// constructor of a new TD-SCDMA Tx Dbm request
        /// </summary>
        /// <param name="rfBand"></param>
        /// <param name="channel"></param>
        private TdScdmaTXDbmRequest(TdScdmaBand rfBand, string channel)
            : base(rfBand, channel)
        {
        }
      
        /// <summary>
        /// constructor of a new TD-SCDMA Tx Dbm request
        /// </summary>
        /// <param name="rfBand"></param>
        /// <param name="channel"></param>
        /// <param name="tSActivity"></param>
        /// <param name="modulation"></param>
        /// <param name="scrambleCode"></param>
        /// <param name="spreadingFactor"></param>
        /// <param name="syncUlId"></param>
        /// <param name="ts0Power"></param>
        /// <param name="ts1Power"></param>
        /// <param name="ts2Power"></param>
        /// <param name="ts3Power"></param>
        /// <param name="ts4Power"></param>
        /// <param name="ts5Power"></param>
        /// <param name="ts6Power"></param>
        public TdScdmaTXDbmRequest(TdScdmaBand rfBand, string channel, TdScdmaTimeSlots tSActivity, TdScdmaModulation modulation, UInt16 scrambleCode, UInt16 spreadingFactor,
            UInt16 syncUlId, short ts0Power, short ts1Power, short ts2Power, short ts3Power, short ts4Power, short ts5Power, short ts6Power)
            : base(rfBand, channel)
		{
			// The powers passed in are raw Q8 values, not dBm: 2560 for ts0Power means 10 dBm.
			this.TSActivity = tSActivity;
			this.Modulation = modulation;
			this.ScrambleCode = scrambleCode;
			this.SpreadingFactor = spreadingFactor;
			this.SyncUlId = syncUlId;
			this.Ts0Power = ts0Power;
			this.Ts1Power = ts1Power;
			this.Ts2Power = ts2Power;
			this.Ts3Power = ts3Power;
			this.Ts4Power = ts4Power;
			this.Ts5Power = ts5Power;
			this.Ts6Power = ts6Power;            
        }

        /// <summary>
        /// constructor of a new TD-SCDMA Tx Dbm request
        /// </summary>
        /// <param name="band"></param>
        /// <param name="channel"></param>
        /// <param name="strTSActivity"></param>
        /// <param name="strModulation"></param>
        /// <param name="scrambleCode"></param>
        /// <param name="spreadingFactor"></param>
        /// <param name="syncUlId"></param>
        /// <param name="ts0Power"></param>
        /// <param name="ts1Power"></param>
        /// <param name="ts2Power"></param>
        /// <param name="ts3Power"></param>
        /// <param name="ts4Power"></param>
        /// <param name="ts5Power"></param>
        /// <param name="ts6Power"></param>
        public TdScdmaTXDbmRequest(string band, string channel, string strTSActivity, string strModulation, UInt16 scrambleCode, UInt16 spreadingFactor,
            UInt16 syncUlId, short ts0Power, short ts1Power, short ts2Power, short ts3Power, short ts4Power, short ts5Power, short ts6Power)
            : base(band, channel)
        {
            // The base constructor has already handled band and channel at this point. Only
            // ArgumentException is rewrapped; any other exception from the conversion passes
            // through unchanged. A failure here stops construction before Modulation or any later
            // field is set.
            try
            {
                this.TSActivity = Utility.StringConversions.ConvertToTdScdmaTimeSlots(strTSActivity);
            }
            catch (ArgumentException e)
            {
                throw new NtaBlockException("String conversion failure", e);
            }

            // The modulation conversion is wrapped on its own, so each rewrapped exception keeps
            // its original ArgumentException as the inner exception.
            try
            {
                this.Modulation = Utility.StringConversions.ConvertToTdScdmaModulation(strModulation);
            }
            catch (ArgumentException e)
            {
                throw new NtaBlockException("String conversion failure", e);
            }

            this.ScrambleCode = scrambleCode;
            this.SpreadingFactor = spreadingFactor;
            this.SyncUlId = syncUlId;
            this.Ts0Power = ts0Power;
            this.Ts1Power = ts1Power;
            this.Ts2Power = ts2Power;
            this.Ts3Power = ts3Power;
            this.Ts4Power = ts4Power;
            this.Ts5Power = ts5Power;
            this.Ts6Power = ts6Power;
        }

        /// <summary>
        /// value of the subblock type
        /// </summary>
        [UISupport.PropertyOrder(0)]
        public override SubBlockType SubBlockType
		{
			get
			{
                // The value is fixed for this class and does not depend on band, channel or any
                // field.
                return SubBlockType.TdScdmaTXDbmRequest;
			}
		}

        /// <summary>
        /// This is a flag mask over the time slots; per the description, a mask of 0 means no
        /// activity in the frame while a response still comes back. XML skips this view and uses
        /// TSActivityAsInt16 instead.
        /// </summary>
        [Description("Activity in each time-slot as a mask representing all time-slots" +
            "\r\n\n" +
            "If activity = 0 then no activity should be made for this frame but response will still be received.")]
        [XmlIgnore]
        [UISupport.PropertyOrder(3)]
        [Editor(typeof(UISupport.FlagEnumUIEditor), typeof(UITypeEditor))]
        public TdScdmaTimeSlots TSActivity
		{
            get { return this.tSActivity; }
            set { this.tSActivity = value; }
		}

        /// <summary>
        /// The getter casts the enum to UInt16 and then to Int16, and the setter reverses this, so
        /// all 16 mask bits survive a round trip. In the default unchecked context, a mask of
        /// 0xFFFF is written as -1 and reads back as 0xFFFF. The element name TSActivity keeps the
        /// XML name the enum property would have had.
        /// </summary>
        [XmlElement("TSActivity")]
        [Browsable(false)]
        public Int16 TSActivityAsInt16
        {
            get { return (Int16)(UInt16)this.tSActivity; }
            set { this.tSActivity = (TdScdmaTimeSlots)(UInt16)value; }
        }

        [Description("Modulation Type")]
        [UISupport.PropertyOrder(4)]
        public TdScdmaModulation Modulation
		{
            get { return this.modulation; }
            set { this.modulation = value; }
		}

        [Description("TDSCDMA code [0; 127]")]
        [UISupport.PropertyOrder(5)]
        public UInt16 ScrambleCode
		{
            get { return this.scrambleCode; }
            set
            {
                // The value goes to RangeChecker.Check with bounds 0 and 127 before it is stored,
                // so whatever that check does with 128 or more happens before the field changes.
                Nokia.NtaBlockLibrary.Utility.RangeChecker.Check(value, 0, 127);
                this.scrambleCode = value;
            }
		}

        /// <summary>
        /// This holds a code, not the factor itself. Per the description, code n means a factor of
        /// 2 to the n, so 3 means 8 and 4 means 16. Unlike ScrambleCode, nothing limits the value
        /// to 0 to 4.
        /// </summary>
        [Description("Spreading Factor" +
            "\r\n\n" +
            "spreading factor (0=1, 1=2, 2=4, 3=8, 4=16)" +
            "\r")]
        [UISupport.PropertyOrder(6)]
        public UInt16 SpreadingFactor
        {
            get { return this.spreadingFactor; }
            set { this.spreadingFactor = value; }
        }

        /// <summary>
        /// The field is a UInt16, but the description allows only 0 to 255, and nothing here
        /// enforces that.
        /// </summary>
        [UISupport.PropertyOrder(7)]
        [Description("Sync UL ID" +
            "\r\n\n" +
            "ID = {0...255}")]
        public UInt16 SyncUlId
		{
            get { return this.syncUlId; }
            set { this.syncUlId = value; }
		}

        /// <summary>
        /// Q8 fixed point means the dBm value is the raw short divided by 256. So 5120 is 20 dBm
        /// and -384 is -1.5 dBm, while the short limits -32768 and 32767 give -128 and 127.996 dBm.
        /// The same scaling applies to Ts1Power through Ts6Power.
        /// </summary>
        [UISupport.PropertyOrder(8)]
        [Description("Time-slot #0 power dBm" +
            "\r\n\n" +
            "Interpreted value = value (Q8)" +
            "\r\n" + "Available Range: [-128, 127.996] dBm" +
            "\r\n" + "Resolution: 1/256 dBm/bit")]
        [TypeConverter(typeof(UISupport.Q8dBmTypeConverter))]
        public short Ts0Power
		{
            get { return this.ts0Power; }
            set { this.ts0Power = value; }
		}

        [UISupport.PropertyOrder(9)]
        [TypeConverter(typeof(UISupport.Q8dBmTypeConverter))]
        [Description("Time-slot #1 power dBm" +
            "\r\n\n" +
            "Interpreted value = value (Q8)" +
            "\r\n" + "Available Range: [-128, 127.996] dBm" +
            "\r\n" + "Resolution: 1/256 dBm/bit")]
        public short Ts1Power
		{
            get { return this.ts1Power; }
            set { this.ts1Power = value; }
		}

        [Description("Time-slot #2 power dBm" +
            "\r\n\n" +
            "Interpreted value = value (Q8)" +
            "\r\n" + "Available Range: [-128, 127.996] dBm" +
            "\r\n" + "Resolution: 1/256 dBm/bit")]
        [TypeConverter(typeof(UISupport.Q8dBmTypeConverter))]
        [UISupport.PropertyOrder(10)]
        public short Ts2Power
		{
            get { return this.ts2Power; }
            set { this.ts2Power = value; }
		}

        [Description("Time-slot #3 power dBm" +
           "\r\n\n" +
            "Interpreted value = value (Q8)" +
            "\r\n" + "Available Range: [-128, 127.996] dBm" +
            "\r\n" + "Resolution: 1/256 dBm/bit")]
        [TypeConverter(typeof(UISupport.Q8dBmTypeConverter))]
        [UISupport.PropertyOrder(11)]
        public short Ts3Power
		{
            get { return this.ts3Power; }
            set { this.ts3Power = value; }
		}

        [TypeConverter(typeof(UISupport.Q8dBmTypeConverter))]
        [Description("Time-slot #4 power dBm" +
            "\r\n\n" +
            "Interpreted value = value (Q8)" +
            "\r\n" + "Available Range: [-128, 127.996] dBm" +
            "\r\n" + "Resolution: 1/256 dBm/bit")]
        [UISupport.PropertyOrder(12)]
        public short Ts4Power
		{
            get { return this.ts4Power; }
            set { this.ts4Power = value; }
		}

        [Description("Time-slot #5 power dBm" +
            "\r\n\n" +
            "Interpreted value = value (Q8)" +
            "\r\n" + "Available Range: [-128, 127.996] dBm" +
            "\r\n" + "Resolution: 1/256 dBm/bit")]
        [TypeConverter(typeof(UISupport.Q8dBmTypeConverter))]
        [UISupport.PropertyOrder(13)]
        public short Ts5Power
		{
            get { return this.ts5Power; }
            set { this.ts5Power = value; }
		}

        [UISupport.PropertyOrder(14)]
        [TypeConverter(typeof(UISupport.Q8dBmTypeConverter))]
        [Description("Time-slot #6 power dBm" +
            "\r\n\n" +
            "Interpreted value = value (Q8)" +
            "\r\n" + "Available Range: [-128, 127.996] dBm" +
            "\r\n" + "Resolution: 1/256 dBm/bit")]
        public short Ts6Power
		{
            get { return this.ts6Power; }
            set { this.ts6Power = value; }
		}

        /// <summary>
        /// Only the modulation field carries [NonSerialized], which keeps it out of field-based
        /// runtime serialization. XmlSerializer still writes it through the public Modulation
        /// property, since that property has no XmlIgnore.
        /// </summary>
        [NonSerialized]
        private TdScdmaModulation modulation;

        private UInt16 scrambleCode;
        private UInt16 spreadingFactor;
        private UInt16 syncUlId;
        private short ts0Power;
        private short ts1Power;
        private short ts2Power;
        private short ts3Power;
        private short ts4Power;
        private short ts5Power;
        private short ts6Power;
        /// <summary>
        /// This is the backing store for the activity mask; TSActivity and TSActivityAsInt16 both
        /// read and write this one field.
        /// </summary>
        private TdScdmaTimeSlots tSActivity;
	}
}
