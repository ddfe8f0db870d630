using System;
using Nokia.NtaBlockLibrary;
using System.Collections.Generic;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Accelerometer calibrate request convert to ISI message.
    /// </summary>
    public class AccelerometerCalibrateRequestConversion : global::Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation.INta2SubblockConverter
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
            trace = new global::Nokia.Marvin.Utilities.MarvinTraceSource(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.",System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            AccelerometerCalibrateRequest STb = (AccelerometerCalibrateRequest)subblock;

            // Layout: id (2 bytes), length (2), filler (2), point count (2), then one
            // variable-size record per calibration point.
            List<byte> byteVecotr = new List<byte>();

            //0-1    8199    NTA_ACCEL_CALIBRATE_REQ    -- uint16 SubBlockHeader.MessageID, padding[3] SubBlockHeader.Filler1 SubBlockHeader.SubBlockType
            byteVecotr.Add(HelperFunctions.MsOfWord((ushort)8199));
            byteVecotr.Add(HelperFunctions.LsOfWord((ushort)8199));

            //136(can vary!)    NTA_ACCEL_CALIBRATE_REQ    -- uint16 SubBlockHeader.Length
            //should be counted at the end
            byteVecotr.Add(0x00);
            // Placeholder for the length. The real length is known only after the points are
            // written and is backfilled at indexes 2-3.
            byteVecotr.Add(0x00);

            //6,7    Filler; set to zero
            byteVecotr.Add(0x00);
            byteVecotr.Add(0x00);

            //8,9    10    uint16 Calibration.NumberOfCalibPoints
            byteVecotr.Add(HelperFunctions.MsOfWord(STb.NumberOfCalibPoints));
            byteVecotr.Add(HelperFunctions.LsOfWord(STb.NumberOfCalibPoints));
            //calculate ISI message length counter. already with 8 bytes
            ushort lengthCounter = 8;

            //16,17    140 uint16 Calibration.SensorPoints[0].Type
            //18,19    0    uint16 Calibration.SensorPoints[0].Sensor.Size
            //20,21    0    uint16 Calibration.SensorPoints[0].Sensor.Time
            //22,23    0    uint16 Calibration.SensorPoints[0].Sensor.RefValue[0]
            int numberOfSensCalPoints = STb.SensorCalibPoints.Count;
            // Each record holds type, size and time as big-endian words (6 bytes), then Size raw
            // reference bytes, then zero padding to a multiple of 4. For example, Size 3 gives 6 +
            // 3 = 9 bytes, padded by 3 to 12. RefRawValue must hold at least Size bytes.
            for (int i = 0; i < numberOfSensCalPoints; i++)
            {
                ushort struct_arr_lengthCounter = 0;
                //SENSOR_POINT_UNCALIB = 140
                byteVecotr.Add(HelperFunctions.MsOfWord((Int16)STb.SensorCalibPoints[i].PointType));
                byteVecotr.Add(HelperFunctions.LsOfWord((Int16)STb.SensorCalibPoints[i].PointType));
                struct_arr_lengthCounter += 2;
                //sensor size
                ushort sensorValueLenght = STb.SensorCalibPoints[i].Size;
                byteVecotr.Add(HelperFunctions.MsOfWord(sensorValueLenght));
                byteVecotr.Add(HelperFunctions.LsOfWord(sensorValueLenght));
                struct_arr_lengthCounter += 2;
                //sensor time
                byteVecotr.Add(HelperFunctions.MsOfWord(STb.SensorCalibPoints[i].Time));
                byteVecotr.Add(HelperFunctions.LsOfWord(STb.SensorCalibPoints[i].Time));
                struct_arr_lengthCounter += 2;
                //accelerometer reference raw data  
                for (int j = 0; j < sensorValueLenght; j++)
                {
                    byteVecotr.Add(STb.SensorCalibPoints[i].RefRawValue[j]);
                    struct_arr_lengthCounter++;
                }
                //make array 32 bit aligned
                uint mod = (uint)(4 - struct_arr_lengthCounter % 4) % 4;
                for (int k = 0; k < mod; k++)
                {
                    byteVecotr.Add(0x00);
                    struct_arr_lengthCounter++;
                }
                lengthCounter += struct_arr_lengthCounter;
            }

            //from index 2 to 3 after all - subblock lengt
            byteVecotr[2] = HelperFunctions.MsOfWord(lengthCounter);
            byteVecotr[3] = HelperFunctions.LsOfWord(lengthCounter);

            //create byte array
            byte[] temparray = new byte[lengthCounter];

            int index = 0;

            //read byte vector and put to byte array
            foreach (byte val in byteVecotr)
            {
                temparray[index++] += val;
            }

            return temparray;
        }
    }
}
