//AudioMeasList.cs

using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Marked Serializable and implementing ISerializable, so binary formatters call GetObjectData
    /// to write the object and the protected constructor to rebuild it, instead of copying fields
    /// one by one.
    /// </summary>
    [Serializable]
    public class AudioMeasList : System.Runtime.Serialization.ISerializable
    {

        /// <summary>
        /// Because the class supplies its own GetObjectData, this NonSerialized marker does not
        /// stop mic from being written: GetObjectData stores it under "mic" and the protected
        /// constructor reads it back.
        /// </summary>
        [NonSerialized]
        private AudioInputChannel mic;
        private List<AudioPoint> audioPoints = new List<AudioPoint>();

        public AudioMeasList()
        {
        }

        /// <summary>
        /// The keys "mic" and "audioPoints" must match those written in GetObjectData; if one side
        /// is renamed, GetValue cannot find the entry and throws.
        /// </summary>
        protected AudioMeasList(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            mic = (AudioInputChannel)info.GetValue("mic", typeof(AudioInputChannel));
            audioPoints = (List<AudioPoint>)info.GetValue("audioPoints", typeof(List<AudioPoint>));
        }

        /// <summary>
        /// The mic bitmap arrives as a raw ushort and is cast to AudioInputChannel without checking
        /// which bits are defined; for example, 3 keeps bits 0 and 1 set.
        /// </summary>
        public AudioMeasList(ushort mic, List<AudioPoint> audioPoints)
        {
            this.Mic = (AudioInputChannel)mic;
            this.AudioPoints = audioPoints;
        }

        #region properties

        /// <summary>
        /// Input audio channel
        /// </summary>
        /// <value>Flag enum</value>
        [PropertyOrder(10)]
        [XmlIgnore]
        [Editor(typeof(FlagEnumUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Input audio channel bitmap")]
        public AudioInputChannel Mic
        {
            get { return mic; }
            set { mic = value; }
        }

        /// <summary>
        ///XmlSerialize to get Mic Value.
        /// </summary>
        /// <value>ushort.</value>
        [XmlElement("Mic")]
        [Browsable(false)]
        public ushort MicUInt16
        {
            // Numeric shadow of Mic for XmlSerializer: Mic is XmlIgnore, so the flags travel as a
            // number in a Mic element; bits 0 and 2 set are written as 5.
            get { return (ushort)mic; }
            set { mic = (AudioInputChannel)value; }
        }

        /// <summary>
        /// Amount of audio signals 16.
        /// </summary>
        /// <value>ushort.</value>
        [Description("Amount of audio signals, Range [0,16]")]
        [PropertyOrder(20)]
        public ushort AmountOfSignals
        {
            // Derived from the list rather than stored, so it always matches AudioPoints; it
            // throws if AudioPoints was set to null, and the 16 limit is not applied.
            get { return (ushort)audioPoints.Count;  }
           
        }

        /// <summary>
        /// Audio point the list
        /// </summary>
        [PropertyOrder(30)]
        [Description("Frequency and audio Level,")]
        public List<AudioPoint> AudioPoints
        {
            get { return audioPoints; }
            set { audioPoints = value; }
        }
        #endregion

        /// <summary>
        /// Gets the object data.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("mic", mic);
            info.AddValue("audioPoints", audioPoints);
        }
        
    }

}
