using System.Collections.Generic;
using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Response from the SC to the test tool regarding the status of calibration.
    /// </summary>
    public sealed class ALSCalibrateResponse : ResponseSubBlock
    {
        ushort sizeOfCalibData;
        List<byte> calibData;

        /// <summary>
        /// For XML Serialization only
        /// </summary>
        public ALSCalibrateResponse()
        {
        }

        /// <summary>
        /// Short Constructor, status and info only
        /// </summary>
        /// <param name="status"></param>
        /// <param name="info"></param>
        public ALSCalibrateResponse(int status, int info)
            : base(status, info)
        {
        }

        /// <summary>
        /// Instantiate a ALSCalibrateResponse
        /// </summary>
        /// <param name="status"></param>
        /// <param name="info"></param>
        /// <param name="sizeOfCalibData"></param>
        /// <param name="calibData"></param>
        public ALSCalibrateResponse(int status, int info, ushort sizeOfCalibData, List<byte> calibData)
            : base(status, info)
        {
            // Both values are stored as given. Nothing here ties SizeOfCalibData to
            // CalibData.Count, so callers must keep the two consistent.
            SizeOfCalibData = sizeOfCalibData;
            CalibData = calibData;
        }

        /// <summary>
        /// sub-block name
        /// </summary>
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.ALSCalibrateResponse; }
        }

        /// <summary>
        /// Size of CalibData
        /// </summary>
        public ushort SizeOfCalibData
        {
            get { return sizeOfCalibData; }
            set { sizeOfCalibData = value; }
        }

        /// <summary>
        /// Concatenate values of Light_sensor_calibration_data_bytes parameters of PICWCalibResult collection
        /// </summary>
        public List<byte> CalibData
        {
            // The list is kept by reference, so later edits to the caller's list show up in this
            // response.
            get { return calibData; }
            set { calibData = value; }
        }

        /// <summary>
        /// Clone this object
        /// </summary>
        /// <returns>An exact clone of object graph</returns>
        public override object Clone()
        {
            throw new NtaBlockException("Not yet implemented");
        }
    }
}
