using System;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Serialises an FDD TX align request into a fixed 12-byte big-endian subblock. The fields are
    /// id, length, band, channel, duration and config pattern, two bytes each.
    /// </summary>
    public class LtefddTXAlignRequestConversion : INta2SubblockConverter
    {
		#region INta2SubblockConverter Members

        MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            LtefddTXAlignRequest lteSubblock = (LtefddTXAlignRequest) subblock;

            // calculating subblock offset:
            // -10 bytes (2 for subblock, 2 for offset, 2 for rfbant, 2 for lte channel, 2 for duration) 
            //  +2 for config pattern
            UInt16 subblock_offset = 12;

			// create a byte array with the same amount of space as this sub block.
			byte[] returnBytes = new byte[subblock_offset];
            // then copy the subblock id bytes to the first two elements.
            returnBytes[0] = HelperFunctions.MsOfWord((ushort)TXS_ISI_Constants.TXS_ALIGN_RX_REQ);
            returnBytes[1] = HelperFunctions.LsOfWord((ushort)TXS_ISI_Constants.TXS_ALIGN_RX_REQ);

            // The new array starts zeroed, so += stores the byte unchanged. The length field
            // counts the whole subblock, header included.
            returnBytes[2] += HelperFunctions.MsOfWord((UInt16)(subblock_offset));
            returnBytes[3] += HelperFunctions.LsOfWord((UInt16)(subblock_offset));

            // then copy the rest of the elements

            // RF Band
            returnBytes[4] = (HelperFunctions.MsOfWord((UInt16)lteSubblock.RFBand));
            returnBytes[5] = (HelperFunctions.LsOfWord((UInt16)lteSubblock.RFBand));

            // LTE Channel
            UInt16 lteChannel = Convert.ToUInt16(lteSubblock.Channel);
            returnBytes[6] = (HelperFunctions.MsOfWord(lteChannel));
            returnBytes[7] = (HelperFunctions.LsOfWord(lteChannel));

            // Duration
            returnBytes[8] =HelperFunctions.MsOfWord(lteSubblock.Duration);
            returnBytes[9] =HelperFunctions.LsOfWord(lteSubblock.Duration);

            // These are the last two bytes of the array, so any added field needs subblock_offset
            // raised by two.
            returnBytes[10] = HelperFunctions.MsOfWord(lteSubblock.ConfigPattern);
            returnBytes[11] = HelperFunctions.LsOfWord(lteSubblock.ConfigPattern);

            return returnBytes;
        }

        #endregion
    }
}
