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
    /// Representation of LteRXIqRequest subblock (inherited from LteSubBlock)
    /// </summary>
    /// <remarks>Summary>Representation of LteRXIqRequest subblock (inherited from LteSubBlock)<Summary>
    /// <remarks>Summary>Representation of LteRXIqRequest subblock (inherited from LteSubBlock)<Summary>
    /// </remarks>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class LteRXIqRequest : LteSubBlock, ISerializable
    {
        [NonSerialized]
        private LteSubFrames sFActivity;
        [NonSerialized]
        private IQSelect iqSelect;
        /// <summary>
        /// Raw Q8 dBm like the other level fields: -15360 means -60 dBm.
        /// </summary>
        private short expectedLevel;
        private RFSignalPath rfSignalPath;
        /// <summary>
        /// An index into the list in the Bandwidth description, not a value in MHz: 2 selects 5 MHz
        /// and 5 selects 20 MHz.
        /// </summary>
        private short bandwidth;
        #region SubBlock Members

        /// <summary>
        /// Returns the SubBlockType, in this case SubBlockType.LteRXIqRequest.
        /// </summary>
        /// <remarks/>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.LteRXIqRequest; }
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
        /// Activity bit mask for each time slot
        /// </summary>
        /// <remarks>Summary>Activity bit mask used in RF frame level<Summary>
        /// <remarks>Summary>Activity bit mask used in RF frame level<Summary>
        /// <remarks/>
        [Description("Activity bit mask for each time slot\r\n\nIf activity = 0 then no activity should be made for this frame but response will still be received")]
        [XmlIgnore]
        [PropertyOrder(5)]
        [Editor(typeof(FlagEnumUIEditor), typeof(UITypeEditor))]
        public LteSubFrames SFActivity
        {
            get { return sFActivity; }
            // Stores the flag combination as given, including 0.
            set { sFActivity = value; }
        }

        /// <summary>
        /// Activity bit mask for each time slot
        /// </summary>
        /// <remarks>Summary>Activity bit mask used in RF frame level<Summary>
        /// <remarks>Summary>Activity bit mask used in RF frame level<Summary>
        /// <remarks/>
        [Browsable(false)]
        [XmlElement("SFActivity")]
        public short SFActivityAsInt16
        {
            // XML carries the mask as a plain short under the element name SFActivity, while the
            // enum property itself is XmlIgnore. The setter casts any short back without checking
            // it against the defined flags, so unknown bits survive a round trip.
            get { return (Int16)sFActivity; }
            set { sFActivity = (LteSubFrames)value; }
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
        [Description("Expected level at the device antenna [dBm]\r\n\n(modem will find AGC setting for expected input level)\r\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128 ,127.996] dBm\r\nResolution:  1/256 dBm/bit")]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        public short ExpectedLevel
        {
            get { return expectedLevel; }
            set { expectedLevel = value; }
        }

        public LteRXIqRequest() { }

        private LteRXIqRequest(LteBand rfBand, String channel)
            : base(rfBand, channel)
        {
        }

        /// <summary>
        /// Initializes an instance of LteRXIqRequest 
        /// </summary>
        /// <remarks>Summary>Initializes an instance of LteRXIqRequest <Summary>
        /// <remarks>Summary>Initializes an instance of LteRXIqRequest <Summary>
        /// <remarks/>
        public LteRXIqRequest(LteBand rfBand, string channel, short expectedLevel, LteSubFrames sFActivity, RFSignalPath rfSignalPath, IQSelect iqSelect)
            : base(rfBand, channel)
        {
            // Goes through the property setters rather than the fields, so any logic later added
            // to those setters applies to constructed instances as well.
            this.ExpectedLevel = expectedLevel;
            // A zero mask is allowed: no activity is made in that frame, but a response still
            // comes back.
            this.SFActivity = sFActivity;
            this.RFSignalPath = rfSignalPath;
            this.IQSelect = iqSelect;
        }

    }
}
