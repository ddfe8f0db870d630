/*
 * Request sub-block holding a list of proximity calibration points edited in a property grid, with
 * the point count derived from that list.
 */
using System;
using System.Collections.Generic;
using Nokia.NtaBlockLibrary.UISupport;
using System.Runtime.Serialization;

namespace Nokia.NtaBlockLibrary
{
    [Serializable]
    [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
    public sealed class ProximityCalibrateRequest : SubBlock, ISerializable
    {
        /// <summary>
        /// Starts as an empty list so a default instance reports 0 points; assigning null makes
        /// NumberOfCalibPoints throw when read.
        /// </summary>
        private List<ProximityCalibrationPoint> sensorCalibPoints = new List<ProximityCalibrationPoint>();

        public ProximityCalibrateRequest() { }
        public ProximityCalibrateRequest(List<ProximityCalibrationPoint> sensorCalibPoints) 
        {
            SensorCalibPoints = sensorCalibPoints;
        }
      
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType { get { return SubBlockType.ProximityCalibrateRequest; } }

        [PropertyOrder(1)]
        [System.ComponentModel.Description("Number of points used in calibration")]
        public ushort NumberOfCalibPoints
        {
            // Read from the list each time and cast to ushort, so it cannot drift from
            // SensorCalibPoints; there is no setter.
            get { return (ushort)sensorCalibPoints.Count; }
        }

        [System.ComponentModel.Description("List of Proximity Calibration Point")]
        [System.ComponentModel.Editor(typeof(CustomCollectionEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [PropertyOrder(2)]
        public List<ProximityCalibrationPoint> SensorCalibPoints
        {
            get { return sensorCalibPoints; }
            set { sensorCalibPoints = value; }            
        }

    }
}
