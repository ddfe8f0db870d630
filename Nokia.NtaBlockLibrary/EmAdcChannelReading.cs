using System;
using Nokia.NtaBlockLibrary.TranslationSupport;
using Nokia.NtaBlockLibrary.UISupport;
using Nokia.NtaBlockLibrary.Utility;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Nokia.NtaBlockLibrary
{
    /// <summary> 
    /// A class containing information about EM ADC channel reading
    /// </summary> 
    [TypeConverter(typeof(PropertySorter))]
    [Serializable]
    public class EmAdcChannelReading : System.Runtime.Serialization.ISerializable
    {
        #region Private Fields

        /// <summary>
        /// Because the class implements ISerializable, GetObjectData decides what is written, and
        /// it does write this field explicitly despite the NonSerialized attribute.
        /// </summary>
        [NonSerialized]
        private EmAdcLogicalChannel adcLogicalChannel;
        private UInt16 numOfAverages;

        #endregion

        /// <summary>
        /// Initializes an empty instance of EmAdcChannelReading.
        /// </summary>
        public EmAdcChannelReading()
        {
        }

        /// <summary>
        /// Initializes an instance of EmAdcChannelReading with a specified logical channel and the specified number of averages.
        /// </summary>
        /// <param name="logicalChannel">EM ADC logical channel.</param>
        /// <param name="numOfAverages">The number of measurements to average for the selected channel.</param>
        public EmAdcChannelReading(EmAdcLogicalChannel logicalChannel, UInt16 numOfAverages)
        {
            ADCLogicalChannel = logicalChannel;
            // Zero is accepted here; no minimum number of averages is enforced.
            NumOfAverages = numOfAverages;
        }

        #region Public properties
        /// <summary> 
        /// Logical channel ID of EM logical line
        /// </summary> 
        [PropertyOrder(10)]
        [Description("Logical channel ID of EM logical line\r\n\n")]
        public EmAdcLogicalChannel ADCLogicalChannel
        {
            get { return adcLogicalChannel; }
            set { adcLogicalChannel = value; }
        }
        /// <summary> 
        /// Number of measurements to perform then to average for particular channel
        /// </summary> 
        [PropertyOrder(20)]
        [Description("Number of measurements to perform then to average for particular channel")]
        public UInt16 NumOfAverages
        {
            get { return numOfAverages; }
            set { numOfAverages = value; }
        }

        #endregion

        #region Methods

        /// <summary> 
        /// Gets object data
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // These key names are the serialized format. They must match the names read in the
            // protected constructor, or data written earlier cannot be read back.
            info.AddValue("logicalChannel", adcLogicalChannel);
            info.AddValue("numAverages", numOfAverages);
        }

        protected EmAdcChannelReading(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The formatter calls this during deserialization. The channel comes back through
            // GetValue and a cast, the count through GetUInt16, matching the types written in
            // GetObjectData.
            adcLogicalChannel = (EmAdcLogicalChannel)info.GetValue("logicalChannel", typeof(EmAdcLogicalChannel));
            numOfAverages = info.GetUInt16("numAverages");
        }
        #endregion
    }
}
