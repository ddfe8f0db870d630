using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary{
    /// <summary>
    /// This class can be used to specify the configuration of a trigger signal 
    /// detection measurement. 
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class TdScdmaRXWaitV2Request : TdScdmaSubBlock, ISerializable
    {
        #region Public Properties

        /// <summary>
        /// returns Sub block type
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.TdScdmaRXWaitV2Request; }
        }

        /// <summary>
        /// This overrides the base property with its own field. The base GetObjectData and
        /// deserialization constructor go through this property, so they read and write this field
        /// rather than the base one.
        /// </summary>
        [PropertyOrder(3)]
        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        public override RFSignalPath RFSignalPath
        {
            get { return rfSignalPath; }
            set { rfSignalPath = value; }
        }

        /// <summary>
        /// -19200 means -75 dBm. The short range gives -128.000 to 127.996 dBm in 1/256 dBm steps.
        /// </summary>
        [PropertyOrder(4)]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [Description("Expected signal level at the device antenna, wait occurs until level exceeds this level.\r\n"
                     + "Interpreted value = Value (Q8)\r\n"
                     + "Available Range: [-128.000 ,127.996] dBm\r\nResolution:  1/256 dBm/bit")]
        public short TriggerLevel
        {
            get { return triggerLevel; }
            set { triggerLevel = value; }
        }

        [PropertyOrder(5)]
        [Description("Trigger Mode :\r\n0 = Rising edge, 1 = Falling edge")]
        public TriggerMode TriggerMode
        {
            get { return triggerMode; }
            set { triggerMode = value; }
        }
        
        /// <summary>
        /// At 5 ms per bit, 200 waits 1 s and 65535 about 327.67 s.
        /// </summary>
        [Description("Timeout, the maximum time to wait for the signal level to exceed TriggerLevel\r\n"
                     + "\nAvailable range: [0, 327.68] s\r\nResolution: 5ms/bit\r\n"
                     + "Unit of measure: TD-SCDMA frame time.")]               
        [PropertyOrder(6)]
        public UInt16 Timeout
        {
            get { return this.timeout; }
            set { this.timeout = value; }
        }
      

        #endregion

        #region Public constructors

        /// <summary>
        /// Creates an instance of <see cref="TdScdmaRXWaitV2Request"/>.
        /// </summary>
        public TdScdmaRXWaitV2Request() : base () 
        {
        }

        /// <summary>
        /// Creates an instance of <see cref="TdScdmaRXWaitV2Request"/> using the given values.
        /// </summary>
        private TdScdmaRXWaitV2Request(TdScdmaBand rfBand, string channel) : base(rfBand, channel)
        {
		} 

        /// <summary>
        /// Creates an instance of <see cref="TdScdmaRXWaitV2Request"/> using the given values.
        /// </summary>
        public TdScdmaRXWaitV2Request(TdScdmaBand rfBand, string channel, RFSignalPath rfSignalPath,
                                            short triggerLevel, TriggerMode triggerMode, UInt16 timeout)
            : base(rfBand, channel)
        {
            // This runs after the base constructor has set band and channel. RFSignalPath here
            // goes to this class's override.
            this.TriggerLevel = triggerLevel;
            this.RFSignalPath = rfSignalPath;
            this.TriggerMode = triggerMode;
            this.Timeout = timeout;
        }

        /// <summary>
        /// Creates an instance of <see cref="TdScdmaRXWaitV2Request"/> using the given values.
        /// </summary>
        public TdScdmaRXWaitV2Request(string strRFBand, string channel, RFSignalPath rfSignalPath,
                                            short triggerLevel, TriggerMode triggerMode, UInt16 timeout)
            : base(strRFBand, channel)
        {
            // A band string that does not convert makes the base constructor throw
            // NtaBlockException before any of these are set.
            this.TriggerLevel = triggerLevel;
            this.RFSignalPath = rfSignalPath;
            this.TriggerMode = triggerMode;
            this.Timeout = timeout;
        }
        #endregion   
        
        #region Private members
        /// <remarks>NonSerialized attribute should be added to all fields in 'serializable' classes
        /// that does not implement parameterless constructor or don't need to be serialized
        /// (e.g. calculated fields).</remarks>
        private RFSignalPath rfSignalPath;
        short triggerLevel;
        [NonSerialized()]
        private UInt16 timeout;
        private TriggerMode triggerMode;

        #endregion
    }
}
