/*
 * Builds static lookup tables of sensor sub-block converters and implements the ALS converters
 * among them. Each request converter casts the SubBlock it receives to its own request type. It
 * then emits a message that starts with a 16-bit sub-block id and a 16-bit total length, with
 * every 16-bit field stored MsOfWord byte first and the total padded to a multiple of 4. Each
 * response converter checks the first two bytes against its expected id and throws
 * InvalidDataException on a mismatch. It then reads Status, Info and the payload that follows.
 * Each converter's trace field is replaced on every call.
 */
using System.Collections.Generic;
using Nokia.NtaBlockLibrary;
using Nokia.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using System.IO;
using System.Reflection;
namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class ChiNta2SensorsConversions
    {
        /// <summary>
        /// Request converters keyed by SubBlockType; filled once in the static constructor.
        /// </summary>
        public static readonly Dictionary<SubBlockType, INta2SubblockConverter> INta2SensorsSubblockConverterConverters;
        /// <summary>
        /// Response converters keyed by the raw 16-bit sub-block id, so the first two bytes of a
        /// response choose the parser.
        /// </summary>
        public static readonly Dictionary<int, INta2ResponseSubblockConverter> INta2SensorsResponseSubblocConverters;

        /// <summary>
        /// Runs once before first use; any duplicate key passed to Add would throw and make the
        /// type fail to initialize.
        /// </summary>
        static ChiNta2SensorsConversions()
        {
            INta2SensorsSubblockConverterConverters = new Dictionary<SubBlockType, INta2SubblockConverter>();
            INta2SensorsResponseSubblocConverters = new Dictionary<int, INta2ResponseSubblockConverter>();

            // Accelerometer
            INta2SensorsSubblockConverterConverters.Add(SubBlockType.AccelerometerCalibrateRequest, new AccelerometerCalibrateRequestConversion());
            INta2SensorsSubblockConverterConverters.Add(SubBlockType.AccelerometerRawMeasureRequest, new AccelerometerRawMeasureRequestConversion());
            INta2SensorsSubblockConverterConverters.Add(SubBlockType.AccelerometerUnitMeasureRequest, new AccelerometerUnitMeasureRequestConversion());

            // Response keys are raw sub-block ids and have to equal the id that the registered
            // converter checks, or every parse through that entry would throw.
            INta2SensorsResponseSubblocConverters.Add(0x2008, new AccelerometerCalibrateResponseConversion());
            INta2SensorsResponseSubblocConverters.Add(0x2006, new AccelerometerRawMeasureResponseConversion());
            INta2SensorsResponseSubblocConverters.Add(0x2004, new AccelerometerUnitMeasureResponseConversion());
            
            // ALS
            INta2SensorsSubblockConverterConverters.Add(SubBlockType.ALSCalibrateRequest, new ALSCalibrateRequestConversion());
            INta2SensorsSubblockConverterConverters.Add(SubBlockType.ALSRawMeasurementRequest, new ALSRawMeasureRequestConversion());
            INta2SensorsSubblockConverterConverters.Add(SubBlockType.ALSUnitMeasurementRequest, new ALSUnitMeasureRequestConversion());
            INta2SensorsSubblockConverterConverters.Add(SubBlockType.ALSWaitRequest, new ALSWaitRequestConversion());

            // In the ALS entries each response id is one above its request id; for example, the
            // calibrate request writes 0x1E07 and its response 0x1E08 is registered here.
            INta2SensorsResponseSubblocConverters.Add(0x1E08, new ALSCalibrateResponseConversion());
            INta2SensorsResponseSubblocConverters.Add(0x1E06, new ALSRawMeasureResponseConversion());
            INta2SensorsResponseSubblocConverters.Add(0x1E04, new ALSMeasureResponseConversion());
            INta2SensorsResponseSubblocConverters.Add(0x1E02, new ALSWaitResponseConversion());

            //Proximity
            INta2SensorsSubblockConverterConverters.Add(SubBlockType.ProximityUnitMeasureRequest, new ProximityUnitMeasureRequestConversion());
            INta2SensorsSubblockConverterConverters.Add(SubBlockType.ProximityCalibrateRequest, new ProximityCalibrateRequestConversion());
            INta2SensorsSubblockConverterConverters.Add(SubBlockType.ProximityRawMeasureRequest, new ProximityRawMeasureRequestConversion());

            INta2SensorsResponseSubblocConverters.Add(0x1F04, new ProximityUnitMeasureResponseConversion());
            INta2SensorsResponseSubblocConverters.Add(0x1F08, new ProximityCalibrateResponseConversion());
            INta2SensorsResponseSubblocConverters.Add(0x1F06, new ProximityRawMeasureResponseConversion());

            //Barometer
            INta2SensorsSubblockConverterConverters.Add(SubBlockType.BarometerCalibrateRequest, new BarometerCalibrateRequestConversion());
            INta2SensorsSubblockConverterConverters.Add(SubBlockType.BarometerRawMeasurementRequest, new BarometerRawMeasurementRequestConversion());
            INta2SensorsSubblockConverterConverters.Add(SubBlockType.BarometerUnitMeasurementRequest, new BarometerUnitMeasurementRequestConversion());

            INta2SensorsResponseSubblocConverters.Add(0x2208, new BarometerCalibrateResponseConversion());
            INta2SensorsResponseSubblocConverters.Add(0x2206, new BarometerRawMeasurementResponseConversion());
            INta2SensorsResponseSubblocConverters.Add(0x2204, new BarometerUnitMeasurementResponseConversion());
        }
    }

    public class ALSCalibrateRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            const ushort subblockId = 0x1E07;
            // The cast throws InvalidCastException if the table hands over a SubBlock of another
            // type.
            ALSCalibrateRequest request = (ALSCalibrateRequest)subblock;
            // A list is used because the total size depends on each point's raw value size and
            // padding, which are known only inside the loop.
            List<byte> isiMessageList = new List<byte>(); 
            isiMessageList.Add(HelperFunctions.MsOfWord(subblockId));
            isiMessageList.Add(HelperFunctions.LsOfWord(subblockId));
            // Placeholder bytes, overwritten with the final length once all points are appended.
            isiMessageList.Add(0x00); //length MS
            isiMessageList.Add(0x00); //length LS
            // Two zero bytes keep NumberOfCalibPoints at offsets 6 and 7, making the fixed header
            // 8 bytes.
            isiMessageList.Add(0x00);
            isiMessageList.Add(0x00);
            isiMessageList.Add(HelperFunctions.MsOfWord(request.NumberOfCalibPoints));
            isiMessageList.Add(HelperFunctions.LsOfWord(request.NumberOfCalibPoints));

            // Starts with the 8 header bytes; each point then adds its own padded size.
            ushort length = 8;

            // The number of points written follows SensorCalibPoints.Count, independent of the
            // NumberOfCalibPoints value already placed in the header.
            for (int i = 0, size = request.SensorCalibPoints.Count; i < size; i++)
            {
                uint dataSize = 0;

                // Each point starts with six bytes (PointType, Size and Time, one 16-bit word
                // each) before its raw value bytes.
                isiMessageList.Add(HelperFunctions.MsOfWord((ushort)request.SensorCalibPoints[i].PointType));
                isiMessageList.Add(HelperFunctions.LsOfWord((ushort)request.SensorCalibPoints[i].PointType));
                dataSize += 2;

                // Size gives how many RefRawValue bytes follow, so RefRawValue needs at least that
                // many entries.
                ushort refRawvalueSize = request.SensorCalibPoints[i].Size;
                isiMessageList.Add(HelperFunctions.MsOfWord(refRawvalueSize));
                isiMessageList.Add(HelperFunctions.LsOfWord(refRawvalueSize));
                dataSize += 2;

                isiMessageList.Add(HelperFunctions.MsOfWord(request.SensorCalibPoints[i].Time));
                isiMessageList.Add(HelperFunctions.LsOfWord(request.SensorCalibPoints[i].Time));
                dataSize += 2;

                for (int j = 0; j < refRawvalueSize; j++)
                {
                    isiMessageList.Add(request.SensorCalibPoints[i].RefRawValue[j]);
                    dataSize += 1;
                }
                // Pads each point to a 4-byte boundary. Example: Size 3 gives 6 + 3 = 9 bytes, 9 %
                // 4 = 1, so 3 zero bytes bring it to 12; Size 2 gives 8, and the outer % 4 turns 4
                // into 0 padding.
                uint padd = (4 - (dataSize % 4)) % 4;
                for (int j = 0; j < padd; j++)
                {
                    isiMessageList.Add(0x00);
                    dataSize += 1;
                }
                // Adds the padded point size to the running total, which always equals the number
                // of bytes appended to the list so far.
                length += (ushort)dataSize;
            }
            //set the length field
            isiMessageList[2] = HelperFunctions.MsOfWord(length);
            isiMessageList[3] = HelperFunctions.LsOfWord(length);
            // Sized from the running total, which matches the list's byte count, so the copy below
            // fills the array exactly.
            byte[] isiMessage = new byte[length];
            int index = 0;
            foreach (byte val in isiMessageList)
            {
                // The new array starts zeroed, so adding val stores val unchanged.
                isiMessage[index++] += val;
            }
            return isiMessage;
        }
    }

    

    public class ALSCalibrateResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace;
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            uint index = 0;
            const ushort ALSCalibrateResponseSubblockID = 0x1E08;
            // The id check comes first, so input with a wrong id is logged and rejected before any
            // response object is built.
            ushort subblockID = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            if (subblockID != ALSCalibrateResponseSubblockID)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    MethodBase.GetCurrentMethod().DeclaringType.Name, subblockID);
                throw new InvalidDataException("Wrong subblock id reseived");
            }
            ALSCalibrateResponse response = new ALSCalibrateResponse();
            ushort length = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            // Status is at offset 4, Info at 6 and SizeOfCalibData at 8, and the calibration bytes
            // start at offset 10.
            response.Status = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            response.Info = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            response.SizeOfCalibData = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            response.CalibData = new List<byte>();
            // Copies exactly SizeOfCalibData bytes; trailing pad bytes are not read. Example: size
            // 5 reads offsets 10 to 14, so the input needs at least 15 bytes.
            for (int i = 0; i < response.SizeOfCalibData; i++)
            {
                response.CalibData.Add(bytes[index++]);
            }
            return response;
        }
    }

    public class ALSRawMeasureRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            const ushort subblockId = 0x1E05;
            ALSRawMeasurementRequest request = (ALSRawMeasurementRequest)subblock;
            // Fixed 8-byte message: id, length, Time and two zero bytes that round it to a
            // multiple of 4.
            ushort length = 8;
            byte[] isiMessage = new byte[length];
            int index = 0;
            isiMessage[index++] = HelperFunctions.MsOfWord(subblockId);
            isiMessage[index++] = HelperFunctions.LsOfWord(subblockId);
            isiMessage[index++] = HelperFunctions.MsOfWord(length);
            isiMessage[index++] = HelperFunctions.LsOfWord(length);
            isiMessage[index++] = HelperFunctions.MsOfWord(request.Time);
            isiMessage[index++] = HelperFunctions.LsOfWord(request.Time);
            // Trailing padding that keeps the message at 8 bytes.
            isiMessage[index++] = 0x00;
            isiMessage[index] = 0x00;
            return isiMessage;
        }
    }

    public class ALSRawMeasureResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace;
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            uint index = 0;
            const ushort ALSRawMeasureResponseSubblockID = 0x1E06;
            ushort subblockID = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            // Any id other than 0x1E06 is logged in hex and rejected with InvalidDataException.
            if (subblockID != ALSRawMeasureResponseSubblockID)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    MethodBase.GetCurrentMethod().DeclaringType.Name, subblockID);
                throw new InvalidDataException("Wrong subblock id reseived");
            }
            ushort length = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            ALSRawMeasurementResponse response = new ALSRawMeasurementResponse();
            response.Status = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            response.Info = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            // The raw sample size at offset 8 decides how many bytes are copied, starting at
            // offset 10.
            response.SizeOfRawSample = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            response.RawData = new List<byte>();
            // Reads SizeOfRawSample bytes in order. Example: a size of 4 copies offsets 10 to 13,
            // so the input needs at least 14 bytes.
            for (int i = 0; i < response.SizeOfRawSample; i++)
            {
                response.RawData.Add(bytes[index++]);
            }
            return response;
        }
    }

    public class ALSUnitMeasureRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            // Same 8-byte layout as the raw measure request; only the id differs.
            const ushort subblockId = 0x1E03;
            ALSUnitMeasurementRequest request = (ALSUnitMeasurementRequest)subblock;
            ushort length = 8;
            byte[] isiMessage = new byte[length];
            int index = 0;
            isiMessage[index++] = HelperFunctions.MsOfWord(subblockId);
            isiMessage[index++] = HelperFunctions.LsOfWord(subblockId);
            isiMessage[index++] = HelperFunctions.MsOfWord(length);
            isiMessage[index++] = HelperFunctions.LsOfWord(length);
            isiMessage[index++] = HelperFunctions.MsOfWord(request.Time);
            isiMessage[index++] = HelperFunctions.LsOfWord(request.Time);
            isiMessage[index++] = 0x00;
            isiMessage[index] = 0x00;
            return isiMessage;
        }
    }

    public class ALSMeasureResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace;
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            uint index = 0;
            const ushort ALSMeasureResponseSubblockID = 0x1E04;
            ushort subblockID = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            // Any id other than 0x1E04 is logged in hex and rejected with InvalidDataException.
            if (subblockID != ALSMeasureResponseSubblockID)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    MethodBase.GetCurrentMethod().DeclaringType.Name, subblockID);
                throw new InvalidDataException("Wrong subblock id reseived");
            }
            ushort length = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            ALSUnitMeasurementResponse response = new ALSUnitMeasurementResponse();
            response.Status = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            response.Info = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            // UnitData is one 32-bit value assembled from offsets 8 to 11, so the input needs at
            // least 12 bytes.
            response.UnitData = (uint)HelperFunctions.fourBytesToInt32(bytes[index], bytes[index + 1], bytes[index + 2], bytes[index + 3]);

            return response;
        }
    }

    public class ALSWaitRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            const ushort subblockId = 0x1E01;
            ALSWaitRequest request = (ALSWaitRequest)subblock;
            // The fixed part is 10 bytes; since 10 % 4 is 2, the branch below always runs and the
            // message becomes 12 bytes.
            ushort length = 10;
            bool padding = false;

            if ((length % 4) != 0)
            {
                length += 2;
                padding = true;
            }

            byte[] isiMessage = new byte[length];
            int index = 0;
            isiMessage[index++] = HelperFunctions.MsOfWord(subblockId);
            isiMessage[index++] = HelperFunctions.LsOfWord(subblockId);
            // The length written here is the padded 12, not the unpadded 10.
            isiMessage[index++] = HelperFunctions.MsOfWord(length);
            isiMessage[index++] = HelperFunctions.LsOfWord(length);
            // Two zero bytes at offsets 4 and 5 put TriggerLevel at offset 6 and TimeOut at offset
            // 8.
            isiMessage[index++] = 0x00;
            isiMessage[index++] = 0x00;
            isiMessage[index++] = HelperFunctions.MsOfWord((ushort)request.TriggerLevel);
            isiMessage[index++] = HelperFunctions.LsOfWord((ushort)request.TriggerLevel);
            isiMessage[index++] = HelperFunctions.MsOfWord((ushort)request.TimeOut);
            isiMessage[index++] = HelperFunctions.LsOfWord((ushort)request.TimeOut);

            // Fills offsets 10 and 11 with zero padding to reach the 12-byte length.
            if (padding)
            {
                isiMessage[index++] = 0x00;
                isiMessage[index] = 0x00;
            }
            return isiMessage;
        }
    }
}
