/*
 * Describes a GPS request that measures satellite signal CNO from an FFT sample count, an FFT
 * count and a step duration. Both counts start at their defaults, 32 and 10, and their setters
 * reject zero. The serialization path lets the SubBlock base handle its own data first, then
 * writes and reads all three fields under string keys.
 */
using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;
using System.Runtime.Serialization;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Measures the SV signal CNO.
    /// </summary>
    [System.SerializableAttribute()]
    [TypeConverter(typeof(PropertySorter))]
    public class GpsRXCnoRequest : SubBlock, ISerializable
    {
        ushort time;

        /// <summary>
        /// Defaults to 32 samples per FFT; the description counts this in multiples of 1000.
        /// </summary>
        [NonSerializedAttribute()]
        byte sampleCount = 32;

        byte integrationCount = 10;

        public GpsRXCnoRequest()
        {
        }

        /// <summary>
        /// Goes through the setters, so a zero sample count or integration count throws
        /// NotSupportedException and no object is created.
        /// </summary>
        private GpsRXCnoRequest(byte sampleCount, byte integrationCount, ushort time)
        {
            this.SampleCount = sampleCount;
            this.IntegrationCount = integrationCount;
            this.Time = time;
        }

        [PropertyOrderAttribute(0)]
        public override SubBlockType SubBlockType
        {
            get
            {
                return NtaBlockLibrary.SubBlockType.GpsRXCnoRequest;
            }
        }

        [Description("Sample count per FFT in multiples of 1000.\r\n\nRange [1-255], default value is 32")]
        [PropertyOrderAttribute(1)]
        public byte SampleCount
        {
            get
            {
                return sampleCount;
            }
            set
            {
                // Only zero is refused; a byte cannot exceed 255, so this single check enforces
                // the 1 to 255 range.
                if (value == 0)
                {
                    throw new NotSupportedException("Sample count needs to be between 1 to 255");
                }
                sampleCount = value;
            }
        }

        [PropertyOrderAttribute(2)]
        [Description("Amount of FFT \r\n\nRange [1-255], default value is 10")]
        public byte IntegrationCount
        {
            get
            {
                return integrationCount;
            }
            set
            {
                if (value == 0)
                {
                    throw new NotSupportedException("Integration count needs to be between 1 to 255");
                }
                integrationCount = value;
            }
        }

        [Description("Duration of step [ms]\r\n\nAvailable range: [0; 65535] ms")]
        [PropertyOrderAttribute(3)]
        public UInt16 Time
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

        #region ISerializable Members

        /// <summary>
        /// Lets the base add its entries first, then adds the three fields under the keys that the
        /// private deserializing constructor reads back.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Time", time);
            info.AddValue("SampleCount", sampleCount);
            info.AddValue("IntegrationCount", integrationCount);
        }

        /// <summary>
        /// Assigns the fields directly rather than through the setters, so stored counts are taken
        /// as they are, without the zero check.
        /// </summary>
        private GpsRXCnoRequest(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            time = info.GetUInt16("Time");
            sampleCount = info.GetByte("SampleCount");
            integrationCount = info.GetByte("IntegrationCount");
        }
        #endregion
    }
}
