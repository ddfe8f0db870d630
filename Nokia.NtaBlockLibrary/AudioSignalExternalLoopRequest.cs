//AudioSignalExternalLoopRequest.cs

using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// The PropertySorter type converter uses the PropertyOrder numbers below to set the order in
    /// which properties appear in a property grid.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class AudioSignalExternalLoopRequest : SubBlock, System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// NonSerialized excludes inputChannel only from field-by-field binary serialization; XML
        /// output carries it through InputChannelUInt16 instead.
        /// </summary>
        [NonSerialized]
        private AudioInputChannel inputChannel;

        private AudioOutputChannel outputChannel;
        private ushort outputGain;
       
        private ushort time;

        /// <summary>
        /// Starts as an empty list, so NumberOfAudioPoints reads 0 on a default-constructed request
        /// instead of failing.
        /// </summary>
        private List<AudioPoint> audioPoints = new List<AudioPoint>();

        public AudioSignalExternalLoopRequest()
        {
        }
        /// <summary>
        ///  Constructor for channel, gain, time and audio point parameters
        /// </summary>
        /// <param name="inputChannel"></param>
        /// <param name="outputChannel"></param>
        /// <param name="outputGain"></param>
        /// <param name="time"></param>
        /// <param name="audioPoints"></param>
        public AudioSignalExternalLoopRequest(ushort inputChannel, ushort outputChannel, ushort outputGain, ushort time,
            List<AudioPoint> audioPoints)
        {
            // Raw ushort bitmaps are cast straight to the flag enums with no range check; an
            // inputChannel of 3 keeps bits 0 and 1, which the InputChannel description lists as
            // Ref mic and Headset mic.
            InputChannel = (AudioInputChannel)inputChannel;
            OutputChannel = (AudioOutputChannel)outputChannel;
            OutputGain = outputGain;
            Time = time;
            // Stores the caller's list reference, so later changes to that list show up in
            // AudioPoints and NumberOfAudioPoints.
            AudioPoints = audioPoints;
        }

        #region properties

        /// <summary>
        /// Fixed tag identifying this block type; order 0 places it ahead of the editable settings.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.AudioSignalExternalLoopRequest; }
        }

        /// <summary>
        /// Input audio channel. 
        /// </summary>
        /// <value>Flag enum</value>
        [PropertyOrder(1)]
        [Description("Input audio channel\r\n\n" + 
                    "bit 0: Ref mic.\r\n" + 
                    "bit 1: Headset mic.\r\n" + 
                    "bit 2: Error mic.\r\n" + 
                    "bit 3: AUX mic. 1\r\n" + 
                    "bit 4: AUX mic. 2")]
        [Editor(typeof(FlagEnumUIEditor), typeof(System.Drawing.Design.UITypeEditor))]       
        [XmlIgnore]
        public AudioInputChannel InputChannel
        {
            get { return inputChannel; }
            set { inputChannel = value; }
        }

        /// <summary>
        /// XmlSerialize to get Mic Value.
        /// </summary>
        /// <value>ushort.</value>
        [XmlElement("InputChannel")]
        [Browsable(false)]
        public ushort InputChannelUInt16
        {
            // XmlSerializer writes this number in an InputChannel element because the enum
            // property is XmlIgnore; on reading, any value is cast back, including undefined bits.
            get { return (ushort)inputChannel; }
            set { inputChannel = (AudioInputChannel)value; }
        }

        /// <summary>
        /// Output audio channel
        /// </summary>
        /// <value>Flag enum</value>
        [PropertyOrder(2)]
        [Editor(typeof(FlagEnumUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Output audio channel\r\n\n" +
                    "bit 0: Earpiece.\r\n" +
                    "bit 1: IHF L.\r\n" +
                    "bit 2: IHF R.\r\n" +
                    "bit 3: XEAR L.\r\n" + 
                    "bit 4: XEAR R.\r\n" + 
                    "bit 5: Hearing Aid Coil")]
        [XmlIgnore]
        public AudioOutputChannel OutputChannel
        {
            get { return outputChannel; }
            set { outputChannel = value; }
        }

        /// <summary>
        /// XmlSerialize to get OutputChannel Value.
        /// </summary>
        /// <value>ushort.</value>
        [XmlElement("OutputChannel")]
        [Browsable(false)]
        public ushort OutputChannelUInt16
        {
            // The output bitmap uses the same numeric shadow: Earpiece plus IHF R (bits 0 and 2)
            // is written as 5.
            get { return (ushort)outputChannel; }
            set { outputChannel = (AudioOutputChannel)value; }
        }

        /// <summary>
        /// Gain setting of audio output
        /// </summary>
        [Description("Gain setting of audio output")]
        [PropertyOrder(3)]
        public ushort OutputGain
        {
            get { return outputGain; }
            set { outputGain = value; }
        }

        /// <summary>
        /// Time for block execution
        /// </summary>
        [PropertyOrder(4)]
        [Description("Time for block execution [ms]\r\n\n" +
                     "Range: [0; 65535] ms\r\n" +
                     "where 0 means infinite signal ( repeat until stopped)")]
        public ushort Time
        {
            get { return time; }
            set { time = value; }
        }

        /// <summary>
        /// number of frequencies measured [100]
        /// </summary>
        [PropertyOrder(5)]
        [Description("Number of frequencies measured, Range = [1;100]")]
        public ushort NumberOfAudioPoints
        {
            // Computed from AudioPoints.Count and cast to ushort; a null AudioPoints makes this
            // getter throw, and the [1;100] range in the description is not applied here.
            get { return (ushort)audioPoints.Count; }
        }

        /// <summary>
        /// The setter replaces the whole list, null included, and the point count follows whatever
        /// list is current.
        /// </summary>
        [Description("Information for the contents of the individual audio point.")]
        [PropertyOrder(6)]
        public List<AudioPoint> AudioPoints
        {
            get { return audioPoints; }
            set { audioPoints = value; }
        }
        #endregion
    }


}
