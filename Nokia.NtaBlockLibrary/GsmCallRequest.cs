/*
 * Holds the settings for a GSM speech call sub-block: band, traffic channel, modulation, channel
 * coding, transmit power control level and expected downlink level. Each value is a plain property
 * that stores what it is given without checks. PropertyOrder attributes, read through the
 * PropertySorter converter, fix the order in which a property grid lists them. The parameterless
 * constructor leaves every field at its default except channel coding, which starts at MCS5. The
 * six-argument constructor fills all six fields at once.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Security.Permissions;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This class can be used to specify the configuration of a Speech call.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]      
    public sealed class GsmCallRequest : SubBlock, ISerializable
    {
        #region Supporting enumerations

        /// <summary>
        /// Duration type enumeration.
        /// </summary>
        public enum CallDurationType : ushort 
        { 
            /// <summary>
            /// XmlEnum makes XML serialization write these members as "0" and "1" rather than their
            /// names.
            /// </summary>
            [XmlEnum("0")]
            BS = 0,
            [XmlEnum("1")]
            MS = 1 
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Defines RFSub Block type for Gsm2DigitalCall.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            // Fixed per class, so callers can tell the sub-block kind without a type check; there
            // is no setter.
            get { return SubBlockType.GsmCallRequest; }
        }

        [PropertyOrder(1)]
        [Description("Band")]
        public GsmBand RFBand
        {
            get { return this.rfBand; }
            set { this.rfBand = value; }
        }

        /// <summary>
        /// The channel is kept as a string exactly as given; the ranges in the description are only
        /// shown to the user and are not enforced here.
        /// </summary>
        [PropertyOrder(2)]
        [Description("ETSI Channel\r\n\n" +
                    "GSM 850:  128-251\r\n" +
                    "GSM 900:  975-1023 | 0-124\r\n" +
                    "GSM1800: 512-885\r\n" +
                    "GSM1900: 512-810\r\n")]
        public string TrafficChannel
        {
            get { return this.trafficChannel; }
            set { this.trafficChannel = value; }
        }

        [PropertyOrder(3)]
        [Description("Modulation type 0=GMSK, 1=8PSK")]
        public GsmModulation Modulation
        {
            get { return this.modulation; }
            set { this.modulation = value; }
        }

        [PropertyOrder(4)]
        [Description("Default = MCS5; List: CS1 ... CS4, MCS5 … MCS9")]
        public GsmChannelCodingEnum ChannelCoding
        {
            get { return this.channelCoding; }
            set { this.channelCoding = value; }
        }

        /// <summary>
        /// Stored unchecked; the valid range given in the description depends on whether the band
        /// is high or low.
        /// </summary>
        [PropertyOrder(5)]
        [Description("PCL, 0 … 15 (high band), 5-19 (low band)")]
        public UInt16 TXPowerControlLevel
        {
            get { return this.txPowerControlLevel; }
            set { this.txPowerControlLevel = value; }
        }

        /// <summary>
        /// Q8 fixed point: the dBm value is the short divided by 256, so -15360 means -60 dBm, and
        /// the short's limits give roughly -128 to 127.996 dBm.
        /// </summary>
        [PropertyOrder(6)]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [Description("Interpreted value = Value (Q8)\r\n" +
             "Unit of measure [dBm]\r\n" +
             "Available Range: [-128.996 ,127.996] dBm\r\n" +
             "Resolution:  1/256 dBm/bit\r\n")]
        public short RxDownlinkLevel
        {
            get { return this.rxDownlinkLevel; }
            set { this.rxDownlinkLevel = value; }
        }
 
        #endregion

        /// <summary>
        /// Creates an instance of <see cref="GsmCallRequest"/> using given values.
        /// </summary>
        public GsmCallRequest(GsmBand gsmBand, string trafficChannel, GsmModulation modulation, GsmChannelCodingEnum channelCoding,
                               UInt16 txPowerControlLevel, short rxDownlinkLevel)
        {
            // Fields are written directly; the setters only store the value, so the result is the
            // same as assigning through the properties.
            this.rfBand = gsmBand;
            this.trafficChannel = trafficChannel;
            this.modulation = modulation;
            this.channelCoding = channelCoding;
            this.txPowerControlLevel = txPowerControlLevel;
            this.rxDownlinkLevel = rxDownlinkLevel;
        }

        /// <summary>
        /// Creates an instance of <see cref="GsmCallRequest"/>.
        /// </summary>
        
        public GsmCallRequest()
        {
        }

        #region Private members

        /// <remarks>NonSerialized attribute should be added to all fields in 'serializable' classes
        /// that does not implement parameterless constructor or don't need to be serialized
        /// (e.g. calculated fields).</remarks>
        [NonSerialized()]
        private GsmBand rfBand;

        private string trafficChannel;
        private GsmModulation modulation;
        /// <summary>
        /// This MCS5 default only survives the parameterless constructor; the six-argument
        /// constructor overwrites it.
        /// </summary>
        private GsmChannelCodingEnum channelCoding = GsmChannelCodingEnum.MCS5;
        private UInt16 txPowerControlLevel;
        short rxDownlinkLevel;
        #endregion
    }

}
