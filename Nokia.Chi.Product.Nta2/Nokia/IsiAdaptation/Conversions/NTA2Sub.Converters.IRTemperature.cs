/*
 * Builds and parses barometer subblocks using a two-byte id then a two-byte length, each written
 * MsOfWord byte first. Requests cast their SubBlock to the matching type and fill a fixed array:
 * 12 bytes for calibration, 8 for the raw and unit measurement requests. Responses reject a wrong
 * leading id with a logged InvalidDataException and skip the length word. They then read Status
 * and Info at offsets 4 and 6, followed by two four-byte values at 8 and 12, so they need at least
 * 16 bytes.
 */
using System;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using System.IO;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class BarometerCalibrateRequestConversion : INta2SubblockConverter
    {
        MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {

            // Initialize trace
            MethodBase methodInfo = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(methodInfo.DeclaringType.Namespace);

            // Log trace
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            // The cast throws InvalidCastException for any other SubBlock type.
            BarometerCalibrateRequest sub = (BarometerCalibrateRequest)subblock;

            // Fixed 12-byte layout: id at 0-1, length 12 at 2-3, two zero bytes at 4-5, Time at
            // 6-7 and RefPressure at 8-11.
            UInt16 sbLen = 12;
            Byte[] value = new Byte[sbLen];

            Int32 position = 0;

            value[position++] = HelperFunctions.MsOfWord((UInt16)SubBlockId.BARO_CALIBRATE_REQ);
            value[position++] = HelperFunctions.LsOfWord((UInt16)SubBlockId.BARO_CALIBRATE_REQ);
            value[position++] = HelperFunctions.MsOfWord(sbLen);
            value[position++] = HelperFunctions.LsOfWord(sbLen);

            value[position++] = 0;
            value[position++] = 0;
            value[position++] = HelperFunctions.MsOfWord(sub.Time);
            value[position++] = HelperFunctions.LsOfWord(sub.Time);
            // RefPressure is cast to UInt32 and written as four bytes at offsets 8 to 11 in
            // HiByteOfDWord, HMidByteOfDWord, LMidByteOfDWord, LoByteOfDWord order. position is
            // not advanced after the last byte because nothing follows.
            value[position++] = HelperFunctions.HiByteOfDWord((UInt32)sub.RefPressure);
            value[position++] = HelperFunctions.HMidByteOfDWord((UInt32)sub.RefPressure); 
            value[position++] = HelperFunctions.LMidByteOfDWord((UInt32)sub.RefPressure);
            value[position] = HelperFunctions.LoByteOfDWord((UInt32)sub.RefPressure);

            return value;
        }
    }
    public class BarometerCalibrateResponseConversion : INta2ResponseSubblockConverter
    {
        MarvinTraceSource trace;

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            // Initialize trace
            MethodBase methodInfo = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(methodInfo.DeclaringType.Namespace);

            // Log trace
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            #region Get value bytes

            // byteCount is the read cursor; each field read advances it by that field's width, so
            // reordering or removing a read shifts every later offset.
            UInt32 byteCount = 0;

            // sb id
            UInt16 SBID = HelperFunctions.UMsLsToWord(bytes[byteCount], bytes[byteCount + 1]);
            byteCount += 2;

            // Checked before any payload is read, so a block with another id is logged in hex and
            // rejected instead of being parsed.
            if (SBID != (UInt16)SubBlockId.BARO_CALIBRATE_RESP)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    MethodBase.GetCurrentMethod().DeclaringType.Name, SBID);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            // sb len
            Convert.ToInt32(HelperFunctions.UMsLsToWord(bytes[byteCount], bytes[byteCount + 1]));
            byteCount += 2;

            #endregion

            BarometerCalibrateResponse sub = new BarometerCalibrateResponse();

            #region Set values to sub block
            // Status and Info come from offsets 4-5 and 6-7 via MsLsToWord and are stored as int.
            sub.Status = (int)HelperFunctions.MsLsToWord(bytes[byteCount], bytes[byteCount + 1]);
            byteCount += 2;
            sub.Info = (int)HelperFunctions.MsLsToWord(bytes[byteCount], bytes[byteCount + 1]);
            byteCount += 2;
            // CalibData at 8-11 is read with fourBytesToInt32 and Temperature at 12-15 with
            // fourBytesToUInt32. An array shorter than 16 bytes makes the indexing throw
            // IndexOutOfRangeException.
            sub.CalibData = HelperFunctions.fourBytesToInt32(bytes[byteCount], bytes[byteCount + 1], bytes[byteCount + 2], bytes[byteCount + 3]); ;
            byteCount += 4;
            sub.Temperature = (UInt32)HelperFunctions.fourBytesToUInt32(bytes[byteCount], bytes[byteCount + 1], bytes[byteCount + 2], bytes[byteCount + 3]); ;
            #endregion

            return sub;
        }
    }
    public class BarometerRawMeasurementRequestConversion : INta2SubblockConverter
    {
        MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {

            // Initialize trace
            MethodBase methodInfo = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(methodInfo.DeclaringType.Namespace);

            // Log trace
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            BarometerRawMeasurementRequest sub = (BarometerRawMeasurementRequest)subblock;

            UInt16 sbLen = 8;
            Byte[] value = new Byte[sbLen];

            Int32 position = 0;

            // Same 8-byte layout as the unit measurement request: id, length 8, Time at 4-5 and
            // two zero pad bytes; only the id differs.
            value[position++] = HelperFunctions.MsOfWord((UInt16)SubBlockId.BARO_MEAS_RAW_REQ);
            value[position++] = HelperFunctions.LsOfWord((UInt16)SubBlockId.BARO_MEAS_RAW_REQ);
            value[position++] = HelperFunctions.MsOfWord(sbLen);
            value[position++] = HelperFunctions.LsOfWord(sbLen);

            value[position++] = HelperFunctions.MsOfWord(sub.Time);
            value[position++] = HelperFunctions.LsOfWord(sub.Time);
            value[position++] = 0;//pad
            value[position] = 0;//pad

            return value;
        }
    }
    public class BarometerRawMeasurementResponseConversion : INta2ResponseSubblockConverter
    {
        MarvinTraceSource trace;

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            // Initialize trace
            MethodBase methodInfo = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(methodInfo.DeclaringType.Namespace);

            // Log trace
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            #region Get value bytes

            UInt32 byteCount = 0;

            // sb id
            UInt16 SBID = HelperFunctions.UMsLsToWord(bytes[byteCount], bytes[byteCount + 1]);
            byteCount += 2;

            // A block whose id is not the raw measurement response is logged and rejected here, so
            // the offsets below never apply to it.
            if (SBID != (UInt16)SubBlockId.BARO_MEAS_RAW_RESP)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    MethodBase.GetCurrentMethod().DeclaringType.Name, SBID);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            // sb len
            Convert.ToInt32(HelperFunctions.UMsLsToWord(bytes[byteCount], bytes[byteCount + 1]));
            byteCount += 2;

            #endregion

            BarometerRawMeasurementResponse sub = new BarometerRawMeasurementResponse();

            #region Set values to sub block
            sub.Status = (int)HelperFunctions.MsLsToWord(bytes[byteCount], bytes[byteCount + 1]);
            byteCount += 2;
            sub.Info = (int)HelperFunctions.MsLsToWord(bytes[byteCount], bytes[byteCount + 1]);
            byteCount += 2;
            // Pressure at 8-11 and Temperature at 12-15 are both read with fourBytesToUInt32;
            // input shorter than 16 bytes throws IndexOutOfRangeException.
            sub.Pressure = (UInt32)HelperFunctions.fourBytesToUInt32(bytes[byteCount], bytes[byteCount + 1], bytes[byteCount + 2], bytes[byteCount + 3]);
            byteCount += 4;
            sub.Temperature = (UInt32)HelperFunctions.fourBytesToUInt32(bytes[byteCount], bytes[byteCount + 1], bytes[byteCount + 2], bytes[byteCount + 3]);
            #endregion

            return sub;
        }
    }
    public class BarometerUnitMeasurementRequestConversion : INta2SubblockConverter
    {
        MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {

            // Initialize trace
            MethodBase methodInfo = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(methodInfo.DeclaringType.Namespace);

            // Log trace
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            BarometerUnitMeasurementRequest sub = (BarometerUnitMeasurementRequest)subblock;

            UInt16 sbLen = 8;
            Byte[] value = new Byte[sbLen];

            Int32 position = 0;

            // Eight bytes: id at 0-1, length 8 at 2-3, Time at 4-5 and zeros at 6-7.
            value[position++] = HelperFunctions.MsOfWord((UInt16)SubBlockId.BARO_MEAS_UNIT_REQ);
            value[position++] = HelperFunctions.LsOfWord((UInt16)SubBlockId.BARO_MEAS_UNIT_REQ);
            value[position++] = HelperFunctions.MsOfWord(sbLen);
            value[position++] = HelperFunctions.LsOfWord(sbLen);

            value[position++] = HelperFunctions.MsOfWord(sub.Time);
            value[position++] = HelperFunctions.LsOfWord(sub.Time);
            value[position++] = 0;//pad
            value[position] = 0;//pad

            return value;
        }
    }
    public class BarometerUnitMeasurementResponseConversion : INta2ResponseSubblockConverter
    {
        MarvinTraceSource trace;

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            // Initialize trace
            MethodBase methodInfo = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(methodInfo.DeclaringType.Namespace);

            // Log trace
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            #region Get value bytes

            UInt32 byteCount = 0;

            // sb id
            UInt16 SBID = HelperFunctions.UMsLsToWord(bytes[byteCount], bytes[byteCount + 1]);
            byteCount += 2;

            // A mismatched id is logged and throws InvalidDataException before any value is read.
            if (SBID != (UInt16)SubBlockId.BARO_MEAS_UNIT_RESP)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    MethodBase.GetCurrentMethod().DeclaringType.Name, SBID);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            // sb len
            Convert.ToInt32(HelperFunctions.UMsLsToWord(bytes[byteCount], bytes[byteCount + 1]));
            byteCount += 2;

            #endregion

            BarometerUnitMeasurementResponse sub = new BarometerUnitMeasurementResponse();

            #region Set values to sub block
            sub.Status = (int)HelperFunctions.MsLsToWord(bytes[byteCount], bytes[byteCount + 1]);
            byteCount += 2;
            sub.Info = (int)HelperFunctions.MsLsToWord(bytes[byteCount], bytes[byteCount + 1]);
            byteCount += 2;
            // Reads Pressure and Temperature at the same offsets as the raw measurement response;
            // only the accepted id and the result type differ.
            sub.Pressure = (UInt32)HelperFunctions.fourBytesToUInt32(bytes[byteCount], bytes[byteCount + 1], bytes[byteCount + 2], bytes[byteCount + 3]);
            byteCount += 4;
            sub.Temperature = (UInt32)HelperFunctions.fourBytesToUInt32(bytes[byteCount], bytes[byteCount + 1], bytes[byteCount + 2], bytes[byteCount + 3]);
            #endregion

            return sub;
        }
    }
}
