/*
 * Describes one request to play a recorded audio signal: the output channel and gain, how long to
 * play, the audio channel and the file location. Each setting is a plain field behind a property,
 * numbered 1 to 5 by PropertyOrder after the fixed SubBlockType at 0.
 */
using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Plays a recorded audio signal.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class AudioPlayRequest : SubBlock
    {
        /// <summary>
        /// All fields start at their type's zero value, so an untouched request has gain 0 and a
        /// play time of 0 ms.
        /// </summary>
        private AudioOutputChannel outputChannel;
        private ushort outputGain;
        private ushort time;
        private AudioChannel audioChannel;
        private AudioFileLocation fileLocation;

        public AudioPlayRequest()
        {
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            // Fixed per class and independent of the settings below.
            get { return SubBlockType.AudioPlayRequest; }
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
            // As a ushort, the longest play time is 65535 ms, about 65.5 seconds.
            get { return this.time; }
            set { this.time = value; }
        }

        /// <summary>
        /// Audio channel
        /// </summary>
        [PropertyOrder(4)]
        [Description("Audio channel")]
        public AudioChannel AudioChannel
        {
            get { return this.audioChannel; }
            set { this.audioChannel = value; }
        }

        /// <summary>
        /// Location of the file to play
        /// </summary>
        [PropertyOrder(5)]
        [Description("Location of the file to play")]
        public AudioFileLocation FileLocation
        {
            get { return this.fileLocation; }
            set { this.fileLocation = value; }
        }
    }
}
