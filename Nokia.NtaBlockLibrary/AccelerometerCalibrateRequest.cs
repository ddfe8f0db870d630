/*
 * Requests accelerometer calibration from a list of AccelerometerPoint entries. The point count is
 * read from the list rather than stored, so it follows the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Calibrates the accelerometer with reference points.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class AccelerometerCalibrateRequest : SubBlock
    {
        /// <summary>
        /// Starts empty, so a block made with the parameterless constructor has zero points.
        /// </summary>
        private List<AccelerometerPoint> points = new List<AccelerometerPoint>();

        public AccelerometerCalibrateRequest()
        {
        }

        public AccelerometerCalibrateRequest(List<AccelerometerPoint> sensorCalibPoints)
        {
            // Stores the caller's list itself, not a copy, so later changes to that list show in
            // this block.
            this.SensorCalibPoints = sensorCalibPoints;
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.AccelerometerCalibrateRequest; }
        }

        /// <summary>
        /// Number of points used in calibration
        /// </summary>
        [PropertyOrder(1)]
        [Description("Number of points used in calibration")]
        public ushort NumberOfCalibPoints
        {
            // The cast to ushort keeps only the low 16 bits, so 65536 points would read as 0. The
            // setter accepts a null list, and a null list makes this getter throw.
            get { return (ushort)this.points.Count; }
        }

        /// <summary>
        /// List of accelerometer calibration points
        /// </summary>
        [PropertyOrder(2)]
        [Description("List of accelerometer calibration points")]
        [Editor(typeof(CustomCollectionEditor), typeof(UITypeEditor))]
        public List<AccelerometerPoint> SensorCalibPoints
        {
            get { return this.points; }
            set { this.points = value; }
        }
    }
}
