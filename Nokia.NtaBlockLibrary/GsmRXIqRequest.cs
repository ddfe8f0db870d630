/*
 * GSM RX IQ request sub-block. It adds an expected input level, a time-slot activity mask, a
 * signal path and an IQ selection to the band and channel kept by GsmSubBlock. For XML the mask is
 * hidden from the serializer and written as a 16-bit "TSActivity" element through
 * TSActivityAsInt16. All constructors chain to GsmSubBlock for band and channel and then assign
 * the rest through the public properties.
 */
using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;
using System.Drawing.Design;

namespace Nokia.NtaBlockLibrary
{
    [Serializable()]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class GsmRXIqRequest : GsmSubBlock
                                    , System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// NonSerialized affects only runtime formatter serialization. XmlSerializer, used by
        /// BlockSequence, reads the public properties and ignores this attribute.
        /// </summary>
        [NonSerialized()]
        GsmTimeSlots tSActivity;
        [NonSerialized()]
        IQSelect iqSelect;
        
        short expectedLevel;
        RFSignalPath rfSignalPath;

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.GsmRXIqRequest;
            }
        }

        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        [PropertyOrder(3)]
        public RFSignalPath RFSignalPath
        {
            get
            {
                return rfSignalPath;
            }
            set
            {
                this.rfSignalPath = value;
            }
        }


        /// <summary>
        /// XmlIgnore keeps the enum itself out of XML; its value is written and read only through
        /// TSActivityAsInt16.
        /// </summary>
        [PropertyOrder(4)]
        [Editor(typeof(FlagEnumUIEditor), typeof(UITypeEditor))]
        [System.Xml.Serialization.XmlIgnore()]
        [Description("Activity in each time-slot as a mask representing all time-slots\r\n\nIf activity = 0 then no activity should be made for this frame but response will still be received")]
        public GsmTimeSlots TSActivity
        {
            get
            {
                return tSActivity;
            }
            set
            {
                tSActivity = value;
            }
        }

        /// <summary>
        /// Round trip by bit reinterpretation. A mask whose bits equal 0x8001 becomes ushort 32769
        /// and then short -32767 in the XML, and reading -32767 back gives ushort 32769 and the
        /// same mask. Any mask bits above the low 16 are dropped. Browsable(false) hides this
        /// property from property grids.
        /// </summary>
        [System.Xml.Serialization.XmlElement("TSActivity")]
        [System.ComponentModel.Browsable(false)]
        public short TSActivityAsInt16
        {
            get
            {
                return (Int16)(UInt16)this.tSActivity;
            }
            set
            {
                this.tSActivity = (GsmTimeSlots)(UInt16)value;
            }
        }



        [Description("IQ type\r\n\n0: IQ\r\n1: I\r\n2: Q")]
        [PropertyOrder(5)]
        public IQSelect IQSelect
        {
            get { return iqSelect; }
            set { iqSelect = value; }
        }

        /// <summary>
        /// Stored as raw Q8, so the dBm value is the short divided by 256: -15360 means -60 dBm,
        /// and 64 means 0.25 dBm.
        /// </summary>
        [PropertyOrder(6)]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [Description("Expected level at the device antenna [dBm]\r\n\n(modem will find AGC setting for expected input level)\r\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128.996 ,127.996] dBm\r\nResolution:  1/256 dBm/bit")]
        public short ExpectedLevel
        {
            get { return expectedLevel; }
            set { expectedLevel = value; }
        }

        //
        // Methods
        //

        /// <summary>
        /// Needed for serialization
        /// </summary>
        public GsmRXIqRequest() : base()
        {
        }

        /// <summary>
        /// next for generating block sequence
        /// </summary>
        private GsmRXIqRequest(GsmBand rfBand, string channel):
        base(rfBand, channel)
        { 
        }
        
        /// <summary>
        /// A simple constructor
        /// </summary>
        /// <param name="expectedLevel">
        /// Expected level at the device antenna [dBm]
        /// 
        /// (modem will find AGC setting for expected input level)
        /// Interpreted value = Value (Q8)
        /// Available Range: [-128.996 ,127.996] dBm
        /// Resolution:  1/256 dBm/bit
        /// </param>
        public GsmRXIqRequest(GsmBand rfBand, string channel,
                                 short expectedLevel, GsmTimeSlots tSActivity,
                                 RFSignalPath rfSignalPath, IQSelect iqSelect)
            : base(rfBand, channel)
        {
            this.ExpectedLevel = expectedLevel;
            this.TSActivity = tSActivity;
            this.RFSignalPath = rfSignalPath;
            this.IQSelect = iqSelect;
        }
        /// <summary>
        /// Same as the constructor above except the band is given as a string, which is passed to
        /// the GsmSubBlock string constructor.
        /// </summary>
        public GsmRXIqRequest(string strRFBand, string channel,
                           short expectedLevel, GsmTimeSlots tSActivity,
                           RFSignalPath rfSignalPath, IQSelect iqSelect)
            : base(strRFBand, channel)
        {
            this.ExpectedLevel = expectedLevel;
            this.TSActivity = tSActivity;
            this.RFSignalPath = rfSignalPath;
            this.IQSelect = iqSelect;
        }
    }
}
