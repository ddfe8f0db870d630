using System;
using System.Collections.Generic;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Measures the audio of a received FM radio signal at the given audio frequencies.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class FMRadioRXAudioMeasureRequest : SubBlock
    {
        /// <summary>
        /// Created with the object so NumOfAudioFrequencies works on a default instance; setting
        /// AudioFrequencies to null makes that count throw.
        /// </summary>
        private List<ushort> audioFrequencies = new List<ushort>();
        private FMRadioRFSource rfSource;
        private uint frequency;
        private ushort time;

        public FMRadioRXAudioMeasureRequest()
        {
        }

        /// <summary>
        /// PropertyOrder numbers, not declaration order, rank these for PropertySorter: RfSource,
        /// Frequency, Time, then the count and its list.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.FMRadioRXAudioMeasureRequest; }
        }

        /// <summary>
        /// Number of audio frequencies
        /// </summary>
        [PropertyOrder(4)]
        [Description("Number of audio frequencies")]
        public ushort NumOfAudioFrequencies
        {
            // Cast to ushort, so 65536 frequencies would read as 0.
            get { return (ushort)this.audioFrequencies.Count; }
        }

        /// <summary>
        /// Audio frequencies to measure in Hz
        /// </summary>
        [PropertyOrder(5)]
        [Description("Audio frequencies to measure in Hz")]
        public List<ushort> AudioFrequencies
        {
            get { return this.audioFrequencies; }
            set { this.audioFrequencies = value; }
        }

        /// <summary>
        /// RF source
        /// </summary>
        [PropertyOrder(1)]
        [Description("RF source")]
        public FMRadioRFSource RfSource
        {
            get { return this.rfSource; }
            set { this.rfSource = value; }
        }

        /// <summary>
        /// FM frequency in Hz
        /// </summary>
        [PropertyOrder(2)]
        [Description("FM frequency in Hz")]
        public uint Frequency
        {
            // As a uint in Hz this holds up to 4294967295 Hz; 100 MHz is stored as 100000000.
            get { return this.frequency; }
            set { this.frequency = value; }
        }

        /// <summary>
        /// Measurement time in ms
        /// </summary>
        [PropertyOrder(3)]
        [Description("Measurement time in ms")]
        public ushort Time
        {
            get { return this.time; }
            set { this.time = value; }
        }
    }
}
