using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing.Design;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Purpose: Perform signal measurement.
    /// Applicability: This block can be used to perform signal measurement (single input or stereo).
    /// Contents: This sub-block contains input channel to measure, frequencies to measure and also time for which the new signal wave form should be made.
    /// Reply: AudioSignalMeasureReply - Used to the reply with the frequency response and THD value.
    /// Note: It recalls lastly setup SoC & RF chip input path, i.e. AudioSigGenOutEnableRequest before this measurement.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class AudioSignalMeasureRequest : SubBlock, ISerializable
    {
        /// <summary>
        /// NonSerialized keeps the enum out of binary serialization. InputChannel is also
        /// XmlIgnore, so XML carries the channel only through InputChannelUInt16.
        /// </summary>
        [NonSerialized]
        AudioInputChannel inputChannel;
        List<ushort> frequencies = new List<ushort>();
        ushort time;

        public AudioSignalMeasureRequest()
        {
        }

        /// <summary>
        /// The raw ushort is cast to the flag enum without a check, so any bit combination is
        /// accepted. The frequency list is stored by reference.
        /// </summary>
        public AudioSignalMeasureRequest(ushort inputChannel, List<ushort> frequencies, ushort time)
        {
            InputChannel = (AudioInputChannel)inputChannel;
            Frequencies = frequencies;
            Time = time;
        }


        /// <summary>
        /// SubBlockType
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.AudioSignalMeasureRequest; }
        }
        /// <summary>
        /// Input audio channel
        /// </summary>
        [PropertyOrder(1)]
        [XmlIgnore]
        [Editor(typeof(FlagEnumUIEditor), typeof(UITypeEditor))]
        [Description("Input audio channel\r\n\nbit 0: Ref mic.\r\nbit 1: Headset mic.\r\nbit 2: Error mic.\r\nbit 3: AUX mic. 1\r\nbit 4: AUX mic. 2")]
        public AudioInputChannel InputChannel
        {
            get { return inputChannel; }
            set { inputChannel = value; }
        }

        /// <summary>
        /// Numeric XML form of InputChannel, hidden from the property grid. The value round-trips
        /// through the same cast in both directions.
        /// </summary>
        [Browsable(false)]
        [XmlElement("InputChannel")]
        public ushort InputChannelUInt16
        {
            get { return (ushort)inputChannel; }
            set { inputChannel = (AudioInputChannel)value; }
        }

        /// <summary>
        /// Read-only and derived from Frequencies, so it always matches the list. A null list makes
        /// this getter throw. Counts above 65535 wrap, so 65536 entries would read as 0.
        /// </summary>
        [PropertyOrder(2)]
        [Description("Number of frequencies to report")]
        public ushort NumberOfFrequencies
        {
            get { return (ushort)frequencies.Count; }
        }
        /// <summary>
        /// Descrete Frequencies to measure and report [Hz]
        /// Available range: [0; 65536] Hz.
        /// </summary>
        [PropertyOrder(3)]
        [Description("Descrete Frequencies to measure and report [Hz]\r\n\nAvailable range: [0; 65536] Hz.")]
        public List<ushort> Frequencies
        {
            get { return frequencies; }
            set { frequencies = value; }
        }
        /// <summary>
        /// Time for block execution [ms].
        /// Range: [0; 65535] ms.
        /// </summary>
        [PropertyOrder(4)]
        [Description("Time for block execution [ms]\r\n\nRange: [0; 65535] ms")]
        public ushort Time
        {
            get { return time; }
            set { time = value; }
        }
    }
}
