/*
 * Encodes an RfIcReadRequest into a 12-byte sub-block. After the id 0x1029 and the length 12, it
 * writes Identifier, Offset and DataLength as two-byte fields with the MsOfWord byte first, and
 * ends with two zero bytes.
 */
using System;
using System.Reflection;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;


namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class RficReadRequestConversion : INta2SubblockConverter
    {

        private MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase methodInfo = MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(methodInfo.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodInfo.GetCurrentMethod().DeclaringType.Name);
            // This cast throws InvalidCastException when given any other SubBlock type.
            RfIcReadRequest rfIcReadRequest = (RfIcReadRequest)subblock;

            // The size is fixed at five two-byte words plus two pad bytes, whatever DataLength
            // says, because the read request carries no data words.
            UInt16 length = 12;
            byte[] isiMessage = new byte[length];
            isiMessage[0] = HelperFunctions.MsOfWord(0x1029);
            isiMessage[1] = HelperFunctions.LsOfWord(0x1029);

            isiMessage[2] = HelperFunctions.MsOfWord(length);
            isiMessage[3] = HelperFunctions.LsOfWord(length);

            isiMessage[4] = HelperFunctions.MsOfWord((UInt16)rfIcReadRequest.Identifier);
            isiMessage[5] = HelperFunctions.LsOfWord((UInt16)rfIcReadRequest.Identifier);

            isiMessage[6] = HelperFunctions.MsOfWord((UInt16)rfIcReadRequest.Offset);
            isiMessage[7] = HelperFunctions.LsOfWord((UInt16)rfIcReadRequest.Offset);

            isiMessage[8] = HelperFunctions.MsOfWord((UInt16)rfIcReadRequest.DataLength);
            isiMessage[9] = HelperFunctions.LsOfWord((UInt16)rfIcReadRequest.DataLength);

            // The zero pair brings the size from 10 to 12, a multiple of four, matching the
            // padding the write request adds.
            isiMessage[10] = 0;
            isiMessage[11] = 0;
            
            return isiMessage;
        }
    } 
}
