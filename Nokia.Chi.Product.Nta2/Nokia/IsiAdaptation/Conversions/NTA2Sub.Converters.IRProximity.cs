/*
 * Builds and parses the byte subblocks of proximity commands. Each request converter casts its
 * SubBlock to the matching request type and writes it out; each response converter checks the
 * leading id and fills a response object from the bytes after it. Every subblock starts with a
 * two-byte id and a two-byte length, each written MsOfWord byte first. Requests are either a fixed
 * 8 bytes carrying a Time word or, for calibration, a variable list of points padded to multiples
 * of 4. Responses read Status and Info at offsets 4 and 6, then a type-specific tail, some of it
 * counted by a size word.
 */
using System;
using System.Collections.Generic;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using System.IO;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class ProximityUnitMeasureRequestConversion : INta2SubblockConverter
    {

        MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {

            // Initialize trace
            MethodBase methodInfo = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(methodInfo.DeclaringType.Namespace);

            // Log trace
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            // The cast throws InvalidCastException if the converter is handed any other SubBlock
            // type, before a byte is written.
            ProximityUnitMeasureRequest sub = (ProximityUnitMeasureRequest)subblock;

            UInt16 sbLen = 8;
            Byte[] value = new Byte[sbLen];

            Int32 position = 0;

            // Fixed 8-byte layout: id at 0-1, the length word 8 at 2-3, Time at 4-5 and two zero
            // pad bytes at 6-7.
            value[position++] = HelperFunctions.MsOfWord((UInt16)SubBlockId.PROX_UNIT_MEAS_REQ);
            value[position++] = HelperFunctions.LsOfWord((UInt16)SubBlockId.PROX_UNIT_MEAS_REQ);
            value[position++] = HelperFunctions.MsOfWord(sbLen);
            value[position++] = HelperFunctions.LsOfWord(sbLen);

            value[position++] = HelperFunctions.MsOfWord(sub.Time);
            value[position++] = HelperFunctions.LsOfWord(sub.Time);
            value[position++] = 0;//pad
            value[position] = 0;//pad

            return value;
        }
    }
    public class ProximityUnitMeasureResponseConversion : INta2ResponseSubblockConverter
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

            // The id check runs before the payload is touched, so a block for another command is
            // logged and rejected with InvalidDataException instead of being misparsed.
            if (SBID != (UInt16)SubBlockId.PROX_UNIT_MEAS_RESP)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    MethodBase.GetCurrentMethod().DeclaringType.Name, SBID);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            // sb len
            Convert.ToInt32(HelperFunctions.UMsLsToWord(bytes[byteCount], bytes[byteCount + 1]));
            byteCount += 2;

            #endregion

            ProximityUnitMeasureResponse sub = new ProximityUnitMeasureResponse();

            #region Set values to sub block
            sub.Status = (int)HelperFunctions.MsLsToWord(bytes[byteCount], bytes[byteCount + 1]);
            byteCount += 2;
            sub.Info = (int)HelperFunctions.MsLsToWord(bytes[byteCount], bytes[byteCount + 1]);
            byteCount += 2;
            // SensorStatus at 8-9 is read with UMsLsToWord straight into the field, while Status
            // and Info use MsLsToWord with an int cast. The input needs at least 10 bytes.
            sub.SensorStatus = HelperFunctions.UMsLsToWord(bytes[byteCount], bytes[byteCount + 1]);
            #endregion

            return sub;
        }
    }
    public class ProximityRawMeasureRequestConversion : INta2SubblockConverter
    {
        MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {

            // Initialize trace
            MethodBase methodInfo = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(methodInfo.DeclaringType.Namespace);

            // Log trace
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            ProximityRawMeasureRequest sub = (ProximityRawMeasureRequest)subblock;

            UInt16 sbLen = 8;
            Byte[] value = new Byte[sbLen];

            Int32 position = 0;

            // Same id, length, Time and pad layout as the unit measure request; only the id
            // written differs.
            value[position++] = HelperFunctions.MsOfWord((UInt16)SubBlockId.PROX_RAW_MEAS_REQ);
            value[position++] = HelperFunctions.LsOfWord((UInt16)SubBlockId.PROX_RAW_MEAS_REQ);
            value[position++] = HelperFunctions.MsOfWord(sbLen);
            value[position++] = HelperFunctions.LsOfWord(sbLen);

            value[position++] = HelperFunctions.MsOfWord(sub.Time);
            value[position++] = HelperFunctions.LsOfWord(sub.Time);
            value[position++] = 0;//pad
            value[position] = 0;//pad

            return value;
        }
    }
    public class ProximityRawMeasureResponseConversion : INta2ResponseSubblockConverter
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

            if (SBID != (UInt16)SubBlockId.PROX_RAW_MEAS_RESP)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    MethodBase.GetCurrentMethod().DeclaringType.Name, SBID);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            // sb len
            Convert.ToInt32(HelperFunctions.UMsLsToWord(bytes[byteCount], bytes[byteCount + 1]));
            byteCount += 2;

            #endregion

            ProximityRawMeasureResponse sub = new ProximityRawMeasureResponse();

            #region Set values to sub block
            sub.Status = (int)HelperFunctions.MsLsToWord(bytes[byteCount], bytes[byteCount + 1]);
            byteCount += 2;
            sub.Info = (int)HelperFunctions.MsLsToWord(bytes[byteCount], bytes[byteCount + 1]);
            byteCount += 2;

            // The word at 8-9 gives how many raw bytes follow, and they are copied from offset 10
            // onward. A size of 5 reads bytes 10 to 14, so the array needs at least 15 bytes.
            UInt16 sizeOfRawSample = HelperFunctions.UMsLsToWord(bytes[byteCount], bytes[byteCount + 1]);
            byteCount += 2; 

            sub.SizeOfRawSample = sizeOfRawSample;

            // Capacity is preset to the announced size; a size of zero leaves RawData empty but
            // not null.
            sub.RawData = new List<byte>(sizeOfRawSample);

            for (Int32 i = 0; i < sizeOfRawSample; i++)
            {
                sub.RawData.Add(bytes[byteCount++]);
            }						
            #endregion

            return sub;

        }

    }
    public class ProximityCalibrateRequestConversion : INta2SubblockConverter
    {

        MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {

            // Initialize trace
            MethodBase methodInfo = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(methodInfo.DeclaringType.Namespace);

            // Log trace
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            ProximityCalibrateRequest sub = (ProximityCalibrateRequest)subblock;

            // sbLen is incremented for every byte appended to value, so it tracks value.Count and
            // ends as the total subblock length.
            UInt16 sbLen = 0;
            List<Byte> value = new List<Byte>();

            sbLen += 2;
            value.Add(HelperFunctions.MsOfWord((UInt16)SubBlockId.PROX_CALIBRATE_REQ));
            value.Add(HelperFunctions.LsOfWord((UInt16)SubBlockId.PROX_CALIBRATE_REQ));

            // These two zero bytes sit at indices 2-3 as placeholders for the length word. That
            // length is only known after all points are appended, so it is patched in afterwards.
            sbLen += 2;
            value.Add(0);
            value.Add(0);//pad

            // Two zero pad bytes at indices 4-5 precede the point count, which lands at 6-7.
            sbLen += 2;
            value.Add(0);
            value.Add(0);//pad

            Int32 sensorCount = sub.SensorCalibPoints.Count;

            sbLen += 2;
            // The count is cast to UInt16, so only its low 16 bits are written.
            value.Add(HelperFunctions.MsOfWord((UInt16)sensorCount));
            value.Add(HelperFunctions.LsOfWord((UInt16)sensorCount));

            // Each point writes PointType, Size and Time as words, then every RefRawValue byte,
            // then zero padding. Size is written as given, not derived from RefRawValue.Count.
            for (Int32 i = 0; i < sensorCount; i++)
            {
                sbLen += 2;
                value.Add(HelperFunctions.MsOfWord((UInt16)sub.SensorCalibPoints[i].PointType));
                value.Add(HelperFunctions.LsOfWord((UInt16)sub.SensorCalibPoints[i].PointType));

                sbLen += 2;
                value.Add(HelperFunctions.MsOfWord(sub.SensorCalibPoints[i].Size));
                value.Add(HelperFunctions.LsOfWord(sub.SensorCalibPoints[i].Size));

                sbLen += 2;
                value.Add(HelperFunctions.MsOfWord(sub.SensorCalibPoints[i].Time));
                value.Add(HelperFunctions.LsOfWord(sub.SensorCalibPoints[i].Time));

                Int32 dataCount = sub.SensorCalibPoints[i].RefRawValue.Count;
                for (Int32 j = 0; j < dataCount; j++)
                {
                    value.Add(sub.SensorCalibPoints[i].RefRawValue[j]);
                    sbLen++;
                }

                // Padding is computed from the constant 14 (8 header bytes plus three words) plus
                // dataCount. Because 14 is 2 modulo 4, each point's 6 + dataCount + pad bytes
                // comes out a multiple of 4. Example: dataCount 3 gives 17 % 4 = 1, so pad is 3
                // and the point length is 12. dataCount 2 gives 16 % 4 = 0, so pad 4 is reset to 0
                // and the point length is 8.
                Int32 pad = 4 - ((8 + 2 + 2 + 2 + dataCount) % 4);
                if (pad == 4)
                {
                    pad = 0;
                }
                for (Int32 j = 0; j < pad; j++)
                {
                    value.Add(0);
                    sbLen++;
                }
            }
            // Overwrites the placeholders now that the total is known; with one point of dataCount
            // 3 the length written is 8 + 12 = 20.
            value[2] = HelperFunctions.MsOfWord(sbLen);
            value[3] = HelperFunctions.LsOfWord(sbLen);

            // sbLen is a UInt16, so a total above 65535 wraps around. finalValue is then shorter
            // than value, and the copy below throws IndexOutOfRangeException.
            Byte[] finalValue = new Byte[sbLen];

            Int32 position = 0;
            // finalValue starts zero-filled, so adding each byte leaves exactly that byte; the
            // loop copies value into an array sized by sbLen.
            foreach (Byte b in value)
            {
                finalValue[position++] += b;
            }

            return finalValue;
        }
    }
    public class ProximityCalibrateResponseConversion : INta2ResponseSubblockConverter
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

            if (SBID != (UInt16)SubBlockId.PROX_CALIBRATE_RESP)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    MethodBase.GetCurrentMethod().DeclaringType.Name, SBID);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            // sb len
            Convert.ToInt32(HelperFunctions.UMsLsToWord(bytes[byteCount], bytes[byteCount + 1]));
            byteCount += 2;

            #endregion

            ProximityCalibrateResponse sub = new ProximityCalibrateResponse();

            #region Set values to sub block
            sub.Status = (int)HelperFunctions.MsLsToWord(bytes[byteCount], bytes[byteCount + 1]);
            byteCount += 2;
            sub.Info = (int)HelperFunctions.MsLsToWord(bytes[byteCount], bytes[byteCount + 1]);
            byteCount += 2;

            // The size word at 8-9 counts the CalibData bytes that follow from offset 10. A size
            // of 0 yields an empty list; otherwise the array must hold 10 + size bytes.
            UInt16 sizeOfCalibData = HelperFunctions.UMsLsToWord(bytes[byteCount], bytes[byteCount + 1]);
            byteCount += 2;

            sub.SizeOfCalibData = sizeOfCalibData;

            sub.CalibData = new List<byte>(sizeOfCalibData);

            for (Int32 i = 0; i < sizeOfCalibData; i++)
            {
                sub.CalibData.Add(bytes[byteCount++]);
            }
            #endregion

            return sub;

        }
    }
}
