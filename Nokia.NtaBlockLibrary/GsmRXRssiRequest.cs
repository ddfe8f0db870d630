using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Nokia.NtaBlockLibrary.UISupport;
using Nokia.NtaBlockLibrary.Utility;

namespace Nokia.NtaBlockLibrary
{

    /// <summary>
    /// This class can be used to specify the configuration of a GSM level measurement
    /// initiated via the RX wait.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(IQSelect))]
    [XmlInclude(typeof(GsmBand))]
    [TypeConverter(typeof(PropertySorter))]
    [XmlInclude(typeof(GsmTimeSlots))]
    public sealed class GsmRXRssiRequest : GsmSubBlock, ISerializable
    {
        #region Public Properties

        /// <summary>
        /// Defines RFSub Block type for GsmRXRssi.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            // Fixed type tag; every instance reports GsmRXRssiRequest.
            get { return SubBlockType.GsmRXRssiRequest; }
        }

        /// <summary>
        /// Defines Time Slots for Gsm RXRssi.
        /// </summary>
        [XmlIgnore]
        [PropertyOrder(3)]
        [Editor(typeof(FlagEnumUIEditor), typeof(UITypeEditor))]
        [Description("Activity in each time-slot as a mask representing all time-slots\r\n\n" +
                     "If activity = 0 then no activity should be made for this frame but response will still be received")]
        public GsmTimeSlots TSActivity
        {
            // Left out of XML by XmlIgnore. The mask is written through TSActivityAsInt16 under
            // the element name "TSActivity" instead. A value of 0 still yields a response.
            get { return this.tSActivity; }
            set { this.tSActivity = value; }
        }

        /// <summary>
        /// Defines Time Slots for Gsm RXRssi.
        /// </summary>
        [XmlElement("TSActivity")]
        [Browsable(false)]
        public short TSActivityAsInt16
        {
            // The double cast keeps the raw 16-bit mask when the element is written and read. A
            // mask with bit 15 set (0x8000) is written as -32768, and the setter turns -32768 back
            // into 0x8000.
            get { return (short)(ushort)this.tSActivity; }
            set { this.tSActivity = (GsmTimeSlots)(ushort)value; }
        }

        /// <summary>
        /// Defines RF Signal Path(Main or diversity).
        /// </summary>
        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        [PropertyOrder(4)]
        public RFSignalPath RFSignalPath
        {
            get { return this.rfSignalPath; }
            set { this.rfSignalPath = value; }
        }

        /// <summary>
        /// Defines IQ mode (I, Q, IQ) for Gsm RXRssi.
        /// </summary>
        [PropertyOrder(5)]
        [Description("IQ type\r\n\n0: IQ\r\n1: I\r\n2: Q")]
        public IQSelect IQSelect
        {
            get { return this.iqSelect; }
            set { this.iqSelect = value; }
        }

        /// <summary>
        /// Defines Expected signal level at antenna (=attenuated signal level) for Gsm RXRssi.
        /// </summary>
        [PropertyOrder(6)]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [Description("Expected level at the device antenna [dBm]\r\n\n" +
                     "(modem will find AGC setting for expected input level)\r\n" +
                     "Interpreted value = Value (Q8)\r\n" +
                     "Available Range: [-128.996 ,127.996] dBm\r\n" +
                     "Resolution:  1/256 dBm/bit")]
        public short ExpectedLevel
        {
            // Q8 fixed point, raw value = dBm × 256. The modem picks its AGC setting for this
            // level; for example, -50 dBm is -12800.
            get { return this.expectedLevel; }
            set { this.expectedLevel = value; }
        }

        #endregion
        

        #region Private constructors

        /// <summary>
        /// Creates an instance of <see cref="GsmRXRssiRequest"/>.
        /// </summary>
        public GsmRXRssiRequest() : base () {
        }


        /// <summary>
        /// Creates an instance of <see cref="GsmRXRssiRequest"/> using given values.
        /// </summary>
        private GsmRXRssiRequest(GsmBand rfBand, string channel) : base(rfBand, channel)
        {
        } 
        #endregion

        #region Public constructors

        /// <summary>
        /// Creates an instance of <see cref="GsmRXRssiRequest"/> using given values.
        /// </summary>
        public GsmRXRssiRequest(GsmBand rfBand, string channel, IQSelect iqSelect, short expectedLevel, 
                             GsmTimeSlots tSActivity, RFSignalPath rfSignalPath)
		    : this(rfBand, channel)
        {
            // Band and channel reach the base through the private two-argument constructor. The
            // remaining properties are set afterwards.
            this.IQSelect = iqSelect;
            this.ExpectedLevel = expectedLevel;
            this.TSActivity = tSActivity;
            this.RFSignalPath = rfSignalPath;
        }

        /// <summary>
        /// Creates an instance of <see cref="GsmRXRssiRequest"/> using given values.
        /// </summary>
        public GsmRXRssiRequest(string rfBand, string channel, IQSelect iqSelect, short expectedLevel,
                             GsmTimeSlots tSActivity, RFSignalPath rfSignalPath)
            : base(rfBand, channel)
        {
            // The band arrives as a string and goes straight to the string overload of the base
            // constructor.
            this.IQSelect = iqSelect;
            this.ExpectedLevel = expectedLevel;
            this.TSActivity = tSActivity;
            this.RFSignalPath = rfSignalPath;
        }

        /// <summary>
        /// Creates an instance of <see cref="GsmRXRssiRequest"/> using given values.
        /// </summary>
        public GsmRXRssiRequest(string rfBand, string channel, IQSelect iqSelect, short expectedLevel,
                             string strTSActivity, RFSignalPath rfSignalPath)
		    : base(rfBand, channel)
        {
            // The base constructor has already run with rfBand and channel before the time-slot
            // string is converted.
            GsmTimeSlots slt;
            try
            {
                // Only ArgumentException is translated into NtaBlockException, with the original
                // kept as the inner exception. Other exception types from the conversion propagate
                // unchanged.
                slt = StringConversions.ConvertToGsmTimeSlots(strTSActivity);
            }
            catch (ArgumentException ex)
            {
                throw new NtaBlockException("String conversion failure", ex);
            }
            this.IQSelect = iqSelect;
            this.ExpectedLevel = expectedLevel;
            // Reached only when the conversion succeeded, so TSActivity always holds a converted
            // mask.
            this.TSActivity = slt;
            this.RFSignalPath = rfSignalPath;
        }

        #endregion


        #region Private members

        /// <remarks>NonSerialized attribute should be added to all fields in 'serializable' classes
        /// that does not implement parameterless constructor or don't need to be serialized
        /// (e.g. calculated fields).</remarks>
       
        [NonSerialized()]
        private IQSelect iqSelect;

        short expectedLevel;
        
        private GsmTimeSlots tSActivity;
        RFSignalPath rfSignalPath;
        #endregion
    }
}
