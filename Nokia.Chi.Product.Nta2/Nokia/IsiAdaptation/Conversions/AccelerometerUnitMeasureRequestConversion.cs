using System;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Accelerometer Unit Measure Request Converter
    /// </summary>
    public class AccelerometerUnitMeasureRequestConversion : global::Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation.INta2SubblockConverter
    {
        private global::Nokia.Marvin.Utilities.MarvinTraceSource trace;

        /// <summary>
        /// Performs data conversion from <see cref="Nokia.NtaBlockLibrary.SubBlock">SubBlock</see>
        /// to <see cref="Nokia.Chi.Product.Nta2.Nokia.Nta2.ISIAdaptor.ISIMessage">ISIMessage</see>.
        /// </summary>
        /// <param name="subblock">User application message.</param>
        /// <returns>ISI Message.</returns>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            // Each call replaces the trace field with a new trace source named after the
            // namespace.
            trace = new global::Nokia.Marvin.Utilities.MarvinTraceSource(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.",System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            
            // A subblock of any other type throws InvalidCastException here.
            AccelerometerUnitMeasureRequest STb = (AccelerometerUnitMeasureRequest)subblock;

            // One constant sets both the buffer size and the Length field, so they always match:
            // id, length, time and padding, 2 bytes each.
            ushort lengthCounter = 8;
            byte[] byte_arr = new byte[lengthCounter];
            int counter = 0;

            //0-1    8195    uint16 SubBlockHeader.MessageID, padding[3] SubBlockHeader.Filler1 SubBlockHeader.SubBlockType
            byte_arr[counter++] = HelperFunctions.MsOfWord((ushort)0x2003);
            byte_arr[counter++] = HelperFunctions.LsOfWord((ushort)0x2003);
            //2-3    8    uint16 SubBlockHeader.Length
            byte_arr[counter++] = HelperFunctions.MsOfWord(lengthCounter);
            byte_arr[counter++] = HelperFunctions.LsOfWord(lengthCounter);
            //4-5    1000    uint16 UnitMeasureReq.MeasurementTime  Measurement time in milliseconds.
            byte_arr[counter++] = HelperFunctions.MsOfWord(STb.Time);
            byte_arr[counter++] = HelperFunctions.LsOfWord(STb.Time);
            //Four byte alignment
            byte_arr[counter++] = 0x00;
            byte_arr[counter] = 0x00;

            return byte_arr;
        }
    }
}
