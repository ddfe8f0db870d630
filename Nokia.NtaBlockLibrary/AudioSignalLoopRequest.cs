using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class AudioSignalLoopRequest : SubBlock, ISerializable
    {
           
        #region Variable Declaration

        [NonSerialized]
        private AudioInputChannel inputChannel;
        private AudioOutputChannel outputChannel;
        private ushort outputGain;    
        private ushort time;

        #endregion
        #region Constructors

        public AudioSignalLoopRequest()
        {
        }

        /// <summary>
        /// The raw ushort masks are cast to the flag enums unchecked, so bits outside the defined
        /// members are kept unchanged.
        /// </summary>
        public AudioSignalLoopRequest(ushort inputChannel, ushort outputChannel, ushort outputGain, ushort time)
        {
            this.InputChannel = (AudioInputChannel)inputChannel;
            this.OutputChannel = (AudioOutputChannel)outputChannel;
            this.OutputGain = outputGain;
            this.Time = time;
        }
        #endregion
        #region Methods

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.AudioSignalLoopRequest; }
        }

        /// <summary>
        /// Edited as a bit mask through FlagEnumUIEditor, so several inputs can be chosen at once.
        /// Excluded from XML because InputChannelUInt16 carries the value there.
        /// </summary>
        [PropertyOrder(1)]
        [Editor(typeof(FlagEnumUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Input audio channel\r\n\n" +
                     "bit 0: Ref mic.\r\n" +
                     "bit 1: Headset mic.\r\n" +
                     "bit 2: Error mic.\r\n" +
                     "bit 3: AUX mic. 1\r\n" +
                     "bit 4: AUX mic. 2")]
        [XmlIgnore]
        public AudioInputChannel InputChannel
        {
            get { return this.inputChannel; }
            set { this.inputChannel = value; }
        }


        /// <summary>
        /// Numeric mirror of InputChannel used for XML and hidden from the grid. Both properties
        /// use the same field, so setting one changes the other.
        /// </summary>
        [XmlElement("InputChannel")]
        [Browsable(false)]
        public ushort InputChannelUInt16
        {
            get { return (ushort)(this.inputChannel); }
            set { this.inputChannel = (AudioInputChannel)(value); }
        }

        [XmlIgnore]
        [PropertyOrder(2)]
        [Description("Output audio channel\r\n\n" +
                     "bit 0: Earpiece.\r\n" +
                     "bit 1: IHF L.\r\n" +
                     "bit 2: IHF R.\r\n" +
                     "bit 3: XEAR L.\r\n" +
                     "bit 4: XEAR R.\r\n" +
                     "bit 5: Hearing Aid Coil")]
        [Editor(typeof(FlagEnumUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public AudioOutputChannel OutputChannel
        {
            get { return this.outputChannel; }
            set { this.outputChannel = value; }
        }

        /// <summary>
        /// Numeric mirror of OutputChannel for XML; it shares the field, so the two never disagree.
        /// </summary>
        [XmlElement("OutputChannel")]
        [Browsable(false)]
        public ushort OutputChannelUInt16
        {
            get { return (ushort)(this.outputChannel); }
            set { this.outputChannel = (AudioOutputChannel)(value); }
        }

        [PropertyOrder(3)]
        [Description("Gain setting of audio output")]
        public ushort OutputGain
        {
            get { return this.outputGain; }
            set { this.outputGain = value; }
        }

        /// <summary>
        /// 0 is a special value meaning the signal repeats until stopped, not a zero-length run.
        /// </summary>
        [PropertyOrder(4)]
        [Description("Time for block execution [ms]\r\n\n" +
                     "Range: [0; 65535] ms\r\n" +
                     "where 0 means infinite signal ( repeat until stopped)")]
        public ushort Time
        {
            get { return this.time; }
            set { this.time = value; }
        }
                
        #endregion
    }
}
