using System;
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.Properties;


namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This subblock starts IQ sample reading from the TD-SCDMA HW.
    /// </summary>
    [Serializable, TypeConverter(typeof(PropertySorter))]
    public sealed class TdScdmaRXIqRequest : TdScdmaSubBlock, ISerializable
    {
        /// <summary>
        /// A public parameterless constructor is required for XML serialization and for creation
        /// from the property grid.
        /// </summary>
        public TdScdmaRXIqRequest()
            : base()
        { }

        ///This constructor is private because invalid base block should not be created
        private TdScdmaRXIqRequest(TdScdmaBand rfBand, string channel)
            : base(rfBand, channel)
        { }
        /// <summary>
        /// Every field is set from the arguments, so no value is left at its default.
        /// </summary>
        public TdScdmaRXIqRequest(TdScdmaBand rfBand, string channel, IQSelect iqSelect, RFSignalPath rfSignalPath, TdScdmaTimeSlots tSActivity, short expectedLevel)
            :
            base(rfBand, channel)
        {
            this.IQSelect = iqSelect;
            this.RFSignalPath = rfSignalPath;
            this.TSActivity = tSActivity;
            this.ExpectedLevel = expectedLevel;
        }

        /// <summary>
        /// Only an ArgumentException from the time-slot conversion is wrapped, as an
        /// NtaBlockException that keeps the original as its inner exception. Band string errors
        /// come from the base constructor and are not caught here. If the conversion throws, the
        /// object is never returned.
        /// </summary>
        public TdScdmaRXIqRequest(string strRFBand, string channel, IQSelect iqSelect, RFSignalPath rfSignalPath, string strTSActivity, short expectedLevel)
            :
            base(strRFBand, channel)
        {
            this.IQSelect = iqSelect;
            this.RFSignalPath = rfSignalPath;
            try
            {
                TSActivity = Nokia.NtaBlockLibrary.Utility.StringConversions.ConvertToTdScdmaTimeSlots(strTSActivity);
            }
            catch (ArgumentException ex)
            {
                throw new NtaBlockException("String conversion failure", ex);
            }
            this.ExpectedLevel = expectedLevel;
        }
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.TdScdmaRXIqRequest; }
        }
        /// <summary>
        /// RF Signal Path
        /// 
        /// 0: MainPath
        /// 1: DiversityPath
        /// </summary>
        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        [PropertyOrder(3)]
        public override RFSignalPath RFSignalPath
        {
            // Auto-property. Unlike the other properties, it has no named backing field.
            get;set;
        }
        /// <summary>
        /// Activity in each time-slot as a mask representing all time-slots
        /// 
        /// If activity = 0 then no activity should be made for this frame but response will still be received.
        /// </summary>
        [Description("Activity in each time-slot as a mask representing all time-slots\r\n\nIf activity = 0 then no activity should be made for this frame but response will still be received")]
        [Editor(typeof(FlagEnumUIEditor), typeof(UITypeEditor))]
        [System.Xml.Serialization.XmlIgnore]
        [PropertyOrder(4)]
        public TdScdmaTimeSlots TSActivity
        {
            get
            {
                return this.tSActivity;
            }
            set
            {
                this.tSActivity = value;
            }
        }

        /// <summary>
        /// Cloning only XML serializing
        /// </summary>
        [System.Xml.Serialization.XmlElement("TSActivity"), Browsable(false)]
        public short TSActivityAsInt16
        {
            get
            {
                return (short)(ushort)this.tSActivity;
            }
            set
            {
                this.tSActivity = (TdScdmaTimeSlots)(ushort)value;
            }
        }
        /// <summary>
        /// NonSerialized means field-based serialization leaves this out, unlike expectedLevel and
        /// tSActivity.
        /// </summary>
        [NonSerialized]
        private IQSelect iqSelect;
        /// <summary>
        /// IQ type
        /// 
        /// 0: IQ
        /// 1: I
        /// 2: Q
        /// </summary>
        [Description("IQ type\r\n\n0: IQ\r\n1: I\r\n2: Q")]
        [PropertyOrder(5)]
        public IQSelect IQSelect
        {
            get
            {
                return iqSelect;
            }
            set
            {
                iqSelect = value;
            }
        }
        private short expectedLevel;
        /// <summary>
        /// Expected level at the device antenna [dBm]
        /// 
        /// (modem will find AGC setting for expected input level)
        /// Interpreted value = Value (Q8)
        /// Available Range: [-128.996 ,127.996] dBm
        /// Resolution:  1/256 dBm/bit
        /// </summary>
        [Description("Expected level at the device antenna [dBm]\r\n\n(modem will find AGC setting for expected input level)\r\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128.996 ,127.996] dBm\r\nResolution:  1/256 dBm/bit")]
        [PropertyOrder(6)]
        [TypeConverter(typeof(Nokia.NtaBlockLibrary.UISupport.Q8dBmTypeConverter))]
        public short ExpectedLevel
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

        /// <summary>
        /// Backs both TSActivity and TSActivityAsInt16, so the two views always agree.
        /// </summary>
        private TdScdmaTimeSlots tSActivity;

    }
}
