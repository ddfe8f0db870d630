using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;
using System.Collections.Generic;

namespace Nokia.NtaBlockLibrary
{
     #region AudioMultipleMicMeasureRequest (C:audio, 0x100C)
    
    /// <summary>
    /// Select input channel, sampling frequency and measurement time.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class AudioMultipleMicMeasureRequest : SubBlock, ISerializable
    {
        #region The private member variables the message includes

        /// <summary>
        /// <para>Resolution : ---</para>
        /// Input audio channel
        /// 
        /// bit 0: Ref mic.
        /// bit 1: Headset mic.
        /// bit 2: Error mic.
        /// bit 3: AUX mic. 1
        /// bit 4: AUX mic. 2
        /// </summary>
        [NonSerialized]
        private AudioInputChannel inputChannel;

        /// <summary>
        /// Time for block execution 
        /// 
        /// Unit of Measure = [ms] 
        /// Range: [0; 65535] ms 
        /// </summary>
        private ushort time;

        /// <summary>
        /// Descrete Frequencies to measure and report [Hz]
        /// 
        /// Available range: [0; 65536] Hz.
        /// </summary>
        private List<ushort> frequencies = new List<ushort>();
        #endregion

        /// <summary>
        /// Empty constructor so item can be created in Nokia Call Processor.
        /// </summary>
        public AudioMultipleMicMeasureRequest()
        {
        }

        ///<summary>
        /// Constructor for use by NCP programmers.  Sets all properties to valid and necessary values.
        ///</summary>
        public AudioMultipleMicMeasureRequest(ushort inputChannel,
                                              List<ushort> frequencies,
                                              ushort time)
        {
            // The raw value is cast without any check, so bits beyond the five listed mic bits are
            // kept as they are.
            this.InputChannel = (AudioInputChannel)inputChannel;
            // Keeps the caller's list itself, so later changes to that list show up here. It must
            // not be null, because NumberOfFrequencies reads its Count.
            this.Frequencies = frequencies;
            this.Time = time;
        }
        
        /// <summary>
        /// The type of sub-block.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            // Fixed per class; it is what identifies this sub-block as the multiple-mic measure
            // request.
            get { return SubBlockType.AudioMultipleMicMeasureRequest; }
        }



        /// <summary>
        /// Input audio channel
        /// 
        /// bit 0: Ref mic.
        /// bit 1: Headset mic.
        /// bit 2: Error mic.
        /// bit 3: AUX mic. 1
        /// bit 4: AUX mic. 2
        /// </summary>
        [PropertyOrder(1)]
        [Description("Input audio channel\r\n\n" +
                     "bit 0: Ref mic.\r\n" +
                     "bit 1: Headset mic.\r\n" + 
                     "bit 2: Error mic.\r\n" + 
                     "bit 3: AUX mic. 1\r\n" + 
                     "bit 4: AUX mic. 2")]
        [Editor(typeof(FlagEnumUIEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        public AudioInputChannel InputChannel
        {
            get { return inputChannel; }
            set { inputChannel = value; }
        }
        /// <summary>
        /// InputChannel is XmlIgnore, so this property carries the flags to XML as a plain number.
        /// For example, Ref mic plus Error mic (bits 0 and 2) is written as 5. It is hidden from
        /// the property grid.
        /// </summary>
        [Browsable(false)]
        [XmlElement("InputChannel")]
        public UInt16 InputChannelUInt16
        {
            get { return (UInt16)inputChannel; }
            set { inputChannel = (AudioInputChannel)value; }
        }


        /// <summary>
        /// Specifies the number of frequencies.
        ///
        /// Unit of Measure = [1]  ; 
        /// Range: [0; 16]
        /// </summary>
        [PropertyOrder(2)]
        [Description("Number of frequencies to report, Range [0;16]")]
        public ushort NumberOfFrequencies
        {
            // Computed from the list on every read rather than stored, so it always matches
            // Frequencies.
            get { return (ushort)frequencies.Count; }
        }

        /// <summary>
        /// Descrete Frequencies to measure and report [Hz]
        /// 
        /// Available range: [0; 65536] Hz.
        /// </summary>

        [PropertyOrder(3)]
        [Description("Descrete Frequencies to measure and report [Hz]\r\n\n" +
                     "Available range: [0; 65536] Hz.")]
        public List<ushort> Frequencies
        {
            get { return frequencies; }
            // Replaces the whole list without copying or checking it.
            set { frequencies = value; }
        }

        /// <summary>
        /// Time for block execution 
        /// 
        /// Unit of Measure = [ms] 
        /// Range: [0; 65535] ms 
        /// </summary>
        [PropertyOrder(4)]
        [Description("Time for block execution [ms]\r\n\n" +
                     "Unit of Measure = [ms] "+ 
                     " ; Range: [0; 65535] ms")]
        public ushort Time
        {
            get { return time; }
            // Any ushort value fits the [0; 65535] ms range, so the setter needs no check.
            set { time = value; }
        }


    }

    #endregion
}
