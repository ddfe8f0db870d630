/*
 * Serialises a backup-battery discharge-test request into an eight-byte array. The layout matches
 * the charge-test request except that the leading id is 0x1407.
 */
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;


namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class EmBackupBatteryDischargeTestRequestConversion: INta2SubblockConverter
    {
        private MarvinTraceSource trace = null;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase mBase = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(mBase.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            EmBackupBatteryDischargeTestRequest request = (EmBackupBatteryDischargeTestRequest)subblock;

            ushort subblockLen = 8;

            byte[] isiMessage = new byte[subblockLen];
            int pos = 0;
            isiMessage[pos++] = HelperFunctions.MsOfWord((ushort)0x1407);
            isiMessage[pos++] = HelperFunctions.LsOfWord((ushort)0x1407);

            isiMessage[pos++] = HelperFunctions.MsOfWord((ushort)subblockLen);
            isiMessage[pos++] = HelperFunctions.LsOfWord((ushort)subblockLen);

            // Time is cast to ushort, so in the default unchecked context only its low 16 bits are
            // sent.
            isiMessage[pos++] = HelperFunctions.MsOfWord((ushort)request.Time);
            isiMessage[pos++] = HelperFunctions.LsOfWord((ushort)request.Time);

            // reserved 2 bytes
            isiMessage[pos++] = 0;
            // Index 7 closes the eight-byte array, so pos is not advanced. The explicit zero
            // matches the array's initial contents.
            isiMessage[pos] = 0;

            return isiMessage;
        }
    }
}
