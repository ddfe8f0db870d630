using System.Collections.Generic;
using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Response from the SC to the test tool regrading the status of calibration
    /// </summary>
    public sealed class AccelerometerCalibrateResponse : ResponseSubBlock
    {
        ushort sizeOfCalibData;
        List<byte> calibData;

        /// <summary>
        /// For XML Serialization only
        /// </summary>
        public AccelerometerCalibrateResponse()
        {
        }

        /// <summary>
        /// Short Constructor, status and info only
        /// </summary>
        /// <param name="status"></param>
        /// <param name="info"></param>
        public AccelerometerCalibrateResponse(int status, int info)
            : base(status, info)
        {
        }

        /// <summary>
        /// Instantiate a AccelerometerCalibrateResponse
        /// </summary>
        /// <param name="status"></param>
        /// <param name="info"></param> 
        /// <param name="sizeOfCalibData"></param>
        /// <param name="calibData"></param>
        public AccelerometerCalibrateResponse(int status, int info, ushort sizeOfCalibData, List<byte> calibData)
            : base(status, info)
        {
            // Stored as given. The documented size limit is not enforced, and the size is not
            // compared with CalibData.Count.
            SizeOfCalibData = sizeOfCalibData;
            CalibData = calibData;
        }

        public override SubBlockType SubBlockType
        {
            // Fixed tag for this class, whatever the calibration data holds.
            get { return SubBlockType.AccelerometerCalibrateResponse; }
        }

        /// <summary>
        /// Size of CalibData
        /// Available range: &lt; 10 bytes
        /// </summary>
        public ushort SizeOfCalibData
        {
            get { return sizeOfCalibData; }
            set { sizeOfCalibData = value; }
        }

        /// <summary>
        /// Carries the offset value(single byte)
        /// </summary>
        public List<byte> CalibData
        {
            // The list is kept by reference and is not copied.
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
