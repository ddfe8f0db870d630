using System;
using Nokia.NtaBlockLibrary.UISupport;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.TranslationSupport;
using Nokia.NtaBlockLibrary.Utility;



namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Representation of LtetddRXRssiRequest subblock (inherited from LtetddSubBlock)
    /// </summary>
    /// <remarks>Summary>Representation of LtetddRXRssiRequest subblock (inherited from LtetddSubBlock)<Summary>
    /// <remarks>Summary>Representation of LtetddRXRssiRequest subblock (inherited from LtetddSubBlock)<Summary>
    /// </remarks>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class LtetddRXRssiRequest : LtetddSubBlock, ISerializable
    {
        [NonSerialized]
        private IQSelect iqSelect;
        /// <summary>
        /// Raw Q8 expected level at 1/256 dBm per step; -7680 means -30.0 dBm. Per the description,
        /// the modem uses it to pick an AGC setting before measuring.
        /// </summary>
        private short expectedLevel;
        private LteSubFrames radioFrameActivity;
        private RFSignalPath rfSignalPath;
        /// <summary>
        /// This is a code from 0 to 5, not a value in MHz; 3 selects 10 MHz per the property
        /// description. No constructor sets it and no setter limits it, so it stays 0 unless
        /// assigned.
        /// </summary>
        private short bandwidth;

        public LtetddRXRssiRequest() { }

        private LtetddRXRssiRequest(LteBand rfBand, String channel)
            : base(rfBand, channel)
        {
        }

        /// <summary>
        /// Chains through the private constructor, which hands band and channel to the base. The
        /// setters below store their values unchanged.
        /// </summary>
        public LtetddRXRssiRequest(LteBand rfBand, string channel, IQSelect iqSelect, short expectedLevel, LteSubFrames sFActivity, RFSignalPath rfSignalPath)
            : this(rfBand, channel)
        {
            this.IQSelect = iqSelect;
            this.ExpectedLevel = expectedLevel;
            this.RadioFrameActivity = sFActivity;
            this.RFSignalPath = rfSignalPath;
        }

        /// <summary>
        /// Initializes an instance of LtetddRXRssiRequest 
        /// </summary>
        /// <remarks>Summary>Initializes an instance of LtetddRXRssiRequest <Summary>
        /// <remarks>Summary>Initializes an instance of LtetddRXRssiRequest <Summary>
        /// <remarks/>
        public LtetddRXRssiRequest(string rfBand, string channel, IQSelect iqSelect, short expectedLevel, LteSubFrames sFActivity, RFSignalPath rfSignalPath)
            : this((LteBand)Enum.Parse(typeof(LteBand), rfBand), channel)
        {
            // The band name is parsed by Enum.Parse before this body runs. The parse is
            // case-sensitive and also accepts numeric strings. An unknown name throws
            // ArgumentException and null throws ArgumentNullException, and neither is wrapped in
            // NtaBlockException.
            this.IQSelect = iqSelect;
            this.ExpectedLevel = expectedLevel;
            this.RadioFrameActivity = sFActivity;
            this.RFSignalPath = rfSignalPath;
        }

        /// <summary>
        /// Initializes an instance of LtetddRXRssiRequest 
        /// </summary>
        /// <remarks>Summary>Initializes an instance of LtetddRXRssiRequest <Summary>
        /// <remarks>Summary>Initializes an instance of LtetddRXRssiRequest <Summary>
        /// <remarks/>
        public LtetddRXRssiRequest(string rfBand, string channel, IQSelect iqSelect, short expectedLevel, string strSFActivity, RFSignalPath rfSignalPath)
            : this((LteBand)Enum.Parse(typeof(LteBand), rfBand), channel)
        {
            LteSubFrames sFActivity;

            // Only the activity string conversion is wrapped. Its ArgumentException, including
            // ArgumentNullException, becomes NtaBlockException with the original kept as the inner
            // exception.
            try
            {
                sFActivity = StringConversions.ConvertToLteSubFrames(strSFActivity);
            }
            catch (ArgumentException ex)
            {
                throw new NtaBlockException("String conversion failure", ex);
            }
            // Fields are assigned only after the conversion succeeds, so a bad activity string
            // throws before any measurement setting is stored.
            this.IQSelect = iqSelect;
            this.ExpectedLevel = expectedLevel;
            this.RadioFrameActivity = sFActivity;
            this.RFSignalPath = rfSignalPath;

        }
        #region SubBlock Members

        /// <summary>
        /// Returns the SubBlockType, in this case SubBlockType.LtetddRXRssiRequest.
        /// </summary>
        /// <remarks/>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.LtetddRXRssiRequest; }
        }
        #endregion

        /// <summary>
        /// Type of the RF signal path
        /// </summary>
        /// <remarks>Summary>Type of the RF signal path<Summary>
        /// <remarks>Summary>Type of the RF signal path<Summary>
        /// <remarks/>
        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        [PropertyOrder(3)]
        public RFSignalPath RFSignalPath
        {
            get { return rfSignalPath; }
            set { rfSignalPath = value; }
        }

        /// <summary>
        /// IQ Bandwidth 
        /// </summary>
        /// <remarks>Summary>IQ bandwidth to be measured<Summary>
        /// <remarks>Summary>IQ bandwidth to be measured<Summary>
        /// <remarks/>
        [Description("Bandwidth\r\n\n0 = 1.4 MHz\r\n1 = 3 MHz\r\n2 = 5 MHz\r\n3 = 10 MHz\r\n4 = 15 MHz\r\n5 =  = 20 MHz")]
        [PropertyOrder(4)]
        public short Bandwidth
        {
            get { return bandwidth; }
            set { bandwidth = value; }
        }

        /// <summary>
        /// RadioFrame level activity bitmask. It defines what timeslots are active.
        /// </summary>
        /// <remarks>Summary>Radio frame activity bitmask.<Summary>
        /// <remarks>Summary>Radio frame activity bitmask.<Summary>
        /// <remarks/>
        [Description("Activity bit mask for each sub frame\r\n\nIf Activity = 0 then no activity should be made for this frame but response will still be received")]
        [XmlIgnore]
        [PropertyOrder(5)]
        [Editor(typeof(FlagEnumUIEditor), typeof(UITypeEditor))]
        public LteSubFrames RadioFrameActivity
        {
            get { return radioFrameActivity; }
            set { radioFrameActivity = value; }
        }

        /// <summary>
        /// Radio frame level activity bitmask.
        /// </summary>
        /// <remarks>Summary>Radio frame activity bitmask.<Summary>
        /// <remarks>Summary>Radio frame activity bitmask.<Summary>
        /// <remarks/>
        [XmlElement("RadioFrameActivity")]
        [Browsable(false)]
        public short RadioFrameActivityAsInt16
        {
            // The enum property is XmlIgnore, so XML stores the mask through this Int16 view under
            // the same element name, "RadioFrameActivity". A mask that fits in 16 bits reads back
            // equal to the one written.
            get { return (Int16)radioFrameActivity; }
            set { radioFrameActivity = (LteSubFrames)value; }
        }

        /// <summary>
        /// Data type of IQ samples to be received (I, Q or both)
        /// </summary>
        /// <remarks>Summary>Data type of IQ samples to be received </remarks>
        /// <remarks>Summary>Data type of IQ samples to be received </remarks>
        /// <remarks/>
        [PropertyOrder(6)]
        [Description("IQ type\r\n\n0: IQ\r\n1: I\r\n2: Q")]
        public IQSelect IQSelect
        {
            get { return iqSelect; }
            set { iqSelect = value; }
        }

        /// <summary>
        /// The expected signal level including possible external attenuation.Modem uses this value
        /// for signal conditioning setup before measurement.
        /// </summary>
        /// <remarks>Summary>Expected signal level<Summary>
        /// <remarks>Summary>Expected signal level<Summary>
        /// </remarks>
        [PropertyOrder(7)]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [Description("Expected level at the device antenna [dBm]\r\n\n(modem will find AGC setting for expected input level)\r\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128.996 ,127.996] dBm\r\nResolution:  1/256 dBm/bit")]
        public short ExpectedLevel
        {
            get { return expectedLevel; }
            set { expectedLevel = value; }
        }
    }
}
