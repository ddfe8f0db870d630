/*
 * Instrument extension that sets up a continuous-wave source for a receive test: a frequency
 * offset from the frequency of the sub-block it is attached to, an optional level, and an optional
 * duration override with its unit. Unset values are marked rather than zeroed: the offset starts
 * as NaN and the level and duration as null, and the shorter constructors pass null for whatever
 * they omit.
 */
using System;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
    public class RXCW : InstrumentExtension
    {
        public enum DurationUnit {SymbolTime, FrameTime, MilliSecond }

        /// <summary>
        /// NaN means no offset given; test it with double.IsNaN, since NaN compares unequal to
        /// everything, itself included.
        /// </summary>
        private double frequencyOffset = double.NaN;
        private short? level = null;
        private uint? duration = null;
        /// <summary>
        /// No constructor sets this, so it starts at SymbolTime, the first enum member.
        /// </summary>
        private DurationUnit  unitOfDurration;

        public RXCW() { }
        /// <summary>
        /// The duration parameter is ushort? while the property is uint?, so it widens without loss
        /// and a null argument stays null.
        /// </summary>
        public RXCW(double frequencyOffset, Int16? level, ushort? duration)
        {
            FrequencyOffset = frequencyOffset;
            Level = level;
            Duration = duration;
        }
 
        public RXCW(double frequencyOffset, Int16? level) : this(frequencyOffset, level, null) { }
        public RXCW(double frequencyOffset) : this(frequencyOffset, null, null) { }

        [PropertyOrder(0)]
        public override Nokia.NtaBlockLibrary.InstrumentSubBlocks.InstrumentExtensionType InstrumentExtentionType
        {
            get { return Nokia.NtaBlockLibrary.InstrumentSubBlocks.InstrumentExtensionType.RXCW; }
        }

        [PropertyOrder(1)]
        [System.ComponentModel.Description("Frquency Offset in Hz.   \r\n" +
                                           "Used as frequency offset to the frequency given in the Sub block it is attached to. \r\n" +
                                           "Depending on Sub block type to which the extension is attached.\r\n")]
        public double FrequencyOffset
        {
            get { return frequencyOffset; }
            set { frequencyOffset = value; }
        }


        [PropertyOrder(2)]
        [System.ComponentModel.Description("Used for setting up the instrument RF Level.  \r\n" +
                                           "Given level will be applied at the device input. \r")]
        [System.ComponentModel.TypeConverter(typeof(Q8dBmTypeConverter))]
        public Int16? Level
        {
            get { return level; }
            set { level = value; }
        }


        [System.ComponentModel.Description("Used for selecting in what units the Duration is given in.")]
        [PropertyOrder(3)]
        public DurationUnit UnitOfDurration
        {
            get { return unitOfDurration; }
            set { unitOfDurration = value; }
        }


        [PropertyOrder(4)]
        [System.ComponentModel.Description("Used to override the time given by the sub block so the instrument " +
                                           "provides a longer or shorter signal than the device is informed of.")]
        public uint? Duration
        {
            get { return duration; }
            set { duration = value; }
        }

    }

}
