using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// AccelerometerRawMeasureRequest
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    [Serializable()]
    public sealed class AccelerometerRawMeasureRequest : SubBlock, ISerializable
    {

        /// <summary>
        /// NonSerialized keeps this field out of the formatter's default field-by-field
        /// serialization, so Time is only carried where it is written out explicitly.
        /// </summary>
        [NonSerialized]
        private ushort time;

        /// <summary>
        /// Initializes a new instance of the <see cref="AccelerometerRawMeasureRequest"/> class
        /// </summary>
        public AccelerometerRawMeasureRequest()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AccelerometerRawMeasureRequest"/> class
        /// </summary>
        /// <param name="time">Measurement time</param>
        public AccelerometerRawMeasureRequest(ushort time)
            : base()
        {
            // Goes through the property, which stores the value unchanged; every ushort is
            // accepted, including 0.
            this.Time = time;
        }

        /// <summary>
        /// Gets SubBlockType
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get
            {
                // Fixed per class: every instance reports the same type, whatever Time holds.
                return SubBlockType.AccelerometerRawMeasureRequest;
            }
        }

        /// <summary>
        /// Gets or sets the measurement Time
        /// </summary>
        [PropertyOrder(1)]
        [Description("Time(ms)")]
        public ushort Time
        {
            // The ushort caps the time at 65535 ms, about 65.5 seconds.
            get { return this.time; }
            set { this.time = value; }
        }
    }
}
