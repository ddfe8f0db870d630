/*
 * Holds one ALS calibration point: a point type, a settle time in ms, a sample count and the
 * reference raw bytes, edited in a property grid and serialized by hand. GetObjectData and the
 * protected constructor use the same four keys, so any new field must be added to both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nokia.NtaBlockLibrary.UISupport;
using System.Runtime.Serialization;
using System.Drawing.Design;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// ALS Calibration Point.
    /// </summary>
    [Serializable]
    [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
    public class ALSPoint : ISerializable
    {
        /// <summary>
        /// Though marked NonSerialized, it is still written under "pointType" because GetObjectData
        /// adds it explicitly.
        /// </summary>
        [NonSerialized] private ALScalibPointType pointType;

        private ushort time;
        private ushort size;
        /// <summary>
        /// Starts as an empty list so the getter can read Count on a default point; a null list
        /// assigned later through the setter or constructor makes that getter throw.
        /// </summary>
        private List<byte> refRawValue = new List<byte>();

        public ALSPoint() { }
        /// <summary>
        /// ALS Point constructor
        /// </summary>
        /// <param name="pointType">Calibration Point Type</param>
        /// <param name="time">Settlement time for calibration [ms]</param>
        /// <param name="size">Number of samples</param>
        /// <param name="refRawValue">Expected response values</param>
        public ALSPoint(ALScalibPointType pointType, ushort time, ushort size, List<byte> refRawValue)
        {
            PointType = pointType;           
            Time = time;
            Size = size;
            RefRawValue = refRawValue;
        }

        [System.ComponentModel.Description("Calibration Point Type\r\n\n" + 
            "TEST_NTA_SENSOR_ALS_POINT_VISIBLE_LIGHT = 0x0001")]
        [PropertyOrder(10)]
        public ALScalibPointType PointType
        {
            get { return pointType; }
            set { pointType = value; }
        }

        [System.ComponentModel.Description("Size of Raw Data Sample \r\n\n" + 
            "Size = N, Range < 1000")]
        [System.ComponentModel.Editor(typeof(DataLengthEditor), typeof(UITypeEditor))]
        [PropertyOrder(20)]
        public ushort Size
        {
            get { return size; }
            set { size = value; }
        }

        [PropertyOrder(30)]
        [System.ComponentModel.Description("Time \r\n\n" + 
            "Time(ms) to measure the calibration point")]
        public ushort Time
        {
            get { return time; }
            set { time = value; }
        }

        [System.ComponentModel.Description("Raw Sample from reference unit")]
        [System.ComponentModel.Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(UITypeEditor))]
        [PropertyOrder(40)]
        public List<byte> RefRawValue
        {
            // Reading has a side effect: a non-empty list writes its count, cast to ushort, into
            // the static DataLengthEditor.dataArrayCount shared by all instances, so a 3-byte list
            // sets it to 3 and an empty list leaves the old value unchanged.
            get { if (refRawValue.Count != 0) DataLengthEditor.dataArrayCount = (ushort)refRawValue.Count; return refRawValue; }
            set { refRawValue = value; }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("pointType", pointType);
            info.AddValue("time", time);
            info.AddValue("size", size);
            info.AddValue("refRawValue", refRawValue);
        }

        /// <summary>
        /// Reads back the keys written by GetObjectData; a missing key makes SerializationInfo
        /// throw, and the stored list replaces the empty default.
        /// </summary>
        protected ALSPoint(SerializationInfo info, StreamingContext context)
        {
            pointType = (ALScalibPointType)info.GetValue("pointType", typeof(ALScalibPointType));
            time = info.GetUInt16("time");
            size = info.GetUInt16("size");
            refRawValue = (List<byte>)info.GetValue("refRawValue", typeof(List<byte>));
        }
    }
}
