/*
 * Holds one accelerometer calibration point: its type, the time to measure it, the sample size and
 * the raw sample bytes from a reference unit. The PropertySorter converter lists these in a
 * property grid in PropertyOrder sequence, 10 to 40, and Size is edited through DataLengthEditor.
 * Reading RefRawValue writes the list length into a static field on that editor, so the two share
 * state. Binary serialization goes through GetObjectData and the protected constructor, which must
 * use the same four key names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;
using System.Runtime.Serialization;

namespace Nokia.NtaBlockLibrary
{
    [Serializable()]
    [TypeConverter(typeof(PropertySorter))]

    public class AccelerometerPoint : ISerializable
    {
        #region Construction

        public AccelerometerPoint()
        {
        }


        /// <summary>
        /// Stores the given list itself, not a copy, so later changes the caller makes show up in
        /// RefRawValue. Size is set separately and is not checked against the list length.
        /// </summary>
        public AccelerometerPoint(AccelerometerPointType pointType, ushort time, ushort size, List<byte> refRawValue)
        {
            PointType = pointType;
            Time = time;
            Size = size;
            RefRawValue = refRawValue;
        }
        #endregion

        #region Public

        [NonSerialized()]
        private AccelerometerPointType pointType;

        [Description("Calibration Point Type\r\n" +
                        "\nTEST_NTA_SENSOR_ACCELEROMETER_POINT_FLAT = 0x0001,\r\n")]
        [PropertyOrder(10)]
        public AccelerometerPointType PointType
        {
            get { return pointType; }
            set { pointType = value; }
        }

        [PropertyOrder(20)]
        [Description("Size of raw data sample \r\n\n" +
                            "Size = N, Range < 1000")]
        [Editor(typeof(DataLengthEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ushort Size
        {
            get { return this.size; }
            set { this.size = value; }
        }

        ushort time;
        [Description("Time \r\n\n" +
                    "Time(ms) to measure the calibration point")]
        [PropertyOrder(30)]
        public ushort Time
        {
            get { return this.time; }
            set { this.time = value; }
        }

        ushort size;
        /// <summary>
        /// Starts as an empty list, so RefRawValue is never null unless null is assigned through
        /// the setter.
        /// </summary>
        List<byte> refRawValue = new List<byte>();
        [PropertyOrder(40)]
        [Description("Raw Sample from reference unit")]
        [Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public List<byte> RefRawValue
        {
            get
            {
                // Only a non-empty list updates the static count: with 12 bytes, dataArrayCount
                // becomes 12. An empty list leaves the count from the last list that was read in
                // place.
                if (refRawValue.Count != 0)
                {
                    DataLengthEditor.dataArrayCount = (ushort)refRawValue.Count;
                }
                return this.refRawValue;
            }
            set { this.refRawValue = value; }
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Serializes the specified context.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("pointType", pointType);
            info.AddValue("time", time);
            info.AddValue("size", size);
            info.AddValue("refRawValue", refRawValue);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AccelerometerPoint"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected AccelerometerPoint(SerializationInfo info, StreamingContext context)
        {
            pointType = (AccelerometerPointType)info.GetValue("pointType", typeof(AccelerometerPointType));
            time = info.GetUInt16("time");
            size = info.GetUInt16("size");
            refRawValue = (List<byte>)info.GetValue("refRawValue", typeof(List<byte>));
        }

        #endregion ISerializable Members
    }
}
