/*
 * Describes a GSM transmit request sub-block that carries, for eight time slots, an activity mask,
 * a modulation mask, a burst-length mask, a data type and one DAC value array per slot. Both
 * public parameterised constructors first pass band and channel to the GsmSubBlock base. They then
 * check that dataSize is 1 or 2 and that each of the eight arrays has exactly dataSize elements,
 * and only afterwards assign the fields. The string form also parses modulation and activity text
 * first. The parameterless constructor and the property setters skip all of these checks, so
 * objects built with an object initializer can hold any sizes.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    [Serializable()]
    [TypeConverter(typeof(PropertySorter))]

    public sealed class GsmTXDacRequest : GsmSubBlock, ISerializable
    {

        [NonSerialized()]
        private GsmTimeSlots tSActivity;
        /// <summary>
        /// Bit mask held as a plain number, one bit per time slot as described on Modulation. It is
        /// not stored as a GsmModulation value.
        /// </summary>
        private UInt16 modulation;
        private UInt16 burstLength;
        private GsmTxDataTypes dataType;
        /// <summary>
        /// Number of UInt16 words in each slot array: 1 for a 16-bit value, 2 for a 32-bit value.
        /// The constructors require each TS array length to equal it.
        /// </summary>
        private UInt16 dataSize;
        /// <summary>
        /// One array per time slot, TS0 to TS7, each expected to hold DataSize words. The setters
        /// store the caller's array reference as given.
        /// </summary>
        private UInt16[] tS_0_DAC;
        private UInt16[] tS_1_DAC;
        private UInt16[] tS_2_DAC;
        private UInt16[] tS_3_DAC;
        private UInt16[] tS_4_DAC;
        private UInt16[] tS_5_DAC;
        private UInt16[] tS_6_DAC;
        private UInt16[] tS_7_DAC;

        // Empty constructor, use object initializer for attributes assignment
        public GsmTXDacRequest ()
        { }

        // Constructor
        private GsmTXDacRequest(GsmBand band, string channel)
            : base(band, channel)
        {
        }
     

        /// <summary>
        /// GSM Tx Burst Data Request
        /// </summary>
        /// <example>
        /// Example of how to call this constructor:<br/>
        /// <code>
        /// // SEQ,TXD:0:[GSM900],[30],[0,1],[0],[0],[16],[1000],[2000],[3000],[4000],[5000],[6000],[7000],[8000];
        /// 
        /// GsmBand band;
        /// string strChannel;
        /// GsmTimeSlots tsActivity; 
        /// UInt16 modulation; 
        /// GsmTxDataTypes dataType; 
        /// UInt16 dataSize;
        /// UInt16[] tsDac0;
        /// UInt16[] tsDac1;
        /// UInt16[] tsDac2;
        /// UInt16[] tsDac3;
        /// UInt16[] tsDac4;
        /// UInt16[] tsDac5;
        /// UInt16[] tsDac6;
        /// UInt16[] tsDac7;
        /// UInt16 burstLength;
        ///
        /// GsmTXDacRequest testSubBlock = new GsmTXDacRequest(band, channel, GsmTimeSlots.None, (UInt16)GsmModulation.GMSK, GsmTxDataTypes.DummyData,
        ///        dataSize, new UInt16[] { 0x0, 0x0 }, new UInt16[] { 0x0, 0x0 }, new UInt16[] { 0x0, 0x0 }, new UInt16[] { 0x0, 0x0 }, new UInt16[] { 0x0, 0x0 },
        ///        new UInt16[] { 0x0, 0x0 }, new UInt16[] { 0x0, 0x0 }, new UInt16[] { 0x0, 0x0 }, burstLength)
        ///
        /// 
        /// block.SubBlocks[0] = gsmTXDacRequest;
        /// </code>
        /// </example>
        public GsmTXDacRequest(GsmBand band, string channel, GsmTimeSlots tSActivity, UInt16 modulation, GsmTxDataTypes dataType,
            UInt16 dataSize, UInt16[] tS_0_DAC, UInt16[] tS_1_DAC, UInt16[] tS_2_DAC, UInt16[] tS_3_DAC, UInt16[] tS_4_DAC, UInt16[] tS_5_DAC, UInt16[] tS_6_DAC,
            UInt16[] tS_7_DAC, UInt16 burstLength) :base (band,channel) 
        {
            // Rejects any size other than 1 or 2 before looking at the arrays. For example,
            // dataSize=3 throws even when all eight arrays have three elements.
            if (dataSize < 1 || dataSize > 2)
            {
                throw new NtaBlockException(String.Format("dataSize={0} not supported, valid values are 1=16bit, 2=32bit", dataSize));
            }

            // Each slot array must match dataSize exactly. With dataSize=2, { 0x0, 0x0 } passes
            // and { 0x0 } throws. A null array throws NullReferenceException on Length rather than
            // NtaBlockException.
            if (tS_0_DAC.Length != dataSize)
            {
                throw new NtaBlockException(String.Format("Input parameter tS_0_DAC, length={0} must be length=dataSize={1}", tS_0_DAC.Length, dataSize));
            }
            if (tS_1_DAC.Length != dataSize)
            {
                throw new NtaBlockException(String.Format("Input parameter tS_1_DAC, length={0} must be length=dataSize={1}", tS_1_DAC.Length, dataSize));
            }
            if (tS_2_DAC.Length != dataSize)
            {
                throw new NtaBlockException(string.Format("Input parameter tS_2_DAC, length={0} must be length=dataSize={1}", tS_2_DAC.Length, dataSize));
            }
            if (tS_3_DAC.Length != dataSize)
            {
                throw new NtaBlockException(string.Format("Input parameter tS_3_DAC, length={0} must be length=dataSize={1}", tS_3_DAC.Length, dataSize));
            }
            if (tS_4_DAC.Length != dataSize)
            {
                throw new NtaBlockException(string.Format("Input parameter tS_4_DAC, length={0} must be length=dataSize={1}", tS_4_DAC.Length, dataSize));
            }
            if (tS_5_DAC.Length != dataSize)
            {
                throw new NtaBlockException(string.Format("Input parameter tS_5_DAC, length={0} must be length=dataSize={1}", tS_5_DAC.Length, dataSize));
            }
            if (tS_6_DAC.Length != dataSize)
            {
                throw new NtaBlockException(string.Format("Input parameter tS_6_DAC, length={0} must be length=dataSize={1}", tS_6_DAC.Length, dataSize));
            }
            if (tS_7_DAC.Length != dataSize)
            {
                throw new NtaBlockException(string.Format("Input parameter tS_7_DAC, length={0} must be length=dataSize={1}", tS_7_DAC.Length, dataSize));
            }
            // Reached only after all nine checks pass. TSActivity and Modulation are taken as
            // given, with no check on their bits.
            this.DataType = dataType;
            this.DataSize = dataSize;
            this.TSActivity = tSActivity;
            this.Modulation = modulation;
            this.TS_0_DAC = tS_0_DAC;
            this.TS_1_DAC = tS_1_DAC;
            this.TS_2_DAC = tS_2_DAC;
            this.TS_3_DAC = tS_3_DAC;
            this.TS_4_DAC = tS_4_DAC;
            this.TS_5_DAC = tS_5_DAC;
            this.TS_6_DAC = tS_6_DAC;
            this.TS_7_DAC = tS_7_DAC;
            this.BurstLength = burstLength;
        }



        /// <summary>
        /// GSM Tx Burst Data Request
        /// </summary>
        /// <example>
        ///         /// Example of how to call this constructor:<br/>
        /// <code>
        /// // SEQ,TXD:0:[GSM900],[30],[0,1],[0],[0],[16],[1000],[2000],[3000],[4000],[5000],[6000],[7000],[8000];
        /// 
        /// string band;
        /// string strChannel;
        /// string strTSActivity;
        /// string strModulation;
        /// GsmTxDataTypes dataType; 
        /// UInt16 dataSize;
        /// UInt16[] tsDac0;
        /// UInt16[] tsDac1;
        /// UInt16[] tsDac2;
        /// UInt16[] tsDac3;
        /// UInt16[] tsDac4;
        /// UInt16[] tsDac5;
        /// UInt16[] tsDac6;
        /// UInt16[] tsDac7;
        /// UInt16 burstLength;
        ///
        /// GsmTXDacRequest testSubBlock = new GsmTXDacRequest(band, strChannel, strTSActivity, strModulation, GsmTxDataTypes.DummyData ,dataSize, new UInt16[] { 0x0, 0x0 }, new UInt16[] { 0x0, 0x0 }, new UInt16[] { 0x0, 0x0 }, new UInt16[] { 0x0, 0x0 }, new UInt16[] { 0x0, 0x0 }, new UInt16[] { 0x0, 0x0 }, new UInt16[] { 0x0, 0x0 }, new UInt16[] { 0x0, 0x0 }, burstLength);
        /// 
        /// block.SubBlocks[0] = gsmTXDacRequest;
        /// </code>
        /// </example>
        public GsmTXDacRequest(string band, string channel, string strTSActivity, string strModulation, GsmTxDataTypes dataType,
            UInt16 dataSize, UInt16[] tS_0_DAC, UInt16[] tS_1_DAC, UInt16[] tS_2_DAC, UInt16[] tS_3_DAC, UInt16[] tS_4_DAC, UInt16[] tS_5_DAC, UInt16[] tS_6_DAC,
            UInt16[] tS_7_DAC, UInt16 burstLength) : base (band, channel)
        {
            // Modulation text is read as a decimal number such as "3", not as a name like "GMSK".
            // Only ArgumentException is caught and rewrapped, so any other exception from
            // Convert.ToUInt16 reaches the caller unchanged.
            try 
            { 
                Modulation = Convert.ToUInt16(strModulation);
            } 
            catch (ArgumentException argEx) 
            { 
                throw new NtaBlockException ("String conversion failure", argEx); 
            }

            try 
            { 
                // A list such as "0,1" becomes TS0|TS1. An unknown token makes the converter throw
                // ArgumentException, which is rewrapped here as NtaBlockException.
                TSActivity = Utility.StringConversions.ConvertToGsmTimeSlots(strTSActivity); 
            } 
            catch (ArgumentException argEx) 
            { 
                throw new NtaBlockException("String conversion failure", argEx); 
            }

            // These checks run after both string parses, so a bad modulation or activity string is
            // reported before a bad dataSize or array length.
            if (dataSize < 1 || dataSize > 2)
            {
                throw new NtaBlockException(String.Format("dataSize={0} not supported, valid values are 1=16bit, 2=32bit", dataSize));
            }

            if (tS_0_DAC.Length != dataSize)
            {
                throw new NtaBlockException(String.Format("Input parameter tS_0_DAC, length={0} must be length=dataSize={1}", tS_0_DAC.Length, dataSize));
            }
            if (tS_1_DAC.Length != dataSize)
            {
                throw new NtaBlockException(String.Format("Input parameter tS_1_DAC, length={0} must be length=dataSize={1}", tS_1_DAC.Length, dataSize));
            }
            if (tS_2_DAC.Length != dataSize)
            {
                throw new NtaBlockException(String.Format("Input parameter tS_2_DAC, length={0} must be length=dataSize={1}", tS_2_DAC.Length, dataSize));
            }
            if (tS_3_DAC.Length != dataSize)
            {
                throw new NtaBlockException(String.Format("Input parameter tS_3_DAC, length={0} must be length=dataSize={1}", tS_3_DAC.Length, dataSize));
            }
            if (tS_4_DAC.Length != dataSize)
            {
                throw new NtaBlockException(String.Format("Input parameter tS_4_DAC, length={0} must be length=dataSize={1}", tS_4_DAC.Length, dataSize));
            }
            if (tS_5_DAC.Length != dataSize)
            {
                throw new NtaBlockException(String.Format("Input parameter tS_5_DAC, length={0} must be length=dataSize={1}", tS_5_DAC.Length, dataSize));
            }
            if (tS_6_DAC.Length != dataSize)
            {
                throw new NtaBlockException(String.Format("Input parameter tS_6_DAC, length={0} must be length=dataSize={1}", tS_6_DAC.Length, dataSize));
            }
            if (tS_7_DAC.Length != dataSize)
            {
                throw new NtaBlockException(String.Format("Input parameter tS_7_DAC, length={0} must be length=dataSize={1}", tS_7_DAC.Length, dataSize));
            }


            // Modulation and TSActivity were already set by the parses above, so only the
            // remaining fields are assigned here.
            this.DataType = dataType;
            this.DataSize = dataSize;
            this.TS_0_DAC = tS_0_DAC;
            this.TS_1_DAC = tS_1_DAC;
            this.TS_2_DAC = tS_2_DAC;
            this.TS_3_DAC = tS_3_DAC;
            this.TS_4_DAC = tS_4_DAC;
            this.TS_5_DAC = tS_5_DAC;
            this.TS_6_DAC = tS_6_DAC;
            this.TS_7_DAC = tS_7_DAC;
            this.BurstLength = burstLength;
        }

        /// <summary>
        /// Fixed tag identifying this sub-block kind. PropertyOrder(0) puts it first in the sorted
        /// property grid.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.GsmTXDacRequest; }
        }

        /// <summary>
        /// XmlSerializer skips this property. Its value is written and read through
        /// TSActivityAsInt16 instead.
        /// </summary>
        [XmlIgnore]     // XmlIgnore is used since the type GsmTimeSlots can not be parsed
        [PropertyOrder(3)]
        [Description("Activity in each time-slot as a mask representing all time-slots\r\n\n" +
                    "If activity = 0 then no activity should be made for this frame but response will still be received")]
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
            // Casts the flag enum to and from its numeric form, so the XML element holds the mask
            // as a number. Browsable(false) keeps this duplicate out of the property grid.
            get { return (Int16)this.tSActivity; }
            set { this.tSActivity = (GsmTimeSlots)value; }
        }

        /// <summary>
        /// Following the bit layout in the description, 0x05 selects 8PSK on TS0 and TS2 and GMSK
        /// on every other slot.
        /// </summary>
        [PropertyOrder(4)]
        [Description("Time-slot modulation as a mask representing all time-slots.\r\n\n" +
                    "Modulation bit mask for each time-slot (0=GMSK, 1=8PSK) bit 0 = TS0, …, bit 7 = TS7.")]
        [Editor(typeof(EnumPropertyUiEditor), typeof(UITypeEditor))]
        public UInt16 Modulation
        {
            get { return modulation; }
            set { modulation = value; }
        }

        /// <summary>
        /// Uses the same bit-per-slot layout as Modulation, so 0x01 marks TS0 as an access burst
        /// and every other slot as a normal burst.
        /// </summary>
        [PropertyOrder(5)]
        [Description("Burst length for each time slot.\r\n\n" +
                    "(0=normal burst, 1=access burst (RACH)), bit 0 = TS0, …, bit 7 = TS7")]
        [Editor(typeof(EnumPropertyUiEditor), typeof(UITypeEditor))]
        public UInt16 BurstLength
        {
            get { return burstLength; }
            set { burstLength = value; }
        }
        

        [PropertyOrder(6)]
        [Description("Data types\r\n\n" +
                     "AllZero : '0' bits, no TSC\r\n" +
                     "AllOnes : '1' bits, no TSC\r\n" +
                     "PseudoData : Pseudo random, TSC 0\r\n" +
                     "StaticData : Static data, TSC 0\r\n" +
                     "DummyData : GSM SPEC DUMMY burst, special TSC\r\n\n" +
                     "TSC = Traning Sequence")]
        public GsmTxDataTypes DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }

        /// <summary>
        /// The setter neither enforces the 1-or-2 rule nor resizes the slot arrays. Only the
        /// constructors compare the two.
        /// </summary>
        [PropertyOrder(7)]
        [Description("Size of each ts_x_DAC item 1=16bit, 2=32bit")]
        public UInt16 DataSize
        {
            get { return dataSize; }
            set { dataSize = value; }
        }
        /// <summary>
        /// The setters of all eight slot arrays accept any length, including one that differs from
        /// DataSize.
        /// </summary>
        [PropertyOrder(8)]
        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        [Description("RF Chipset Vendor agreed content")]
        public UInt16[] TS_0_DAC
        {
            get { return tS_0_DAC; }
            set { tS_0_DAC = value; }
        }

        [PropertyOrder(9)]
        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        [Description("RF Chipset Vendor agreed content")]
        public UInt16[] TS_1_DAC
        {
            get { return tS_1_DAC; }
            set { tS_1_DAC = value; }
        }
        [PropertyOrder(10)]
        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        [Description("RF Chipset Vendor agreed content")]
        public UInt16[] TS_2_DAC
        {
            get { return tS_2_DAC; }
            set { tS_2_DAC = value; }
        }
        [PropertyOrder(11)]
        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        [Description("RF Chipset Vendor agreed content")]
        public UInt16[] TS_3_DAC
        {
            get { return tS_3_DAC; }
            set { tS_3_DAC = value; }
        }

        [PropertyOrder(12)]
        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        [Description("RF Chipset Vendor agreed content")]
        public UInt16[] TS_4_DAC
        {
            get { return tS_4_DAC; }
            set { tS_4_DAC = value; }
        }
        [PropertyOrder(13)]
        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        [Description("RF Chipset Vendor agreed content")]
        public UInt16[] TS_5_DAC
        {
            get { return tS_5_DAC; }
            set { tS_5_DAC = value; }
        }
        [PropertyOrder(14)]
        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        [Description("RF Chipset Vendor agreed content")]
        public UInt16[] TS_6_DAC
        {
            get { return tS_6_DAC; }
            set { tS_6_DAC = value; }
        }
        [PropertyOrder(15)]
        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        [Description("RF Chipset Vendor agreed content")]
        public UInt16[] TS_7_DAC
        {
            get { return tS_7_DAC; }
            set { tS_7_DAC = value; }
        }
    }
}
