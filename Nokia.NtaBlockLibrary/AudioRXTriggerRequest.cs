/*
 * Describes an audio receive trigger request: which input microphones to use, the signal to look
 * for as an AudioPoint, and a timeout in ms. The channel set is a flag enum that a flag editor
 * changes in the property grid. XML serialization skips that enum and writes the same bits as a
 * plain UInt16 under the element name InputChannel.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
    [TypeConverter(typeof(UISupport.PropertySorter))]
    [Serializable]
    public sealed class AudioRXTriggerRequest : SubBlock, ISerializable
    {
        /// <summary>
        /// returns a new audio RX trigger request
        /// </summary>
        public AudioRXTriggerRequest()
        {
        }

        /// <summary>
        /// returns a new audio RX trigger request
        /// </summary>
        /// <param name="inputChannel"></param>
        /// <param name="timeout"></param>
        /// <param name="audioPointTrigger"></param>
        public AudioRXTriggerRequest(UInt16 inputChannel, UInt16 timeout, AudioPoint audioPointTrigger)
		{
            // The raw UInt16 is cast straight to the flag enum without a check, so any bits beyond
            // the five described are kept as they are.
            this.InputChannel = (AudioInputChannel)inputChannel;
			this.Timeout = timeout;
            this.AudioPointTrigger = audioPointTrigger;
		}
		
		/// <summary>
		/// value of the subblock type
		/// </summary>
        [UISupport.PropertyOrder(0)]
        public override SubBlockType SubBlockType
		{
			get
			{
                return SubBlockType.AudioRXTriggerRequest;
			}
		}

        /// <summary>
        /// Each set bit selects one input; for example, 0x0003 selects bits 0 and 1, the reference
        /// and headset microphones.
        /// </summary>
        [Description("Input audio channel" +
                "\r\n\n" +
                "bit 0: Ref mic." + "\r\n" +
                "bit 1: Headset mic." + "\r\n" +
                "bit 2: Error mic." + "\r\n" +
                "bit 3: AUX mic. 1" + "\r\n" +
                "bit 4: AUX mic. 2"
                )]
        [XmlIgnore]
        [UISupport.PropertyOrder(1)]
        [Editor(typeof(UISupport.FlagEnumUIEditor), typeof(UITypeEditor))]
        public AudioInputChannel InputChannel
        {
            get { return this.inputChannel; }
            set { this.inputChannel = value; }
        }

        /// <summary>
        /// This is the same field as InputChannel, seen as its number. It is hidden from the grid
        /// and written as the XML element InputChannel, so a saved 5 reloads as bits 0 and 2.
        /// </summary>
        [XmlElement("InputChannel")]
        [Browsable(false)]
        public UInt16 InputChannelUInt16
        {
            get { return (UInt16)this.inputChannel; }
            set { this.inputChannel = (AudioInputChannel)value; }
        }

        /// <summary>
		/// value of the signal to find
		/// </summary>
        [Description("Signal to find")]
        [UISupport.PropertyOrder(2)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public AudioPoint AudioPointTrigger
		{
			get{return this.audioPointTrigger;}
            set { this.audioPointTrigger = value; }
		}

        /// <summary>
        /// value for the timeout
        /// </summary>
        [Description("Timeout [ms]" +
                "\r\n\n" +
                "Unit of measure: [ms]" + "\r\n" +
                "Range: [0; 65535] ms")]
        [UISupport.PropertyOrder(3)]
        public UInt16 Timeout
		{
			get{return this.timeout;}
            set { this.timeout = value; }
		}

        [NonSerialized]
        private AudioInputChannel inputChannel;
        private UInt16 timeout;
        /// <summary>
        /// The field starts as a new AudioPoint, so the grid and XML see an object before any
        /// trigger is assigned; the setter can still replace it with null.
        /// </summary>
        private AudioPoint audioPointTrigger = new AudioPoint();
    }
}
