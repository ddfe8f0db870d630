using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class ALSCalibrateRequest : SubBlock, ISerializable
    {
        /// <summary>
        /// Starts as an empty list, so a new request reports zero calibration points.
        /// </summary>
        private List<ALSPoint> points = new List<ALSPoint>();

        public ALSCalibrateRequest()
        {

        }

        public ALSCalibrateRequest(List<ALSPoint> sensorCalibPoints)
        {
            SensorCalibPoints = sensorCalibPoints;
        }

        #region properties
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.ALSCalibrateRequest; }
        }

        [Description("Number of points used in calibration")]
        [PropertyOrder(1)]
        public ushort NumberOfCalibPoints
        {
            // Read from the list size on every call, so it always matches SensorCalibPoints; more
            // than 65535 points would wrap in the cast.
            get { return (ushort)points.Count; }
        }


        [PropertyOrder(2)]
        [Description("List of ALS Calibration Point")]
        [Editor(typeof(CustomCollectionEditor), typeof(UITypeEditor))]
        public List<ALSPoint> SensorCalibPoints
        {
            get { return points; }
            // The list is kept by reference, not copied, so later changes the caller makes to it
            // show up here.
            set { points = value; }
        }
        #endregion
    }
}
