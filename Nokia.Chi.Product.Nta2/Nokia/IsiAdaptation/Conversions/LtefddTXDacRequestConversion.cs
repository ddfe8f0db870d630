/*
 * Serializes an LtefddTXDacRequest into a big-endian subblock byte array. Each field is appended
 * as a two-byte word to a growing list while subblock_offset counts the bytes. The list is then
 * padded to a multiple of four, and the final length is written into the placeholder at bytes 2-3.
 * Finally the list is copied into an array of exactly that length.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LtefddTXDacRequestConversion : INta2SubblockConverter
    {
        #region INta2SubblockConverter Members

        MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            LtefddTXDacRequest lteSubBlock = (LtefddTXDacRequest)subblock;

            // byteResult collects the bytes in order, and subblock_offset must always equal its
            // count, because it later sizes the returned array and becomes the length field.
            List<byte> byteResult = new List<byte>();
            UInt16 subblock_offset = 0;

            // sublock id
            byteResult.Add(HelperFunctions.MsOfWord((ushort)TXS_ISI_Constants.TXS_DAC_REQ));
            byteResult.Add(HelperFunctions.LsOfWord((ushort)TXS_ISI_Constants.TXS_DAC_REQ));
            subblock_offset += 2;

            // dummy
            byteResult.Add(0x00);
            byteResult.Add(0x00);
            subblock_offset += 2;

            // A direct cast lets null through, while a subblock of another type already fails at
            // the cast with InvalidCastException; null is rejected here.
            if (lteSubBlock == null)
            {
                throw new ArgumentNullException("LtefddTXDacRequest");
            }

            //Rf band
            byteResult.Add(HelperFunctions.MsOfWord((ushort)lteSubBlock.RFBand));
            byteResult.Add(HelperFunctions.LsOfWord((ushort)lteSubBlock.RFBand));
            subblock_offset += 2;

            //lte channle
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

            //resource start block index
            byteResult.Add(HelperFunctions.MsOfWord(lteSubBlock.ResourceStartBlockIndex));
            byteResult.Add(HelperFunctions.LsOfWord(lteSubBlock.ResourceStartBlockIndex));
            subblock_offset += 2;

            //cyclicprefix
            byteResult.Add(HelperFunctions.MsOfWord(lteSubBlock.CyclicPrefix));
            byteResult.Add(HelperFunctions.LsOfWord(lteSubBlock.CyclicPrefix));
            subblock_offset += 2;

            //modulation
            byteResult.Add(HelperFunctions.MsOfWord((ushort)lteSubBlock.Modulation));
            byteResult.Add(HelperFunctions.LsOfWord((ushort)lteSubBlock.Modulation));
            subblock_offset += 2;

            //stepduration
            byteResult.Add(HelperFunctions.MsOfWord(lteSubBlock.StepDuration));
            byteResult.Add(HelperFunctions.LsOfWord(lteSubBlock.StepDuration));
            subblock_offset += 2;

            //DataSize
            byteResult.Add(HelperFunctions.MsOfWord(lteSubBlock.DataSize));
            byteResult.Add(HelperFunctions.LsOfWord(lteSubBlock.DataSize));
            subblock_offset += 2;

            //NumberOfSteps
            byteResult.Add(HelperFunctions.MsOfWord(lteSubBlock.NumberOfSteps));
            byteResult.Add(HelperFunctions.LsOfWord(lteSubBlock.NumberOfSteps));
            subblock_offset += 2;

            //dummy
            byteResult.Add(0x00);
            byteResult.Add(0x00);
            subblock_offset += 2;

            // The fixed fields come to 28 bytes, and each TxControlData word adds two more.
            foreach (UInt16 data in lteSubBlock.TxControlData)
            {
                byteResult.Add(HelperFunctions.MsOfWord(data));
                byteResult.Add(HelperFunctions.LsOfWord(data));
                subblock_offset += 2;
            }

            // The offset is always even, so one two-byte pad is enough. With three control words
            // the size is 28 + 6 = 34, and 34 % 4 = 2, so the pad brings it to 36; with an even
            // number of words no pad is added.
            if ((subblock_offset % 4) != 0)
            {
                byteResult.Add(0x00);
                byteResult.Add(0x00);
                subblock_offset += 2;
            }

            //fill the 3rd and 4th with the sunblockoffset value.
            byteResult[2] = HelperFunctions.MsOfWord(subblock_offset);
            byteResult[3] = HelperFunctions.LsOfWord(subblock_offset);
            // The array is sized from subblock_offset and filled from the list, so the two must
            // agree for the copy to fill the array exactly.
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
