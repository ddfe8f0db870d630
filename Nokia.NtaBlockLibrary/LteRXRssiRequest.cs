using System;
using System.ComponentModel;                          // requierd for TypeConverter usage
using System.Runtime.Serialization;
using System.Xml.Serialization;

using Nokia.NtaBlockLibrary.UISupport;
using Nokia.NtaBlockLibrary.Utility;


namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Request params to set up the RX power. 
    /// </summary>
    [Serializable()]
    [XmlInclude(typeof(IQSelect))]
    [TypeConverter(typeof(Nokia.NtaBlockLibrary.UISupport.PropertySorter))]
    [XmlInclude(typeof(LteBand))]
    public sealed class LteRXRssiRequest : LteSubBlock, ISerializable
    {

        /// <summary>
        /// NonSerialized affects only field-based runtime serialization. XmlSerializer still writes
        /// the public IQSelect property.
        /// </summary>
        [NonSerializedAttribute()]
        IQSelect iqSelect;

        short expectedLevel;
        LteSubFrames sFActivity;
        RFSignalPath rfSignalPath;
        /// <summary>
        /// Index into the Bandwidth table (0 = 1.4 MHz up to 5 = 20 MHz). No constructor sets it,
        /// so it starts at 0.
        /// </summary>
        short bandwidth;


        /// <summary>
        /// Empty constructor. Initialize all fields to default.
        /// </summary>
        public LteRXRssiRequest()
        {
        }

        /// <summary>
        /// Base-only constructor shared by the public overloads, which then fill the remaining
        /// fields.
        /// </summary>
        LteRXRssiRequest(LteBand rfBand, string channel)
            : base(rfBand, channel)
        {
        }



        /// <summary>
        /// The constructor
        /// <para> All results are valid once the LTE RX level has been performed.</para>
        /// </summary>
        public LteRXRssiRequest(LteBand rfBand, string channel, IQSelect iqSelect, Int16 expectedLevel, LteSubFrames sFActivity, RFSignalPath rfSignalPath)
            : this(rfBand, channel)
        {
            // Bandwidth is not a constructor argument and stays 0, which the description maps to
            // 1.4 MHz.
            this.iqSelect = iqSelect;
            this.expectedLevel = expectedLevel;
            this.sFActivity = sFActivity;
            this.rfSignalPath = rfSignalPath;
        }


        /// <summary>
        /// The constructor
        /// <para> All results are valid once the LTE RX level has been performed.</para>
        /// </summary>
        public LteRXRssiRequest(string rfBand, string channel, IQSelect iqSelect, Int16 expectedLevel, 
            LteSubFrames sFActivity, RFSignalPath rfSignalPath)
            : this((LteBand)Enum.Parse(typeof(LteBand), rfBand), channel)
        {
            // Enum.Parse runs in the constructor initializer before this body. An unknown or null
            // band name throws ArgumentException or ArgumentNullException unwrapped. Matching is
            // case-sensitive, and numeric text such as "3" is also accepted.
            this.iqSelect = iqSelect;
            this.expectedLevel = expectedLevel;
            this.sFActivity = sFActivity;
            this.rfSignalPath = rfSignalPath;
        }

        /// <summary>
        /// The constructor
        /// <para> All results are valid once the LTE RX level has been performed.</para>
        /// </summary>
        public LteRXRssiRequest(string rfBand, string channel, IQSelect iqSelect, Int16 expectedLevel, String strSFActivity, RFSignalPath rfSignalPath)
            : this((LteBand)Enum.Parse(typeof(LteBand), rfBand), channel)
        {
            // The conversion goes into a local first, and only its ArgumentException is wrapped as
            // NtaBlockException. The band parse in the initializer is outside this try.
            LteSubFrames temporaryValuesFieldSFActivity;
            try
            {
                temporaryValuesFieldSFActivity = StringConversions.ConvertToLteSubFrames(strSFActivity);
            }
            catch (System.ArgumentException e)
            {
                throw new NtaBlockException("String conversion failure", e);
            }
            this.iqSelect = iqSelect;
            this.expectedLevel = expectedLevel;
            this.sFActivity = temporaryValuesFieldSFActivity;
            this.rfSignalPath = rfSignalPath;
        }

        /// <summary>
        /// Overriden <see cref="SubBlockType" /> property containing the subblock type for <see cref="LteRXRssiRequest" />.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.LteRXRssiRequest;
            }
        }


        /// <summary>
        /// The RF signal path can be set to the main antenna (0) or the diversity antenna (1).
        /// </summary>
        [PropertyOrder(3)]
        [Description("RF Signal Path" +
            "\r\n" +
            "\n0: MainPath" +
            "\r\n1: DiversityPath")]
        public RFSignalPath RFSignalPath
        {
            get { return this.rfSignalPath; }
            set { this.rfSignalPath = value; }
        }

        /// <summary>
        /// Bandwidth  used in this RX level measurement. Only applicable for configuration of Norm AB LTE mode.
        /// </summary> 
        [PropertyOrder(4)]
        [Description("Bandwidth" +
           "\r\n" +
            "\n0 = 1.4 MHz" +
            "\r\n1 = 3 MHz" +
            "\r\n2 = 5 MHz" +
            "\r\n3 = 10 MHz" +
            "\r\n4 = 15 MHz" +
            "\r\n5 =  = 20 MHz")]
        public Int16 Bandwidth
        {
            // Any Int16 is stored; values outside 0 to 5 pass through unchecked.
            get { return this.bandwidth; }
            set { this.bandwidth = value; }
        }

        /// <summary>
        /// Activity bit mask for each sub frame (1=on, 0=off)
        /// </summary>
        /// <remarks>
        /// <para>If Activity = 0 then no activity should be made for this frame but response will still be received</para>
        /// </remarks>
        [Editor(typeof(FlagEnumUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Activity bit mask for each sub frame" +
            "\r\n" +
            "\nIf Activity = 0 then no activity should be made for this frame but response will still be received")]
        [XmlIgnore()]
        [PropertyOrder(5)]
		public LteSubFrames SFActivity
        {
            get { return this.sFActivity; }
            set { this.sFActivity = value; }
        }

        // Serialization Helper Property - used internally
        [Browsable(false)]
        [XmlElement("SFActivity", typeof(Int16))]
		public Int16 SFActivityAsInt16
        {
            // XmlSerializer writes SFActivity through this Int16 property under the same element
            // name, since the enum property is XmlIgnore'd. Both properties read and write the one
            // field.
            get { return (Int16)this.sFActivity; }
            // The cast does not validate, so bits without a named flag are kept.
            set { this.sFActivity = (LteSubFrames)value; }
        }


        [PropertyOrder(6)]
        [Description("IQ type" +
            "\r\n" +
            "\n0: IQ" +
            "\r\n1: I" +
            "\r\n2: Q")]
        public IQSelect IQSelect
        {
            get { return this.iqSelect; }
            set { this.iqSelect = value; }
        }

        /// <summary>
        /// Expected level at the device antenna in dBm. The modem will find the correct AGC setting for the expected input level.
        /// <para> Interpreted value = Value (Q8)</para>
        /// <para> Available Range : [-128.996 ,127.996] dBm</para>
        /// <para> Resolution : 1/256 dBm/bit</para>
        /// </summary>
        [Description("Expected level at the device antenna [dBm]" +
          "\r\n" +
            "\n(modem will find AGC setting for expected input level)" +
            "\r\nInterpreted value = Value (Q8)" +
            "\r\nAvailable Range: [-128.996 ,127.996] dBm" +
            "\r\nResolution:  1/256 dBm/bit")]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [PropertyOrder(7)]
        public Int16 ExpectedLevel
        {
            // Q8 fixed point at 1/256 dBm per bit, so -15360 stands for -60 dBm.
            get { return this.expectedLevel; }
            set { this.expectedLevel = value; }
        }
    }
}
