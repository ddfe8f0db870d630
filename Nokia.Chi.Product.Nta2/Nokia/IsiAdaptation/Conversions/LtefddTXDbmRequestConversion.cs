/*
 * Serializes an LtefddTXDbmRequest into a big-endian subblock. Two-byte words are appended to a
 * list while subblock_offset tracks the byte count, and the per-step power values follow the
 * header fields. Zero bytes then pad the total to a multiple of four, and the final size is
 * patched into bytes 2-3. The list is then copied into an array of exactly that size.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LtefddTXDbmRequestConversion : INta2SubblockConverter
    {
        #region INta2SubblockConverter Members

        MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            // subblock_offset must match byteResult.Count at every step, since it both sizes the
            // returned array and becomes the length word.
            List<byte> byteResult = new List<byte>();
            UInt16 subblock_offset = 0;

            // sublock id
            byteResult.Add(HelperFunctions.MsOfWord((ushort)TXS_ISI_Constants.TXS_DBM_REQ));
            byteResult.Add(HelperFunctions.LsOfWord((ushort)TXS_ISI_Constants.TXS_DBM_REQ));
            subblock_offset += 2;

            // dummy
            byteResult.Add(0x00);
            byteResult.Add(0x00);
            subblock_offset += 2;


            //Cast as LTE sub block
            LtefddTXDbmRequest lteSubBlock = (LtefddTXDbmRequest)subblock;
            // Null passes the cast and is rejected here; a subblock of another type fails earlier,
            // at the cast, with InvalidCastException.
            if (lteSubBlock == null)
            {
                throw new ArgumentNullException("LtefddTxDbmRequest");
            }

            //rf_band
            byteResult.Add(HelperFunctions.MsOfWord((ushort)lteSubBlock.RFBand));
            byteResult.Add(HelperFunctions.LsOfWord((ushort)lteSubBlock.RFBand));
            subblock_offset += 2;

            //lte channel
            UInt16 tempChannel = Convert.ToUInt16(lteSubBlock.Channel);
            byteResult.Add(HelperFunctions.MsOfWord(tempChannel));
            byteResult.Add(HelperFunctions.LsOfWord(tempChannel));
            subblock_offset += 2;
                       
            //select path
            byteResult.Add(HelperFunctions.MsOfWord((ushort)lteSubBlock.RFSignalPath));
            byteResult.Add(HelperFunctions.LsOfWord((ushort)lteSubBlock.RFSignalPath));
            subblock_offset += 2;

            //bandwidth
            byteResult.Add(HelperFunctions.MsOfWord(lteSubBlock.Bandwidth));
            byteResult.Add(HelperFunctions.LsOfWord(lteSubBlock.Bandwidth));
            subblock_offset += 2;

            //resource block
            byteResult.Add(HelperFunctions.MsOfWord(lteSubBlock.ResourceBlocks));
            byteResult.Add(HelperFunctions.LsOfWord(lteSubBlock.ResourceBlocks));
            subblock_offset += 2;

            //resource block start index
            byteResult.Add(HelperFunctions.MsOfWord(lteSubBlock.ResourceBlockStartIndex));
            byteResult.Add(HelperFunctions.LsOfWord(lteSubBlock.ResourceBlockStartIndex));
            subblock_offset += 2;

            // cyclicPrefix
            byteResult.Add(HelperFunctions.MsOfWord(lteSubBlock.CyclicPrefix));
            byteResult.Add(HelperFunctions.LsOfWord(lteSubBlock.CyclicPrefix));
            subblock_offset += 2;

            // Modulation
            byteResult.Add(HelperFunctions.MsOfWord((ushort)lteSubBlock.Modulation));
            byteResult.Add(HelperFunctions.LsOfWord((ushort)lteSubBlock.Modulation));
            subblock_offset += 2;

            // stepDuration
            byteResult.Add(HelperFunctions.MsOfWord(lteSubBlock.StepDuration));
            byteResult.Add(HelperFunctions.LsOfWord(lteSubBlock.StepDuration));
            subblock_offset += 2;

            // numberOfSteps
            UInt16 numberOfSteps = lteSubBlock.NumberOfSteps;
            byteResult.Add(HelperFunctions.MsOfWord(numberOfSteps));
            byteResult.Add(HelperFunctions.LsOfWord(numberOfSteps));
            subblock_offset += 2;

            // power wave table ASIC direct gain value
            for (int i = 0; i < numberOfSteps; i++)
            {
                byteResult.Add(HelperFunctions.MsOfWord(lteSubBlock.Power[i]));
                byteResult.Add(HelperFunctions.LsOfWord(lteSubBlock.Power[i]));
                subblock_offset += 2;
            }

            // add padding
            UInt16 extraRowsNeeded = (UInt16)(4 - subblock_offset % 4);
            if (extraRowsNeeded < 4)
            {
                for (int i = 0; i < extraRowsNeeded; i++)
                {
                    byteResult.Add(0x00);
                    subblock_offset++;
                }
            }

            // Bytes 2-3 receive the padded size in place of the placeholder.
            byteResult[2] = HelperFunctions.MsOfWord(subblock_offset);
            byteResult[3] = HelperFunctions.LsOfWord(subblock_offset);

            // The output array is sized by subblock_offset and filled in list order.
            byte[] returnByteArray = new byte[subblock_offset];

            int returnByteArrayCounter = 0;
            foreach (byte b in byteResult)
            {
                returnByteArray[returnByteArrayCounter] = b;
                returnByteArrayCounter++;
            }

            return returnByteArray;
        }

        #endregion
    }
}
