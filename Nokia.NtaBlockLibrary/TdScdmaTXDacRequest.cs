/*
 * Builds a TD-SCDMA TX DAC request: band and channel go to TdScdmaSubBlock, and the rest describe
 * modulation, codes, a time-slot activity mask and one control data array for each slot from TS0
 * to TS6. Both public full constructors run CheckDataSize on all seven arrays before they set any
 * property of this class, so a length mismatch throws first. The string constructor also turns the
 * activity and modulation text into enums and wraps an ArgumentException as NtaBlockException. The
 * activity mask reaches XML through a short property.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing.Design;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;
using Nokia.NtaBlockLibrary.Utility;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This sub-block is given by a test tool. 
    /// Purpose of this sub-block is to handle various configuration related to the TD-SCDM modem operation. 
    /// It configures 3 separate time slots (TS0, 1 and 2) associated preceding time gaps before continuous LO is needed. 
    /// If more time slots are activated TDSCDMA modem will switch the DAC (not to be confused with LO) control during the corresponding time-slots.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    [Serializable]
    public sealed class TdScdmaTXDacRequest : TdScdmaSubBlock, ISerializable
    {
        /// <summary>
        /// NonSerialized applies only to dataSize, the field directly below it.
        /// </summary>
        [NonSerialized]
        ushort dataSize;
        TdScdmaModulation modulation;
        ushort scrambleCode;
        ushort spreadingFactor;
        ushort syncUlId;
        /// <summary>
        /// One array for each time slot from TS0 to TS6; null is allowed and CheckDataSize skips
        /// it, but in a full constructor every non-null array must hold exactly DataSize values.
        /// </summary>
        ushort[] tS0ControlData;
        ushort[] tS1ControlData;
        ushort[] tS2ControlData;
        ushort[] tS3ControlData;
        ushort[] tS4ControlData;
        ushort[] tS5ControlData;
        ushort[] tS6ControlData;
        /// <summary>
        /// Bit mask of active time slots; zero means no activity in the frame, though a response
        /// still comes back.
        /// </summary>
        TdScdmaTimeSlots tSActivity;
        #region constructors

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; all fields start at their
        /// defaults, including null slot arrays.
        /// </summary>
        public TdScdmaTXDacRequest()
        {
        }

        /// <summary>
        /// Sets only band and channel through the base; every other field keeps its default value.
        /// </summary>
        private TdScdmaTXDacRequest(TdScdmaBand rfBand, string channel)
            : base(rfBand, channel)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rfBand"></param>
        /// <param name="channel"></param>
        /// <param name="tSActivity"></param>
        /// <param name="modulation"></param>
        /// <param name="scrambleCode"></param>
        /// <param name="spreadingFactor"></param>
        /// <param name="syncUlId"></param>
        /// <param name="dataSize"></param>
        /// <param name="tS0ControlData"></param>
        /// <param name="tS1ControlData"></param>
        /// <param name="tS2ControlData"></param>
        /// <param name="tS3ControlData"></param>
        /// <param name="tS4ControlData"></param>
        /// <param name="tS5ControlData"></param>
        /// <param name="tS6ControlData"></param>
        public TdScdmaTXDacRequest(TdScdmaBand rfBand,
                                            string channel,
                                           TdScdmaTimeSlots tSActivity,
                                           TdScdmaModulation modulation,
                                           ushort scrambleCode,
                                           ushort spreadingFactor,
                                           ushort syncUlId,
                                           ushort dataSize,
                                            ushort[] tS0ControlData,
                                            ushort[] tS1ControlData,
                                            ushort[] tS2ControlData,
                                            ushort[] tS3ControlData,
                                            ushort[] tS4ControlData,
                                            ushort[] tS5ControlData,
                                            ushort[] tS6ControlData)
            : base(rfBand, channel)
        {
            // Checked before anything is assigned: with dataSize 2, arrays of lengths 2, null and
            // 3 throw on the third, while lengths 2, 2 and null pass.
            CheckDataSize(dataSize, tS0ControlData, tS1ControlData, tS2ControlData, tS3ControlData, tS4ControlData, tS5ControlData, tS6ControlData);

            // DataSize is assigned directly; its setter does not look at the arrays, so later
            // changes made through properties are not checked again.
            DataSize = dataSize;
            Modulation = modulation;
            // ScrambleCode goes through RangeChecker, so a value outside 0 to 127 is checked here,
            // after DataSize and Modulation are already set.
            ScrambleCode = scrambleCode;
            SpreadingFactor = spreadingFactor;
            SyncUlId = syncUlId;
            TS0ControlData = tS0ControlData;
            TS1ControlData = tS1ControlData;
            TS2ControlData = tS2ControlData;
            TS3ControlData = tS3ControlData;
            TS4ControlData = tS4ControlData;
            TS5ControlData = tS5ControlData;
            TS6ControlData = tS6ControlData;
            // The activity mask is stored as given; a zero mask is accepted.
            TSActivity = tSActivity;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="strRFBand"></param>
        /// <param name="channel"></param>
        /// <param name="strTSActivity"></param>
        /// <param name="strModulation"></param>
        /// <param name="scrambleCode"></param>
        /// <param name="spreadingFactor"></param>
        /// <param name="syncUlId"></param>
        /// <param name="dataSize"></param>
        /// <param name="tS0ControlData"></param>
        /// <param name="tS1ControlData"></param>
        /// <param name="tS2ControlData"></param>
        /// <param name="tS3ControlData"></param>
        /// <param name="tS4ControlData"></param>
        /// <param name="tS5ControlData"></param>
        /// <param name="tS6ControlData"></param>
        public TdScdmaTXDacRequest(string strRFBand,
                                            string channel,
                                            string strTSActivity,
                                            string strModulation,
                                            ushort scrambleCode,
                                            ushort spreadingFactor,
                                            ushort syncUlId,
                                            ushort dataSize,
                                            ushort[] tS0ControlData,
                                            ushort[] tS1ControlData,
                                            ushort[] tS2ControlData,
                                            ushort[] tS3ControlData,
                                            ushort[] tS4ControlData,
                                            ushort[] tS5ControlData,
                                            ushort[] tS6ControlData)
            : base(strRFBand, channel)
        {
            // The same length check runs before any string conversion, so a length error is
            // reported before the text is parsed.
            CheckDataSize(dataSize, tS0ControlData, tS1ControlData, tS2ControlData, tS3ControlData, tS4ControlData, tS5ControlData, tS6ControlData);

            DataSize = dataSize;
            ScrambleCode = scrambleCode;
            SpreadingFactor = spreadingFactor;
            SyncUlId = syncUlId;
            TS0ControlData = tS0ControlData;
            TS1ControlData = tS1ControlData;
            TS2ControlData = tS2ControlData;
            TS3ControlData = tS3ControlData;
            TS4ControlData = tS4ControlData;
            TS5ControlData = tS5ControlData;
            TS6ControlData = tS6ControlData;

            // The text is converted only after the numeric fields and arrays are set; a failed
            // conversion throws an NtaBlockException that wraps the ArgumentException, and
            // TSActivity keeps its default.
            TdScdmaTimeSlots aTSActivity;
            try
            {
                aTSActivity = StringConversions.ConvertToTdScdmaTimeSlots(strTSActivity);
            }
            catch (ArgumentException e)
            {
                throw new NtaBlockException("String conversion failure", e);
            }
            TSActivity = aTSActivity;

            TdScdmaModulation aModulation;
            try
            {
                // Same pattern as the activity mask: only an ArgumentException is wrapped, and
                // other exception types pass up unchanged.
                aModulation = StringConversions.ConvertToTdScdmaModulation(strModulation);
            }
            catch (ArgumentException e)
            {
                throw new NtaBlockException("String conversion failure", e);
            }
            Modulation = aModulation;
        }
        #endregion

        /// <summary>
        /// Verifies that every given control data array holds DataSize values
        /// </summary>
        /// <param name="dataSize"></param>
        /// <param name="controlData"></param>
        private static void CheckDataSize(ushort dataSize, params ushort[][] controlData)
        {
            // params gathers the seven arrays into one array of arrays, so callers pass them as
            // separate arguments.
            foreach (ushort[] data in controlData)
            {
                // A null array is skipped, so a slot without data never fails; an empty array
                // fails unless dataSize is 0.
                if (data != null && data.Length != dataSize)
                {
                    throw new NtaBlockException("creating sub-block TdScdmaTXDacRequest: all data lengths must be equal DataSize.");
                }
            }
        }

        /// <summary>
        /// SubBlockType
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            // Fixed type tag that identifies this request among the sub-block types.
            get { return SubBlockType.TdScdmaTXDacRequest; }
        }

        /// <summary>
        /// Time Slots Activity Mask
        /// If activity = 0 then no activity should be made for this frame 
        /// but response will still be received.
        /// </summary>
        [Editor(typeof(FlagEnumUIEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        [PropertyOrder(3)]
        [Description("Activity in each time-slot as a mask representing all time-slots\r\n\nIf activity = 0 then no activity should be made for this frame but response will still be received.")]
        public TdScdmaTimeSlots TSActivity
        {
            get { return tSActivity; }
            set { tSActivity = value; }
        }

        /// <summary>
        /// Hidden from the grid; XmlSerializer writes the mask through this property under the
        /// element name TSActivity, because the enum property itself is XmlIgnore.
        /// </summary>
        [Browsable(false)]
        [XmlElement("TSActivity")]
        public short TSActivityAsInt16
        {
            // The cast to ushort and then to short keeps all 16 bits: a mask of 0x8001 (32769) is
            // written as -32767, and the setter reads it back as 0x8001.
            get { return (short)(ushort)tSActivity; }
            set { tSActivity = (TdScdmaTimeSlots)(ushort)value; }
        }

        /// <summary>
        /// Modulation Type
        /// </summary>
        [PropertyOrder(4)]
        [Description("Modulation Type")]
        public TdScdmaModulation Modulation
        {
            get { return modulation; }
            set { modulation = value; }
        }

        /// <summary>
        /// Scrambling Code
        /// Range : [0 ;127]
        /// </summary>
        [PropertyOrder(5)]
        [Description("TDSCDMA code [0; 127]")]
        public ushort ScrambleCode
        {
            get { return scrambleCode; }
            set
            {
                // If RangeChecker.Check throws for a value outside 0 to 127, the assignment below
                // never runs and the old code stays.
                RangeChecker.Check(value, 0, 127);
                scrambleCode = value;
            }
        }


        /// <summary>
        /// spreading factor (0=1, 1=2, 2=4, 3=8, 4=16)
        /// </summary>
        [PropertyOrder(6)]
        [Description("Spreading Factor\r\n\nspreading factor (0=1, 1=2, 2=4, 3=8, 4=16)\r")]
        public ushort SpreadingFactor
        {
            // Stored as a code, not as the factor itself: by the description, 3 means a spreading
            // factor of 8 (2 to the power 3); the setter accepts any value.
            get { return spreadingFactor; }
            set { spreadingFactor = value; }
        }

        /// <summary>
        /// Sync UL Id
        /// ID = {0...255}
        /// </summary>
        [PropertyOrder(7)]
        [Description("Sync UL ID\r\n\nID = {0...255}")]
        public ushort SyncUlId
        {
            // The setter accepts any ushort; the 0 to 255 range in the description is not enforced
            // here.
            get { return syncUlId; }
            set { syncUlId = value; }
        }

        /// <summary>
        /// Size of each TSx_DAC value in 16bit words(1=16bit, 2=32bit...)
        /// 
        /// </summary>
        [PropertyOrder(8)]
        [Description("Size of each TSx_DAC value in 16bit words(1=16bit, 2=32bit...)")]
        public ushort DataSize
        {
            // Counted in 16-bit words; the constructors compare each array's Length directly
            // against this number, so DataSize 2 needs arrays of exactly 2 elements.
            get { return dataSize; }
            set { dataSize = value; }
        }


        /// <summary>
        /// The grid opens this in a custom array editor; like the other slot arrays, its setter
        /// takes any length, including null.
        /// </summary>
        [PropertyOrder(9)]
        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        [Description("RF chipset vendor agreed content")]
        public ushort[] TS0ControlData
        {
            get { return tS0ControlData; }
            set { tS0ControlData = value; }
        }

        [PropertyOrder(10)]
        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        [Description("RF chipset vendor agreed content")]
        public ushort[] TS1ControlData
        {
            get { return tS1ControlData; }
            set { tS1ControlData = value; }
        }

        [PropertyOrder(11)]
        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        [Description("RF chipset vendor agreed content")]
        public ushort[] TS2ControlData
        {
            get { return tS2ControlData; }
            set { tS2ControlData = value; }
        }

        [PropertyOrder(12)]
        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        [Description("RF chipset vendor agreed content")]
        public ushort[] TS3ControlData
        {
            get { return tS3ControlData; }
            set { tS3ControlData = value; }
        }

        [PropertyOrder(13)]
        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        [Description("RF chipset vendor agreed content")]
        public ushort[] TS4ControlData
        {
            get { return tS4ControlData; }
            set { tS4ControlData = value; }
        }

        [PropertyOrder(14)]
        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        [Description("RF chipset vendor agreed content")]
        public ushort[] TS5ControlData
        {
            get { return tS5ControlData; }
            set { tS5ControlData = value; }
        }

        [PropertyOrder(15)]
        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        [Description("RF chipset vendor agreed content")]
        public ushort[] TS6ControlData
        {
            // Like TS0 to TS5, this setter does not run CheckDataSize.
            get { return tS6ControlData; }
            set { tS6ControlData = value; }
        }
    }
}
