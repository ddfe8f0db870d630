/*
 * Serializes an LtetddRXIqRequest into a fixed 20-byte big-endian subblock of ten words: id,
 * length, RF band, channel, signal path, bandwidth, radio frame activity, IQ select, expected
 * level and a zero pad word. Each field is written at a fixed index, so the indices define the
 * wire layout.
 */
using System;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LtetddRXIqRequestConversion : INta2SubblockConverter
    {
        #region INta2SubblockConverter Members

        MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            // Nine data words make 18 bytes. The two-byte pad at bytes 18-19 lifts the size to 20,
            // a multiple of four, and 20 is also written as the length field.
            UInt16 subblock_offset = 20;

            // create a byte array with the same amount of space as this sub block.
            byte[] return_bytes = new byte[subblock_offset];

            // then copy the subblock id bytes to the first two elements.
            return_bytes[0] += (HelperFunctions.MsOfWord((ushort)Lte_TDD_ISI_Constants.CMU200_TDDCH_RXIQ_REQ));
            return_bytes[1] += (HelperFunctions.LsOfWord((ushort)Lte_TDD_ISI_Constants.CMU200_TDDCH_RXIQ_REQ));

            // then copy the rest of the elements
            return_bytes[2] += (HelperFunctions.MsOfWord(subblock_offset));
            return_bytes[3] += (HelperFunctions.LsOfWord(subblock_offset));

            LtetddRXIqRequest lteSubblock = (LtetddRXIqRequest)subblock;
            // Null passes the cast and is rejected here, after the header bytes are set; another
            // subblock type fails at the cast with InvalidCastException.
            if (lteSubblock == null)
            {
                throw new ArgumentNullException("LtetddRXIqRequest");
            }

            // rf band
            return_bytes[4] = (HelperFunctions.MsOfWord((UInt16)lteSubblock.RFBand));
            return_bytes[5] = (HelperFunctions.LsOfWord((UInt16)lteSubblock.RFBand));

            // lte channel
            UInt16 lteChannel = Convert.ToUInt16(lteSubblock.Channel);
            return_bytes[6] = (HelperFunctions.MsOfWord(lteChannel));
            return_bytes[7] = (HelperFunctions.LsOfWord(lteChannel));

            // select path
            return_bytes[8] = (HelperFunctions.MsOfWord((UInt16)lteSubblock.RFSignalPath));
            return_bytes[9] = (HelperFunctions.LsOfWord((UInt16)lteSubblock.RFSignalPath));

            //bandwidth
            return_bytes[10] = (HelperFunctions.MsOfWord(lteSubblock.Bandwidth));
            return_bytes[11] = (HelperFunctions.LsOfWord(lteSubblock.Bandwidth));

            //activity
            return_bytes[12] = (HelperFunctions.MsOfWord(lteSubblock.RadioFrameActivityAsInt16));
            return_bytes[13] = (HelperFunctions.LsOfWord(lteSubblock.RadioFrameActivityAsInt16));

            //select IQ type
            return_bytes[14] = (HelperFunctions.MsOfWord((UInt16)lteSubblock.IQSelect));
            return_bytes[15] = (HelperFunctions.LsOfWord((UInt16)lteSubblock.IQSelect));

            //expected level
            return_bytes[16] = (HelperFunctions.MsOfWord(lteSubblock.ExpectedLevel));
            return_bytes[17] = (HelperFunctions.LsOfWord(lteSubblock.ExpectedLevel));

            //pad 2 bytes
            return_bytes[18] = 0;
            return_bytes[19] = 0;

            return return_bytes;
        }

        #endregion
    }
}
