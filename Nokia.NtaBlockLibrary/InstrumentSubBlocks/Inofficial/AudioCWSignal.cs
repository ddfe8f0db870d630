/*
 * Instrument extension describing an AudioCW signal by frequency offset and amplitude, shown in a
 * property grid ordered by PropertySorter.
 */
namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks.Inofficial
{
    using Nokia.NtaBlockLibrary.UISupport;
    using System.ComponentModel;

    [TypeConverter(typeof(PropertySorter))]
    public class AudioCWSignal : InstrumentExtension
    {
        /// <summary>
        /// Starts as NaN rather than 0, so an unset frequency can be told apart from a real 0 Hz
        /// offset; test it with double.IsNaN, because NaN == NaN is false.
        /// </summary>
        double frequency = double.NaN;
        private double amplitude;
        public AudioCWSignal()
        {
        }

        [Description("Frequency offset given in Hz.")]
        [Category("Basic")]
        [PropertyOrder(1)]
        public double Frequency
        {
            get
            {
                return this.frequency;
            }
            set
            {
                this.frequency = value;
            }
        }

        [PropertyOrder(2)]
        public double Amplitude
        {
            get
            {
                return this.amplitude;
            }
            set
            {
                this.amplitude = value;
            }
        }

        /// <summary>
        /// Returns fixed text, independent of the frequency and amplitude values.
        /// </summary>
        public override string ToString()
        {
            return "AudioCWSignal";
        }

        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get
            {
                return InstrumentExtensionType.AudioCWSignal;
            }
        }
    }
}
