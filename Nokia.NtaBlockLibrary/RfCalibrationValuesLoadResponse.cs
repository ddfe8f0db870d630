/*
 * Answers a request to load RF calibration values with nothing more than the status and info codes
 * kept by the base class.
 */
using System;

namespace Nokia.NtaBlockLibrary
{
    // RfCalibrationValuesLoadResponse
    public sealed class RfCalibrationValuesLoadResponse : ResponseSubBlock
    {
        public override SubBlockType SubBlockType { get { return SubBlockType.RfCalibrationValuesLoadResponse; } }

        public RfCalibrationValuesLoadResponse() { }

        public RfCalibrationValuesLoadResponse(int status, int info)
            : base(status, info)
        {
        }

        public override object Clone()
        {
            throw new System.NotImplementedException();
        }
    }
}
