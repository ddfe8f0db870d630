using System;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;
using System.Reflection;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Class is responsible to transfer Alignment Request,
    /// which is used to request TD-SCDMA UE Tx alignment,
    /// to be as binary message.
    /// </summary>
    public class TdscdmaTxAlignRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;
        /// <summary>
        /// convert an Alignment Request to binary message representation.
        /// </summary>
        /// <param name="subblock">Alignment Request</param>
        /// <returns>byte message of AlignmentRequest</returns>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            trace = new MarvinTraceSource(MethodBase.GetCurrentMethod().DeclaringType.Namespace); trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            TdscdmaTXAlignRequest alignmentRequest = subblock as TdscdmaTXAlignRequest;
            
            //The subBlock Length is constant 0x0C
            const UInt16 ByteLen = 0x0C;
            Byte[] lteTxAlignReq = new Byte[ByteLen];
            
            //Align_Req = 0x1047
            lteTxAlignReq[0x00] = HelperFunctions.MsOfWord(0x1047);
            lteTxAlignReq[0x01] = HelperFunctions.LsOfWord(0x1047);

            // The length counts the whole subblock, including the id and length words themselves.
            lteTxAlignReq[0x02] = HelperFunctions.MsOfWord(ByteLen);
            lteTxAlignReq[0x03] = HelperFunctions.LsOfWord(ByteLen);

            lteTxAlignReq[0x04] = HelperFunctions.MsOfWord((UInt16)alignmentRequest.RFBand);
            lteTxAlignReq[0x05] = HelperFunctions.LsOfWord((UInt16)alignmentRequest.RFBand);


            // Convert.ToUInt16 throws instead of truncating when Channel falls outside 0..65535.
            UInt16 channel = Convert.ToUInt16(alignmentRequest.Channel);
            lteTxAlignReq[0x06] = HelperFunctions.MsOfWord(channel);
            lteTxAlignReq[0x07] = HelperFunctions.LsOfWord(channel);

            lteTxAlignReq[0x08] = HelperFunctions.MsOfWord(alignmentRequest.Duration);
            lteTxAlignReq[0x09] = HelperFunctions.LsOfWord(alignmentRequest.Duration);

            lteTxAlignReq[0x0A] = HelperFunctions.MsOfWord(alignmentRequest.ConfigPattern);
            lteTxAlignReq[0x0B] = HelperFunctions.LsOfWord(alignmentRequest.ConfigPattern);
            return lteTxAlignReq;

        }
    }
}
