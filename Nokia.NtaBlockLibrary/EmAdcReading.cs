/*
 * Holds one ADC reading from an EM logical channel: the channel, a 16-bit filler and a 32-bit
 * result. Custom ISerializable members write and read the three fields under fixed string keys, so
 * the key names in GetObjectData and in the protected constructor must stay identical.
 * PropertySorter orders the fields for display.
 */
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;
using System;
using System.Runtime.Serialization;
namespace Nokia.NtaBlockLibrary
{
    [System.SerializableAttribute()]
    [TypeConverter(typeof(PropertySorter))]
    public class EmAdcReading : ISerializable
    {
        [NonSerializedAttribute()]
        EmAdcLogicalChannel adcLogicalChannel;

        short filler;
        int adcResult;

		public EmAdcReading()
		{
		}

        public EmAdcReading(EmAdcLogicalChannel logicalChannel, short filler, int adcResults)
		{
			this.ADCLogicalChannel = logicalChannel;
            this.Filler = filler;
			this.AdcResult = adcResults;
		}

		[Description("Logical channel ID of EM logical line\r\n\n")]
		[PropertyOrderAttribute(10)]
        public EmAdcLogicalChannel ADCLogicalChannel
		{
			get
			{
				return adcLogicalChannel;
			}
			set
			{
				adcLogicalChannel = value;
			}
		}

        /// <summary>
        /// Filler for transmitting as 4 byte.
        /// </summary>
		[PropertyOrderAttribute(20)]
		[Description("Filler")]
		public System.Int16 Filler
		{
			get
			{
				return filler;
			}
			set
			{
				filler = value;
			}
		}

		[PropertyOrderAttribute(30)]
		[Description("Test Result")]
		public System.Int32 AdcResult
		{
			get
			{
				return adcResult;
			}
			set
			{
				adcResult = value;
			}
		}

        #region ISerializable Members

        /// <summary>
        /// Writes each field under its own key; renaming a key here without the same change in the
        /// deserializing constructor makes the matching read throw.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("logicalChannel", adcLogicalChannel);
            info.AddValue("filler", filler);
            info.AddValue("adcResult", adcResult);
        }
        /// <summary>
        /// Rebuilds the reading from the keys written by GetObjectData, casting the stored channel
        /// back to its enum type.
        /// </summary>
        protected EmAdcReading(SerializationInfo info, StreamingContext context)
            
        {
            adcLogicalChannel = (EmAdcLogicalChannel)info.GetValue("logicalChannel", typeof (EmAdcLogicalChannel));
            filler = info.GetInt16("filler");
            adcResult = info.GetInt32("adcResult");
        }
        #endregion
    }
}
