/*
 * Encodes an RfIcWriteRequest, data words included, into a sub-block whose size depends on
 * DataLength. Ten header bytes hold id 0x102B, the total length, Identifier, Offset and
 * DataLength. The Data words follow at two bytes each, and the total is padded up to a multiple of
 * four.
 */
using System;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using System.Reflection;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class RficWriteRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase methodInfo = MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(methodInfo.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodInfo.GetCurrentMethod().DeclaringType.Name);
            RfIcWriteRequest rfIcWriteRequest = (RfIcWriteRequest)subblock;

            // The size is ten fixed bytes plus two per data word; for a DataLength of 2 this gives
            // 14.
            UInt16 length = (UInt16)(10 + 2*rfIcWriteRequest.DataLength);
            int reminder = ((UInt16)length) % 4;
            // The size is always even, so the remainder is 0 or 2, and adding 2 rounds it up: 14
            // becomes 16, while a DataLength of 3 already gives 16 and needs no padding.
            if (reminder != 0)
                length += 2;
           
            byte[] isiMessage = new byte[length];
            isiMessage[0] = HelperFunctions.MsOfWord(0x102B);
            isiMessage[1] = HelperFunctions.LsOfWord(0x102B);

            // The length field receives the padded size, not the unpadded one.
            isiMessage[2] = HelperFunctions.MsOfWord(length);
            isiMessage[3] = HelperFunctions.LsOfWord(length);

            isiMessage[4] = HelperFunctions.MsOfWord((UInt16)rfIcWriteRequest.Identifier);
            isiMessage[5] = HelperFunctions.LsOfWord((UInt16)rfIcWriteRequest.Identifier);

            isiMessage[6] = HelperFunctions.MsOfWord((UInt16)rfIcWriteRequest.Offset);
            isiMessage[7] = HelperFunctions.LsOfWord((UInt16)rfIcWriteRequest.Offset);

            isiMessage[8] = HelperFunctions.MsOfWord((UInt16)rfIcWriteRequest.DataLength);
            isiMessage[9] = HelperFunctions.LsOfWord((UInt16)rfIcWriteRequest.DataLength);

            int offset = 10;
            // Words are placed from byte 10 in the order Data enumerates them; the buffer was
            // sized from DataLength, so Data must hold no more than DataLength words for the
            // writes to stay in range.
            foreach (UInt16 data in rfIcWriteRequest.Data)
            {
                isiMessage[offset] = HelperFunctions.MsOfWord(data);
                isiMessage[offset+1] = HelperFunctions.LsOfWord(data);
                offset += 2;
            }
            if (reminder != 0)
            {
                isiMessage[offset] = 0;
                isiMessage[offset] = 0;
            }
                    
            return isiMessage;
        }
    } 
}
