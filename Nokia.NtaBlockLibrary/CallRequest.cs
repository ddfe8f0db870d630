/*
 * Holds the parameters of a call request sub-block: protocol, band, the Bcch and Tch channel
 * strings, power level, modulation, downlink level and call direction. Each is exposed as a plain
 * read/write property, ordered for the property grid by PropertyOrder through the PropertySorter
 * type converter. Two constructors fill the core settings by writing the fields directly. Downlink
 * level and call direction can only be set afterwards through their properties. Beyond storing
 * these values, the object only reports the fixed SubBlockType.CallRequest tag.
 */
using System;
//CallRequest.cs

using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;


namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This class Call Request subblock.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class CallRequest : SubBlock, System.Runtime.Serialization.ISerializable
    {
        #region properties
        
        /// <summary>
        /// NonSerialized keeps protocol out of field-by-field binary serialization; the other
        /// fields, callDirection included, are serialized by default.
        /// </summary>
        [NonSerialized]
        private RFMode protocol;
        private short band;
        /// <summary>
        /// Channels are kept as strings, so ranges such as 975-1023 for GSM 900 in the description
        /// are neither parsed nor checked here.
        /// </summary>
        private string bcch;
        private string tch;
        /// <summary>
        /// The explicit 0 equals the default; the five-argument constructor leaves it there, so
        /// only the six-argument constructor sets modulation.
        /// </summary>
        private short modulation = 0;
        private short powerLevel;
        /// <summary>
        /// downlinkLevel_dBm and callDirection are never set by a constructor, so they stay 0.0 and
        /// null until their properties are assigned.
        /// </summary>
        private double downlinkLevel_dBm;
        string callDirection;

        #region constructors

        /// <summary>
        /// Default Constructor for Call subblock.
        /// </summary>
        public CallRequest()
        {
            
        }

        #endregion constructors

        #region Public properties

        [Description("Protocol")]
        [PropertyOrder(1)]
        public RFMode Protocol
        {
            get { return protocol; }
            set { protocol = value; }
        }

        [Description("Band")]
        [PropertyOrder(2)]
        public short Band
        {
            get { return band; }
            set { band = value; }
        }

        [Description("ETSI Channel\r\n\n" +
                     "GSM 850:  128-251\r\n" +
                     "GSM 900:  975-1023 | 0-124\r\n" +
                     "GSM1800: 512-885\r\n" +
                     "GSM1900: 512-810\r\n")]
        [PropertyOrder(3)]
        public string Bcch
        {
            get { return bcch; }
            set { bcch = value; }
        }

        [PropertyOrder(4)]
        [Description("ETSI Channel\r\n\n" +
                     "GSM 850:  128-251\r\n" +
                     "GSM 900:  975-1023 | 0-124\r\n" +
                     "GSM1800: 512-885\r\n" +
                     "GSM1900: 512-810\r\n")]
        public string Tch
        {
            get { return tch; }
            set { tch = value; }
        }

        [Description("Power level\r\n\n")]
        [PropertyOrder(5)]
        public short PowerLevel
        {
            get { return powerLevel; }
            set { powerLevel = value; }
        }

        [PropertyOrder(6)]
        [Description("Modulation\r\n\n")]
        public short Modulation
        {
            get { return modulation; }
            set { modulation = value; }
        }

        [PropertyOrder(7)]
        [Description("Downlink level\r\n\n")]
        public double DownlinkLevel_dBm
        {
            get { return downlinkLevel_dBm; }
            set { downlinkLevel_dBm = value; }
        }

        [PropertyOrder(8)]
        [Description("Call direction\r\n\n")]
        public string CallDirection
        {
            get { return callDirection; }
            set { callDirection = value; }
        }

        #endregion

        #region Base class overrides

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.CallRequest; }
        }

        #endregion
        #endregion
        #region methods

        /// <summary>
        /// Constructor for CallRequest class.
        /// </summary>
        /// <param name="protocol"></param>
        /// <param name="band">Band</param>
        /// <param name="bcch">BCCH</param>
        /// <param name="tch">TCH</param>
        /// <param name="powerLevel">Power</param>
        public CallRequest(RFMode protocol, short band, string bcch, string tch, short powerLevel)
        {
            // Writes the fields directly instead of through the properties; because those
            // properties only store values, the result is the same.
            this.protocol = protocol;
            this.bcch = bcch;
            this.tch = tch;            
            this.band = band;
            this.powerLevel = powerLevel;
        }   

        /// <summary>
        /// Constructor for CallRequest class.
        /// </summary>
        /// <param name="protocol"></param>
        /// <param name="band">Band</param>
        /// <param name="bcch">BCCH</param>
        /// <param name="tch">TCH</param>
        /// <param name="powerLevel">Power</param>
        /// <param name="modulation">Modulation</param>
        public CallRequest(RFMode protocol, short band, string bcch, string tch, short powerLevel, short modulation)
        {            
            // Same assignments as the five-argument constructor plus modulation, which is the only
            // difference between the two.
            this.protocol = protocol;
            this.bcch = bcch;
            this.tch = tch;
            this.band = band;
            this.powerLevel = powerLevel;
            this.modulation = modulation;
        }
        #endregion
    }
}
