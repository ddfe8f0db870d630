using System;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Accelerometer calibrate response convert from ISI message.
    /// </summary>
    public class AccelerometerCalibrateResponseConversion : global::Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation.INta2ResponseSubblockConverter
    {
        /// <summary>
        /// Each call replaces this field with a new trace source named after the namespace, so it
        /// only holds the one from the latest conversion.
        /// </summary>
        private global::Nokia.Marvin.Utilities.MarvinTraceSource trace;

        /// <summary>
        /// Performs data conversion from <see cref="System.Byte">byte arrrays</see>
        /// to <see cref="Nokia.NtaBlockLibrary.ResponseSubBlock">ResponseSubBlock</see>,
        /// and return final message to Client.
        /// </summary>
        /// <param name="bytes">ISI message.</param>
        /// <returns>結果のResponseSubBlockオブジェクト。</returns>
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            trace = new global::Nokia.Marvin.Utilities.MarvinTraceSource(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            // index
            uint index = 0;

            //0-1    8200    uint16 SubBlockHeader.MessageID, padding[3] SubBlockHeader.Filler1 SubBlockHeader.SubBlockType
            ushort subBlockId = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            // Only subblock id 8200 (0x2008) is accepted. Any other id is logged in hex and then
            // throws InvalidDataException.
            if (subBlockId != 8200)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                        System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                        subBlockId);
                throw (new System.IO.InvalidDataException("Wrong subblock id reseived"));
            }

            AccelerometerCalibrateResponse STb = new AccelerometerCalibrateResponse();

            //2-3    44    uint16 SubBlockHeader.Length
            uint length = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            //4-5  uint16 Status - Status of the operation
            ((ResponseSubBlock)STb).Status = (int)HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            //6-7  uint16 Info - Related to Status, when actual status where Rejected - Error - Pending, states why
            ((ResponseSubBlock)STb).Info = (int)HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            //8-9  uint16 SizeOfCalibData - size of calibration data
            STb.SizeOfCalibData = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            //since XX value is uknow yet, we need to read rest of the data byte by byte
            STb.CalibData = new System.Collections.Generic.List<byte>();
            // Calibration data starts at offset 10 and runs for SizeOfCalibData bytes, so bytes
            // must hold at least 10 plus that size. A size of 34 ends at offset 44, and a size of
            // zero leaves an empty list rather than null.
            for (int i = 0; i < STb.SizeOfCalibData; i++)
            {
                STb.CalibData.Add(bytes[index++]);
            }

            return STb;
        }
    }
}
