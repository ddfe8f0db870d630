//WcdmaTXAlignRequest.cs

using System;
using System.Xml.Serialization;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This class represents WCDMA RRC Non Signalling Transmitter Alignment Request Sub Block
    /// </summary>
    /// <remarks>
    /// Serializable.
    /// </remarks>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class WcdmaTXAlignRequest : WcdmaSubBlock, System.Runtime.Serialization.ISerializable
    {
        private ushort duration;
        private ushort configPattern;

        #region constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public WcdmaTXAlignRequest()
        {
        }

        /// <summary>
        /// Sets only band and channel, leaving duration and configPattern at 0.
        /// </summary>
        private WcdmaTXAlignRequest(WcdmaBand rfBand, string channel)
            :
            base(rfBand, channel)
        {
        }

        /// <summary>
        /// Constructor for initializing the TX Alignment subblock
        /// </summary>
        /// <param name="rfBand"></param>
        /// <param name="channel"></param>
        /// <param name="duration"></param>
        /// <param name="configPattern"></param>        
        public WcdmaTXAlignRequest(WcdmaBand rfBand, string channel, ushort duration, ushort configPattern)
           : base(rfBand, channel)
        {
            // Band and channel are handled by the base; duration and pattern are stored unchecked.
            this.Duration = duration;
            this.ConfigPattern = configPattern;
        }
        #endregion

        #region properties

        #region PublicProperties

        /// <summary>
        /// Listed first in the sorted grid; Duration and ConfigPattern follow at orders 3 and 4.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.WcdmaTXAlignRequest; }
        }

        /// <summary>
        /// Gets or Sets Duration
        /// </summary>
        /// <value>Duration for which measurement is to be made
        /// Range: 1-65535
        /// Unit of measure: Duration in 3.84 MHz clock ticks
        /// </value>  
        [Description("Duration for which measurement is to be made\r\n\n" +
                     "Unit of measure: Duration in 3.84 MHz clock ticks\r\n")]    
        [PropertyOrder(3)]
        public ushort Duration
        {
            // Ticks of the 3.84 MHz chip clock, so 3840 ticks is 1 ms and 65535 is about 17.07 ms.
            get
            {
                return duration;
            }
            // The setter does not enforce the documented 1-65535 range, so 0 is stored as given.
            set
            {
                duration = value;
            }
        }


        /// <summary>
        /// Gets or Sets ConfigPattern
        /// </summary>
        /// <value>Calibration bit pattern</value>
        [Description("Calibration bit pattern ,vendor specified calibrations, can include self calibrations")]
        [PropertyOrder(4)]
        public ushort ConfigPattern
        {
            // Vendor-defined bit pattern, stored as given; its bits are not interpreted here.
            get
            {
                return configPattern;
            }
            set
            {
                configPattern = value;
            }
        }
        #endregion
        #endregion
    }
}
