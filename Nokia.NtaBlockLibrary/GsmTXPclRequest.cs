using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Transmits on a GSM channel at the given power control level of each time slot.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class GsmTXPclRequest : GsmSubBlock
    {
        /// <summary>
        /// One mask field backs both TSActivity and TSActivityAsInt16, so the property grid and XML
        /// always see the same value.
        /// </summary>
        private GsmTimeSlots tSActivity;
        /// <summary>
        /// Bit n selects slot n, and a set bit means 8PSK. For example 0x0005 runs TS0 and TS2 on
        /// 8PSK and the other slots on GMSK.
        /// </summary>
        private ushort modulation;
        private ushort burstLength;
        private GsmTxDataTypes dataType;
        /// <summary>
        /// One power control level per slot, TS0 to TS7; nothing here checks their range.
        /// </summary>
        private ushort ts0PCL;
        private ushort ts1PCL;
        private ushort ts2PCL;
        private ushort ts3PCL;
        private ushort ts4PCL;
        private ushort ts5PCL;
        private ushort ts6PCL;
        private ushort ts7PCL;

        public GsmTXPclRequest()
        {
        }

        /// <summary>
        /// Orders 3 to 14 fix the grid layout; the PCL properties take 7 to 14 so the slots appear
        /// in order.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.GsmTXPclRequest; }
        }

        /// <summary>
        /// Activity in each time-slot as a mask representing all time-slots
        /// </summary>
        [XmlIgnore]     // XmlIgnore is used since the type GsmTimeSlots can not be parsed
        [PropertyOrder(3)]
        [Description("Activity in each time-slot as a mask representing all time-slots")]
        [Editor(typeof(FlagEnumUIEditor), typeof(UITypeEditor))]
        public GsmTimeSlots TSActivity
        {
            get { return this.tSActivity; }
            set { this.tSActivity = value; }
        }

        /// <summary>
        ///Xml Note: Since GsmTimeSlots can not be parsed by the xmlserializer, there is a xml property here for that purpose
        /// </summary>
        [Browsable(false)]
        [XmlElement("TSActivity")]
        public Int16 TSActivityAsInt16
        {
            // Browsable(false) hides this twin from the grid. XmlElement gives it the TSActivity
            // name, so the XML carries the mask under the name of the ignored enum property.
            get { return (Int16)this.tSActivity; }
            // The enum cast accepts any Int16, including bits that match no named time slot.
            set { this.tSActivity = (GsmTimeSlots)value; }
        }

        /// <summary>
        /// Time-slot modulation as a mask (0=GMSK, 1=8PSK), bit 0 = TS0
        /// </summary>
        [PropertyOrder(4)]
        [Description("Time-slot modulation as a mask (0=GMSK, 1=8PSK), bit 0 = TS0")]
        public ushort Modulation
        {
            get { return this.modulation; }
            set { this.modulation = value; }
        }

        /// <summary>
        /// Burst length
        /// </summary>
        [PropertyOrder(5)]
        [Description("Burst length")]
        public ushort BurstLength
        {
            get { return this.burstLength; }
            set { this.burstLength = value; }
        }

        /// <summary>
        /// Data type
        /// </summary>
        [PropertyOrder(6)]
        [Description("Data type")]
        public GsmTxDataTypes DataType
        {
            get { return this.dataType; }
            set { this.dataType = value; }
        }

        /// <summary>
        /// Power control level of time slot 0
        /// </summary>
        [PropertyOrder(7)]
        [Description("Power control level of time slot 0")]
        public ushort TS_0_PCL
        {
            get { return this.ts0PCL; }
            set { this.ts0PCL = value; }
        }

        /// <summary>
        /// Power control level of time slot 1
        /// </summary>
        [PropertyOrder(8)]
        [Description("Power control level of time slot 1")]
        public ushort TS_1_PCL
        {
            get { return this.ts1PCL; }
            set { this.ts1PCL = value; }
        }

        /// <summary>
        /// Power control level of time slot 2
        /// </summary>
        [PropertyOrder(9)]
        [Description("Power control level of time slot 2")]
        public ushort TS_2_PCL
        {
            get { return this.ts2PCL; }
            set { this.ts2PCL = value; }
        }

        /// <summary>
        /// Power control level of time slot 3
        /// </summary>
        [PropertyOrder(10)]
        [Description("Power control level of time slot 3")]
        public ushort TS_3_PCL
        {
            get { return this.ts3PCL; }
            set { this.ts3PCL = value; }
        }

        /// <summary>
        /// Power control level of time slot 4
        /// </summary>
        [PropertyOrder(11)]
        [Description("Power control level of time slot 4")]
        public ushort TS_4_PCL
        {
            get { return this.ts4PCL; }
            set { this.ts4PCL = value; }
        }

        /// <summary>
        /// Power control level of time slot 5
        /// </summary>
        [PropertyOrder(12)]
        [Description("Power control level of time slot 5")]
        public ushort TS_5_PCL
        {
            get { return this.ts5PCL; }
            set { this.ts5PCL = value; }
        }

        /// <summary>
        /// Power control level of time slot 6
        /// </summary>
        [PropertyOrder(13)]
        [Description("Power control level of time slot 6")]
        public ushort TS_6_PCL
        {
            get { return this.ts6PCL; }
            set { this.ts6PCL = value; }
        }

        /// <summary>
        /// Power control level of time slot 7
        /// </summary>
        [PropertyOrder(14)]
        [Description("Power control level of time slot 7")]
        public ushort TS_7_PCL
        {
            get { return this.ts7PCL; }
            set { this.ts7PCL = value; }
        }
    }
}
