//BarometerCalibrateRequest.cs

using System;
using System.Xml.Serialization;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This class BarometerCalibrate Request subblock
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class BarometerCalibrateRequest : SubBlock
    {
        /// <summary>
        /// NonSerialized leaves time out of field-by-field binary serialization while refPressure
        /// is kept; the public Time property still exposes it to XML and the property grid.
        /// </summary>
        [NonSerialized]
        private ushort time;
        /// <summary>
        /// Integer count of 0.01 mBar steps: 101325 stands for 1013.25 mBar, and the int type also
        /// admits negative values.
        /// </summary>
        private int refPressure;

        #region constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public BarometerCalibrateRequest()
        {
        }

        /// <summary>
        /// BarometerCalibrate Request Constructor
        /// </summary>
        /// <param name="time"></param>
        /// <param name="refPressure"></param>
        public BarometerCalibrateRequest(ushort time, int refPressure)          
        {
            // Goes through the property setters, which only store the values with no range checks.
            this.Time = time;
            this.RefPressure = refPressure;
        }
        #endregion

        #region properties

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.BarometerCalibrateRequest; }
        }

        /// <summary>
        /// Time is a ushort, so a request can ask for 0 to 65535 ms.
        /// </summary>
        [Description("Time(ms)")]
        [PropertyOrder(1)]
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

        [PropertyOrder(2)]
        [Description("Reference pressure(multiples of 0.01 mBar)")]
        public int RefPressure
        {
            get
            {
                return refPressure;
            }
            set
            {
                refPressure = value;
            }
        }
        #endregion
    }
}
