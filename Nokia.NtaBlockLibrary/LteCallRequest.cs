/*
 * Request sub-block that describes an LTE call setup: protocol, band, downlink channel, transmit
 * and downlink power levels, modulation, a bandwidth index, the resource block allocation and a
 * network signalling value. An instance is filled either by the parameterless constructor plus the
 * property setters, or by the full constructor, which writes every field directly. None of the
 * setters validate, so the ranges given in the descriptions are left to whoever fills the object.
 */
using System;
using System.Drawing.Design;
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Runtime.Serialization;

namespace Nokia.NtaBlockLibrary
{
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class LteCallRequest : SubBlock, ISerializable
    {
        #region Fields
        [NonSerialized]
        private LteProtocol protocol;
        private LteBand rfBand;
        private string downLinkChannel;
        private short txClosedLoopPower;
        private short rxDownlinkLevel;
        private LteModulation modulation;
        private ushort bandwidth;
        private ushort resourceBlocks;
        private ushort resourceBlockStartIndex;
        /// <summary>
        /// NS1 is what the parameterless constructor leaves here; the full constructor overwrites
        /// it with its argument.
        /// </summary>
        private LteNetworkSignalValueEnum networkSignalValue = LteNetworkSignalValueEnum.NS1;
        #endregion

        #region Constructors

        public LteCallRequest()
        {
        }
        #endregion

        #region Properties
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
        get{ return SubBlockType.LteCallRequest;}
        }

        [PropertyOrder(1)]
        [Description("0=FDD, 1=TDD")]
        public LteProtocol Protocol
        {
            get { return this.protocol; }
            set { this.protocol = value; }
        }

        [Description("LTE Band")]
        [PropertyOrder(2)]
        public LteBand RFBand
        {
            get { return this.rfBand; }
            set { this.rfBand = value; }
        }

        [PropertyOrder(3)]
        [Description("3gpp E-UTRA")]
        public string DownLinkChannel
        {
            get { return this.downLinkChannel; }
            set { this.downLinkChannel = value; }
        }

        /// <summary>
        /// Stored as signed Q8 fixed point, where dBm = value / 256. So -5120 means -20 dBm and
        /// 6400 means 25 dBm, and the short range -32768..32767 spans -128 to about 127.996 dBm.
        /// </summary>
        [Description("Interpreted value = Value (Q8)\r\nUnit of measure [dBm]\r\nAvailable Range: [-128.996 ,127.996] dBm\r\nResolution:  1/256 dBm/bit\r\n")]
        [PropertyOrder(4)]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        public short TXClosedLoopPower
        {
            get { return this.txClosedLoopPower; }
            set { this.txClosedLoopPower = value; }
        }

        /// <summary>
        /// Uses the same Q8 scale as TXClosedLoopPower; for example -21760 means -85 dBm.
        /// </summary>
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [PropertyOrder(5)]
        [Description("Interpreted value = Value (Q8)\r\nUnit of measure [dBm]\r\nAvailable Range: [-128.996 ,127.996] dBm\r\nResolution:  1/256 dBm/bit\r\n")]
        public short RxDownlinkLevel
        {
            get { return this.rxDownlinkLevel; }
            set { this.rxDownlinkLevel = value; }
        }
		
        [Description("Modulation type 0= QPSK, 1=16-QAM, 2=64-QAM")]
        [PropertyOrder(6)]
        public LteModulation Modulation
        {
            get { return modulation; }
            set { modulation = value; }
        }

        /// <summary>
        /// Holds an index, not a frequency: per the description, 3 selects 10 MHz and 5 selects 20
        /// MHz. Any other ushort is stored unchanged.
        /// </summary>
        [PropertyOrder(7)]
        [Description("Bandwidth\r\n\n0 = 1.4 MHz\r\n1 = 3 MHz\r\n2 = 5 MHz\r\n3 = 10 MHz\r\n4 = 15 MHz\r\n5 =  = 20 MHz")]
        public ushort Bandwidth
        {
            get { return this.bandwidth; }
            set { this.bandwidth = value; }
        }

        /// <summary>
        /// Neither this count nor the start index below is checked against the chosen bandwidth.
        /// </summary>
        [Description("Number of resource blocks used\r\n\n")]
        [PropertyOrder(8)]
        public ushort ResourceBlocks
        {
            get { return this.resourceBlocks; }
            set { this.resourceBlocks = value; }
        }

        [PropertyOrder(9)]
        [Description("Specifies the start number of the resource blocks")]
        public ushort ResourceBlockStartIndex
        {
            get { return this.resourceBlockStartIndex; }
            set { this.resourceBlockStartIndex = value; }
        }

        [Description("NS = 1, 2, … 15 (default = NS1)")]
        [PropertyOrder(10)]
        public LteNetworkSignalValueEnum NetworkSignalValue
        {
            get { return this.networkSignalValue; }
            set { this.networkSignalValue = value; }
        }

        #endregion

        /// <summary>
        /// Assigns the fields directly and bypasses the setters. The setters do nothing extra, so
        /// the result is the same as setting each property.
        /// </summary>
        public LteCallRequest(LteProtocol protocol, LteBand lteBand, string downLinkChannel, short txClosedLoopPower, short rxDownlinkLevel, LteModulation modulation, ushort bandwidth, ushort resourceBlocks, ushort resourceBlockStartIndex, LteNetworkSignalValueEnum networkSignalValue)
        {
            this.protocol = protocol;
            this.rfBand = lteBand;            
            this.downLinkChannel = downLinkChannel;
            this.txClosedLoopPower = txClosedLoopPower;
            this.rxDownlinkLevel = rxDownlinkLevel;
            this.modulation = modulation;
            this.bandwidth = bandwidth;
            this.resourceBlocks = resourceBlocks;
            this.resourceBlockStartIndex = resourceBlockStartIndex;
            this.networkSignalValue = networkSignalValue;
        }
    }
}
