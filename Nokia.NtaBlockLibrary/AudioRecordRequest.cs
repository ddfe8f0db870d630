/*
 * Describes one recording request: the input channel to record from, the recording time in
 * milliseconds, the audio channel and where the recorded file goes. It parallels AudioPlayRequest
 * but takes an input channel instead of an output channel and has no gain.
 */
using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Records an audio signal.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class AudioRecordRequest : SubBlock
    {
        /// <summary>
        /// All fields start at their zero values, so an unset request records for 0 ms.
        /// </summary>
        private AudioInputChannel source;
        private ushort time;
        private AudioChannel audioChannel;
        private AudioFileLocation fileLocation;

        public AudioRecordRequest()
        {
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            // Fixed per class and independent of the settings.
            get { return SubBlockType.AudioRecordRequest; }
        }

        /// <summary>
        /// Input channel
        /// </summary>
        [PropertyOrder(1)]
        [Description("Input channel")]
        public AudioInputChannel Source
        {
            get { return this.source; }
            set { this.source = value; }
        }

        /// <summary>
        /// Record time in ms
        /// </summary>
        [PropertyOrder(2)]
        [Description("Record time in ms")]
        public ushort Time
        {
            // As a ushort, the recording time is capped at 65535 ms, about 65.5 seconds.
            get { return this.time; }
            set { this.time = value; }
        }

        /// <summary>
        /// Audio channel
        /// </summary>
        [PropertyOrder(3)]
        [Description("Audio channel")]
        public AudioChannel AudioChannel
        {
            get { return this.audioChannel; }
            set { this.audioChannel = value; }
        }

        /// <summary>
        /// Location of the recorded file
        /// </summary>
        [PropertyOrder(4)]
        [Description("Location of the recorded file")]
        public AudioFileLocation FileLocation
        {
            get { return this.fileLocation; }
            set { this.fileLocation = value; }
        }
    }
}
