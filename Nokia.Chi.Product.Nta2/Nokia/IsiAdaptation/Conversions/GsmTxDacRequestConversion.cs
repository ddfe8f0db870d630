/*
 * Builds the byte message for a GSM TX DAC request from a GsmTXDacRequest. An 18-byte header
 * holds, as two-byte words, block id 0x100B, the total length, band, channel, timeslot activity,
 * modulation, burst length, data type and the DAC size. Eight DAC tables follow, one per timeslot
 * from TS_0 to TS_7, and AddDacsToMessage writes each as exactly DataSize words. Two zero stuffing
 * bytes end the message.
 */
namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    using System;

    using global::Nokia.Marvin.Utilities;

    using global::Nokia.NtaBlockLibrary;

    /// <summary>
    /// This class will convert NTA subblocks to AB5300 NTA ISI messages
    /// </summary>
    public class GsmTxDacRequestConversion :
                     Nta2.IsiAdaptation.INta2SubblockConverter
    {
        private MarvinTraceSource trace;

        /// <summary>
        /// This method convert NTA2 blocks to AB5300 NTA isi message 
        /// </summary>
        /// <param name="subblock">An NTA subblock</param>
        /// <returns>Converted ISI message as bytes</returns>  
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            var method = System.Reflection.MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            this.trace.TraceVerbose("{0} called.", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            
            var gsmTXDacRequest = (GsmTXDacRequest)subblock;
            // The length counts the 18-byte header, eight tables of DataSize two-byte words and
            // the two stuffing bytes, so a DataSize of 3 gives 20 + 3 × 8 × 2 = 68 bytes.
            UInt16 messageLength = (UInt16)(20 + gsmTXDacRequest.DataSize * 8 * 2); ;            
            // The length is kept a multiple of four by adding two bytes when needed; for the
            // 68-byte example, 68 % 4 is 0, so nothing is added.
            bool suffixLengthOfTwo = (messageLength % 4) != 0;
            
            if (suffixLengthOfTwo) 
            {
                messageLength += 2;
            }

            var bytes = new byte[messageLength];
            //subblock id , "NTA_GSM_TX_DAC_REQ"            
            bytes[0] += HelperFunctions.MsOfWord((ushort)0x100B);            
            bytes[1] += HelperFunctions.LsOfWord((ushort)0x100B);

            //Length of subblock
            bytes[2] = HelperFunctions.MsOfWord((ushort)(messageLength));
            bytes[3] = HelperFunctions.LsOfWord((ushort)(messageLength));

            //RFBand
                       
            if (gsmTXDacRequest == null)
            {
                throw new ArgumentNullException("gsmTXDacRequest");
            }

            bytes[4] = HelperFunctions.MsOfWord((ushort)gsmTXDacRequest.RFBand);
            bytes[5] = HelperFunctions.LsOfWord((ushort)gsmTXDacRequest.RFBand);

            //Channel
            var channel = Convert.ToUInt16(gsmTXDacRequest.Channel);

            //INTERNALLYUSED
            bytes[6] = HelperFunctions.MsOfWord(channel);
            bytes[7] = HelperFunctions.LsOfWord(channel);

            //TS_ACTIVITY
            bytes[8] = HelperFunctions.MsOfWord(gsmTXDacRequest.TSActivityAsInt16);
            bytes[9] = HelperFunctions.LsOfWord(gsmTXDacRequest.TSActivityAsInt16);

            //MODULATION
            bytes[10] = HelperFunctions.MsOfWord(gsmTXDacRequest.Modulation);
            bytes[11] = HelperFunctions.LsOfWord(gsmTXDacRequest.Modulation);
           
            //BURST_LENGTH (no units or enumerations)
            bytes[12] = HelperFunctions.MsOfWord(gsmTXDacRequest.BurstLength);
            bytes[13] = HelperFunctions.LsOfWord(gsmTXDacRequest.BurstLength);
            
            //DATA_TYPE
            bytes[14] = HelperFunctions.MsOfWord((ushort)gsmTXDacRequest.DataType);
            bytes[15] = HelperFunctions.LsOfWord((ushort)gsmTXDacRequest.DataType);

            //DAC_SIZE
            bytes[16] = HelperFunctions.MsOfWord(gsmTXDacRequest.DataSize);
            bytes[17] = HelperFunctions.LsOfWord(gsmTXDacRequest.DataSize);

            // bytesIndex marks where the next table starts and moves on by DataSize × 2 after each
            // one. With DataSize 3 the tables begin at 18, 24, 30 and so on up to 60, and the
            // stuffing falls at 66-67 of the 68 bytes.
            int bytesIndex = 18;

            AddDacsToMessage(bytesIndex, bytes, gsmTXDacRequest.TS_0_DAC, gsmTXDacRequest.DataSize);
            bytesIndex += gsmTXDacRequest.DataSize * 2;

            AddDacsToMessage(bytesIndex, bytes, gsmTXDacRequest.TS_1_DAC, gsmTXDacRequest.DataSize);
            bytesIndex += gsmTXDacRequest.DataSize * 2;

            AddDacsToMessage(bytesIndex, bytes, gsmTXDacRequest.TS_2_DAC, gsmTXDacRequest.DataSize);
            bytesIndex += gsmTXDacRequest.DataSize * 2;

            AddDacsToMessage(bytesIndex, bytes, gsmTXDacRequest.TS_3_DAC, gsmTXDacRequest.DataSize);
            bytesIndex += gsmTXDacRequest.DataSize * 2;

            AddDacsToMessage(bytesIndex, bytes, gsmTXDacRequest.TS_4_DAC, gsmTXDacRequest.DataSize);
            bytesIndex += gsmTXDacRequest.DataSize * 2;

            AddDacsToMessage(bytesIndex, bytes, gsmTXDacRequest.TS_5_DAC, gsmTXDacRequest.DataSize);
            bytesIndex += gsmTXDacRequest.DataSize * 2;

            AddDacsToMessage(bytesIndex, bytes, gsmTXDacRequest.TS_6_DAC, gsmTXDacRequest.DataSize);
            bytesIndex += gsmTXDacRequest.DataSize * 2;

            AddDacsToMessage(bytesIndex, bytes, gsmTXDacRequest.TS_7_DAC, gsmTXDacRequest.DataSize);
            bytesIndex += gsmTXDacRequest.DataSize * 2;

            //Stuffing
            bytes[bytesIndex] += 0;
            // Both stuffing bytes stay zero, because a new array starts zeroed and adding 0
            // changes nothing.
            bytes[bytesIndex + 1] += 0;

            return bytes;
        }

        /// <summary>
        /// Writes exactly dacSize words from nOffset, taking them from tempArray and writing zeros
        /// once the array runs out; entries past dacSize are not written. For dacSize 4 and an
        /// array of two values, the first four bytes hold those two words split by MsOfWord and
        /// LsOfWord, and the last four bytes are zero. nOffset is a local copy, so the caller must
        /// advance its own index by dacSize × 2.
        /// </summary>
        private static void AddDacsToMessage(int nOffset, byte[] bytes, UInt16[] tempArray, UInt16 dacSize)
        {
            for (int i = 0; i < dacSize; i++)
            {
                if (i < tempArray.Length)
                {
                    bytes[nOffset] = HelperFunctions.MsOfWord(tempArray[i]);
                    bytes[nOffset + 1] = HelperFunctions.LsOfWord(tempArray[i]);
                }
                else
                {
                    bytes[nOffset] = 0x00;
                    bytes[nOffset + 1] = 0x00;
                }
                nOffset += 2;
            }
        }
    }
}
