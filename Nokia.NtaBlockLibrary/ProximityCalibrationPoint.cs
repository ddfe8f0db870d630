/*
 * Holds one proximity sensor calibration point: its type, a measurement time in milliseconds, a
 * sample size and the raw bytes captured from a reference unit. The properties are plain
 * accessors, except that reading RefRawValue copies a nonempty list's count into the static
 * DataLengthEditor.dataArrayCount, state shared by every instance and that editor. Binary
 * serialization goes through ISerializable: GetObjectData writes the four fields under fixed names
 * and the protected constructor reads them back under the same names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;



namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// ProximityCalibrationPoint
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(UISupport.PropertySorter))]
    public class ProximityCalibrationPoint : ISerializable
    { 
        /// <summary>
        /// Because the class implements ISerializable, GetObjectData still writes this field
        /// despite NonSerialized.
        /// </summary>
        [NonSerialized]
        private ProxCalibPointType pointType;

        private ushort time;


        /// <summary>
        /// Size is stored apart from RefRawValue; nothing here keeps it equal to the list's count.
        /// </summary>
        private ushort size;

        
        private List<byte> refRawValue = new List<byte>();

        /// <summary>
        /// Empty constructor
        /// </summary>
        public ProximityCalibrationPoint()
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ProximityCalibrationPoint" /> class.
        /// </summary>
        public ProximityCalibrationPoint(ProxCalibPointType pointType,
                                         ushort time, 
                                         ushort size, 
                                         List<byte> refRawValue)
        {
            // Values go through the property setters, which only assign, so refRawValue keeps the
            // caller's list reference.
            this.PointType = pointType;
            this.Time = time;
            this.Size = size;
            this.RefRawValue = refRawValue;
        }



       
        #region Properties
        /// <summary>
        /// Point type to be used
        /// </summary>
        /// <remarks>
        ///     TEST_NTA_SENSOR_PROXIMITY_REFLECTOR_ON    = 0x0001,
        ///     TEST_NTA_SENSOR_PROXIMITY_REFLECTOR_OFF   = 0x0002
        /// </remarks>
        [UISupport.PropertyOrder(10)]
        [Description("Calibration Point Type\r\n\nTEST_NTA_SENSOR_PROXIMITY_REFLECTOR_ON = 0x0001,\r\nTEST_NTA_SENSOR_PROXIMITY_REFLECTOR_OFF = 0x0002")]
        public ProxCalibPointType PointType
        {
            set { pointType = value; }
            get { return pointType; }
        }


        /// <summary>
        /// Size of the RefRawVallue.
        /// </summary>
        /// <remarks>
        /// Size &lt; 1000
        /// </remarks>
        [UISupport.PropertyOrder(20)]
        [Description("Size of Raw Data Sample \r\n\nSize = N, Range < 1000")]
        [Editor(typeof(UISupport.DataLengthEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ushort Size
        {
            set { size = value; }
            get { return size; }
        }


       /// <summary>
       /// Captured time of calibration sample
       /// </summary>
        [UISupport.PropertyOrder(30)]
        [Description("Time \r\n\nTime(ms) to measure the calibration point")]
        public ushort Time
        {
            set { time = value; }
            get { return time; }
        }

          /// <summary>
        /// Reference captured raw valueset for this calibration point.
        /// </summary>
        [UISupport.PropertyOrder(40)]
        [Description("Raw Sample from reference unit")]
        [Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public List<byte> RefRawValue
        {
            set { refRawValue = value; }
            get {
                // An empty list skips the update, so dataArrayCount keeps whatever the last
                // nonempty read set, for example 12 after a 12-byte list.
                if( refRawValue.Count != 0)
                {
                    UISupport.DataLengthEditor.dataArrayCount = (ushort)refRawValue.Count;
                }
            return refRawValue;
            }
        }

        #endregion

        
        /// <summary>
        /// These key strings must match those read in the deserialization constructor, or GetValue
        /// throws on load.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("pointType", pointType);
            info.AddValue("time", time);
            info.AddValue("size", size);
            info.AddValue("refRawValue", refRawValue);
        }

        protected ProximityCalibrationPoint(SerializationInfo info, StreamingContext context)
        {
            // The enum comes back as an object and is cast to ProxCalibPointType.
            pointType = (ProxCalibPointType)info.GetValue("pointType", typeof(ProxCalibPointType));
            // GetUInt16 converts the stored values back to ushort to match the fields.
            time = info.GetUInt16("time");
            size = info.GetUInt16("size");
            refRawValue = (List<byte>)info.GetValue("refRawValue", typeof(List<byte>));
        }
    }
}
