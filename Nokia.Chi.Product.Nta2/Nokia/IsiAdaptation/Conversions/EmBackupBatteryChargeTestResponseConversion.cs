/*
 * Parses a backup-battery charge-test response into an EmBackupBatteryChargeTestResponse after
 * checking the leading subblock id. A mismatch is traced and raises InvalidDataException.
 */
using System;
using System.Reflection;
using System.IO;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;


namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class EmBackupBatteryChargeTestResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace = null;

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase mBase = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(mBase.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            UInt32 offset = 0;
            var subId = HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;
            if (subId != (ushort)SubBlockId.RxEM_BackupBattery_ChargeTest_Response)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", MethodBase.GetCurrentMethod().DeclaringType.Name, subId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            var subBlockLen = HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;

            //Response message
            var xresult = new EmBackupBatteryChargeTestResponse();
            // Fields follow the four-byte id and length header at fixed offsets: status 4 to 5,
            // info 6 to 7, initial voltage 8 to 9, result voltage 10 to 11. At least twelve bytes
            // are required.
            xresult.Status = HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]); offset += 2;
            xresult.Info = HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]); offset += 2;
            // The voltages use UMsLsToWord, the same helper as the id and length, while status and
            // info use MsLsToWord.
            xresult.InitialVoltage = HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]); offset += 2;
            // The final read leaves offset unchanged because nothing follows it.
            xresult.ResultVoltage = HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]);
            return xresult;
        }
    }
}
