using System;
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    [TypeConverter(typeof(PropertySorter))]
    public class TXPowerMeasure : InstrumentExtension
    {
        #region Variable Declaration
        /// <summary>
        /// NaN means "not set". Test it with double.IsNaN, because NaN never compares equal to
        /// itself.
        /// </summary>
        private double expectedLevel = Double.NaN;

        /// <summary>
        /// Null leaves the slot timing unset, which is the case the property descriptions give
        /// defaults for.
        /// </summary>
        private ushort? slotOffsetTime = null;
        private ushort? slotMeasureTime = null;
        /// <summary>
        /// Empty instead of null, so results can be enumerated before any measurement fills them.
        /// </summary>
        private double[] power = new double[0];

        private string blockSlot;


        #endregion

        #region Constructure

        public TXPowerMeasure()
        {

        }
        /// <summary>
        /// Instantiates a Tx power measure sub block
        /// </summary>
        /// <param name="expectedLevel">Used to determine instrument RX gain setting and trigger level.</param>
        /// <param name="blockSlot">Used to identify which slots of the signal should be measured or if the measurement is on 
        /// multiple sub blocks</param>
        /// <param name="slotMeasureTime">Used to identify parts of slot measured</param>
        /// <param name="slotOffsetTime">Used to identify parts of the slot not measured. Depending on Sub block type to which the extension is attached.</param>
        public TXPowerMeasure(double expectedLevel, string blockSlot, ushort? slotMeasureTime, ushort? slotOffsetTime)
        {
            ExpectedLevel = expectedLevel;
            BlockSlot = blockSlot;
            SlotMeasureTime = slotMeasureTime;
            SlotOffsetTime = slotOffsetTime;
        }

        /// <summary>
        /// Each shorter overload chains into the full constructor and passes null for what it
        /// omits; for example, TXPowerMeasure(-10) leaves blockSlot and both times null.
        /// </summary>
        public TXPowerMeasure(double expectedLevel, string blockSlot, ushort? slotMeasureTime)
            : this(expectedLevel, blockSlot, slotMeasureTime, null) { }

        public TXPowerMeasure(double expectedLevel, string blockSlot)
            : this(expectedLevel, blockSlot, null) { }

        public TXPowerMeasure(double expectedLevel)
            : this(expectedLevel, null) { }



        #endregion

        #region Properties

        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get { return InstrumentExtensionType.TXPowerMeasure; }
        }

        [PropertyOrder(1)]
        [Description("Used to identify which slots of the signal should be measured or if the measurement is on multiple sub blocks")]
        public string BlockSlot
        {
            get { return blockSlot; }
            set { blockSlot = value; }
        }

        [PropertyOrder(2)]
        [Description("Used to determine instrument RX gain setting and trigger level.")]
        public double ExpectedLevel
        {
            get { return this.expectedLevel; }
            set { this.expectedLevel = value; }
        }

        /// <summary>
        /// The unit depends on the parent sub-block's technology: symbols, chips or samples. For
        /// GSM, 49.33 symbols is about 182.15 µs.
        /// </summary>
        [PropertyOrder(3)]
        [Description("Used to identify parts of the slot not measured. Depending on Sub block type to which the extension is attached.\r\n" +
                     "Define in symbols (GSM), chip(Wcdma, Cdma, Tdscdma) or samples (LTE). Do not set when you are not sure about your doing.\r\n" +
                    "Default Values : GSM 49.33 symbols(~182.15μs), WCDMA 0.0375 of step duration," +
                                                   "TDSCDMA 100 μs , LTE FDD 0.1 of Step Duration, LTE TDD 100 μs, " +
                                                   "CDMA2K 0.25 of step duration")]
        public ushort? SlotOffsetTime
        {
            get { return this.slotOffsetTime; }
            set { this.slotOffsetTime = value; }
        }

        [PropertyOrder(4)]
        [Description("Used to identify parts of slot measured." +
                      "Depending on Sub block type to which the extension is attached.\r\n" +
                      "Define in symbols (GSM), chip(Wcdma, Cdma, Tdscdma) or samples (LTE). Do not set when you are not sure about your doing.\r\n" +
                      "Default Values : GSM 49.33 symbols (~182.15μs), WCDMA 0.925 of step duration, " +
                                                      "TDSCDMA 500 μs," +
                                                      "LTE FDD 0.8 of StepDuration," +
                                                      "LTE TDD 800 μs," +
                                                      "CDMA2K 0.5 of step duration")]
        public ushort? SlotMeasureTime
        {
            get { return this.slotMeasureTime; }
            set { this.slotMeasureTime = value; }
        }

        /// <summary>
        /// Hidden from the grid. The setter accepts null, which replaces the empty default.
        /// </summary>
        [Browsable(false)]
        public double[] Power
        {
            get { return this.power; }
            set { this.power = value; }
        }

        #endregion       

    }
}
