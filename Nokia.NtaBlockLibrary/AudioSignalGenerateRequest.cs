/*
 * Describes a signal-generation request: an output channel, gain and play time, plus a list of
 * AudioPoint entries that each give a channel, frequency and level. The point count is not stored
 * but read from the list, so it follows the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Generates an audio signal of the given audio points.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class AudioSignalGenerateRequest : SubBlock
    {
        /// <summary>
        /// Starts empty, so NumberOfAudioPoints reads 0 for a new request. The setter stores the
        /// given list itself, and a null list makes the count throw.
        /// </summary>
        private List<AudioPoint> audioPoints = new List<AudioPoint>();
        private AudioOutputChannel outputChannel;
        private ushort outputGain;
        private ushort time;

        public AudioSignalGenerateRequest()
        {
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.AudioSignalGenerateRequest; }
        }

        /// <summary>
        /// Number of audio points
        /// </summary>
        [PropertyOrder(4)]
        [Description("Number of audio points")]
        public ushort NumberOfAudioPoints
        {
            // The cast to ushort keeps only the low 16 bits, so 65536 points would read as 0.
            get { return (ushort)this.audioPoints.Count; }
        }

        /// <summary>
        /// Frequencies, levels and channels of the generated signal
        /// </summary>
        [PropertyOrder(5)]
        [Description("Frequencies, levels and channels of the generated signal")]
        [Editor(typeof(CustomCollectionEditor), typeof(UITypeEditor))]
        public List<AudioPoint> AudioPoints
        {
            // PropertyOrder 5 places this list after the three output settings numbered 1 to 3,
            // even though it is declared before them.
            get { return this.audioPoints; }
            set { this.audioPoints = value; }
        }

        /// <summary>
        /// Output channel
        /// </summary>
        [PropertyOrder(1)]
        [Description("Output channel")]
        public AudioOutputChannel OutputChannel
        {
            get { return this.outputChannel; }
            set { this.outputChannel = value; }
        }

        /// <summary>
        /// Output gain
        /// </summary>
        [PropertyOrder(2)]
        [Description("Output gain")]
        public ushort OutputGain
        {
            get { return this.outputGain; }
            set { this.outputGain = value; }
        }

        /// <summary>
        /// Play time in ms
        /// </summary>
        [PropertyOrder(3)]
        [Description("Play time in ms")]
        public ushort Time
        {
            get { return this.time; }
            set { this.time = value; }
        }
    }
}
