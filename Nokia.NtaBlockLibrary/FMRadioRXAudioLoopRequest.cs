/*
 * Request sub-block that sets up an FM radio receive audio loop: antenna source, receive
 * frequency, per-step duration, output gain, output channel mask and mono/stereo mode. Every value
 * is stored as given, with no range checks, and is shown in a property grid ordered by
 * PropertyOrder through PropertySorter. The output channel has two views over one field: a flag
 * enum edited with FlagEnumUIEditor for the grid, and a plain ushort that XML serialization writes
 * instead.
 */
using System;

namespace Nokia.NtaBlockLibrary
{
    using Nokia.NtaBlockLibrary.UISupport;
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class FMRadioRXAudioLoopRequest : SubBlock, ISerializable
    {
        [NonSerialized()]
        private FMRadioRFSource rfSource;
        private uint frequency;

        private ushort time;

        private ushort outputGain;

        private AudioOutputChannel outputChannel;

        private FMRadioMode fm_mode;

        public FMRadioRXAudioLoopRequest()
        {
        }

        /// <summary>
        /// The stepTime argument becomes Time, and the ushort outputChannel is cast to the flag
        /// enum bit for bit, so undefined bits are kept rather than rejected.
        /// </summary>
        public FMRadioRXAudioLoopRequest(FMRadioRFSource rfSource, uint frequency, ushort stepTime, ushort outputGain, ushort outputChannel, FMRadioMode fm_mode)
        {
            RfSource = rfSource;
            Frequency = frequency;
            Time = stepTime;
            OutputGain = outputGain;
            OutputChannel = (AudioOutputChannel)outputChannel;
            FM_Mode = fm_mode;
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.FMRadioRXAudioLoopRequest;
            }
        }

        [PropertyOrder(1)]
        [Description("Source of antenna")]
        public FMRadioRFSource RfSource
        {
            get
            {
                return rfSource;
            }
            set
            {
                rfSource = value;
            }
        }

        /// <summary>
        /// Stored in kHz per the description, so 100500 means 100.5 MHz.
        /// </summary>
        [PropertyOrder(2)]
        [Description("RX Frequency [kHz]\r\n\nRange [0, 42949672.96] MHz\r\n")]
        public uint Frequency
        {
            get
            {
                return frequency;
            }
            set
            {
                frequency = value;
            }
        }


        /// <summary>
        /// XmlIgnore keeps the enum out of XML; OutputChannelUInt16 takes its place under the same
        /// element name.
        /// </summary>
        [PropertyOrder(3)]
        [Description("Output audio channel\r\n\nbit 0: Earpiece.\r\nbit 1: IHF L.\r\nbit 2: IHF R.\r\nbit 3: XEAR L.\r\nbit 4: XEAR R.\r\nbit 5: Hearing Aid Coil")]
        [Editor(typeof(FlagEnumUIEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        public AudioOutputChannel OutputChannel
        {
            get
            {
                return outputChannel;
            }
            set
            {
                outputChannel = value;
            }
        }

        /// <summary>
        /// Hidden from the grid and written to XML as the element OutputChannel; both accessors
        /// share outputChannel with OutputChannel. Selecting IHF L and IHF R (bits 1 and 2) gives
        /// 6, which is what the XML holds and what reading it back restores.
        /// </summary>
        [Browsable(false)]
        [XmlElement("OutputChannel")]
        public ushort OutputChannelUInt16
        {
            get
            {
                return (ushort)outputChannel;
            }
            set
            {
                outputChannel = (AudioOutputChannel)value;
            }
        }

        [PropertyOrder(4)]
        [Description("Gain setting of audio output")]
        public ushort OutputGain
        {
            get
            {
                return outputGain;
            }
            set
            {
                outputGain = value;
            }
        }

        /// <summary>
        /// Per the description, 0 means run until stopped, so the longest finite step is 65535 ms.
        /// </summary>
        [PropertyOrder(5)]
        [Description(" Duration of each step [ms]\r\n\nAvailable range [0, 65535] ms\r\nNote, 0 means infinite duration (until stopped)")]
        public ushort Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
            }
        }

        [Description("TEST_NTA_FM_RADIO_MODE_AUTO, TEST_NTA_FM_RADIO_MODE_MONO or TEST_NTA_FM_RADIO_MODE_STEREO")]
        [PropertyOrder(6)]
        public FMRadioMode FM_Mode
        {
            get
            {
                return fm_mode;
            }
            set
            {
                fm_mode = value;
            }
        }
    }
}
