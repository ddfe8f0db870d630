/*
 * Holds one audio signal as a channel, a frequency in hertz and a level, and renders it as a short
 * text line. It is the item type of the AudioPoints list in AudioSignalGenerateRequest.
 */
using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// One audio signal: frequency, level and channel.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public class AudioPoint
    {
        /// <summary>
        /// With the empty constructor, all three keep their zero values.
        /// </summary>
        private ushort audioFrequency;
        private ushort audioLevel;
        private AudioChannel channel;

        /// <summary>
        /// Empty constructor.
        /// </summary>
        public AudioPoint()
        {
        }

        /// <summary>
        /// Constructor using the given signal.
        /// </summary>
        /// <param name="channel">Audio channel.</param>
        /// <param name="frequency">Frequency [Hz].</param>
        /// <param name="level">Level.</param>
        public AudioPoint(AudioChannel channel, ushort frequency, ushort level)
        {
            this.Channel = channel;
            this.AudioFrequency = frequency;
            this.AudioLevel = level;
        }

        [PropertyOrder(1)]
        [Description("Audio channel")]
        public AudioChannel Channel
        {
            get { return this.channel; }
            set { this.channel = value; }
        }

        /// <summary>
        /// A ushort covers exactly the stated 0 to 65535 Hz range, so no range check is needed.
        /// </summary>
        [PropertyOrder(2)]
        [Description("Frequency [Hz]\r\n\nRange: [0; 65535] Hz")]
        public ushort AudioFrequency
        {
            get { return this.audioFrequency; }
            set { this.audioFrequency = value; }
        }

        [PropertyOrder(3)]
        [Description("Level")]
        public ushort AudioLevel
        {
            get { return this.audioLevel; }
            set { this.audioLevel = value; }
        }

        public override string ToString()
        {
            // Reads the fields directly. Frequency 1000 and level 50 give "<channel>, 1000 Hz,
            // level=50", with the channel written as its enum name.
            return String.Format("{0}, {1} Hz, level={2}", this.channel, this.audioFrequency, this.audioLevel);
        }
    }
}
