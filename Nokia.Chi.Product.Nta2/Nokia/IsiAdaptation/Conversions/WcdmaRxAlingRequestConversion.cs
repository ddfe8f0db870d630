/*
 * Serializes a WcdmaRXAlignRequest into a fixed 16-byte array of eight two-byte fields: subblock
 * id, length, band, channel, signal path, expected level, duration and config pattern. Unlike the
 * calibration request encoders in this folder, it has no padding and no point count, and every
 * field sits at a fixed offset.
 */
using System;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class WcdmaRxAlingRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Rebuilt on every call from the declaring type's namespace; it only logs method entry.
        /// </summary>
        private MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            var method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose(
                "{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            // 16 = eight 2-byte words, and the same value fills the length field.
            ushort MESSAGE_SIZE = 16;
            var Isimessage = new byte[MESSAGE_SIZE];

            //Subblock ID
            Isimessage[0] += HelperFunctions.MsOfWord((ushort)0x1041);
            Isimessage[1] += HelperFunctions.LsOfWord((ushort)0x1041);

            //Subblock length
            Isimessage[2] += HelperFunctions.MsOfWord(MESSAGE_SIZE);
            Isimessage[3] += HelperFunctions.LsOfWord(MESSAGE_SIZE);
            // The header is written before this cast runs; a subblock of another runtime type
            // throws InvalidCastException here.
            var wcdmaRxAlignRequest = (WcdmaRXAlignRequest)subblock;

            // A null subblock passes the cast unchanged, so this check turns it into
            // ArgumentNullException before any field is read.
            if (wcdmaRxAlignRequest == null)
            {
                throw new ArgumentNullException("wcdmaRxAlignRequest");
            }

            //RFBand
            var RFBand = wcdmaRxAlignRequest.RFBand;
            Isimessage[4] = HelperFunctions.MsOfWord((ushort)RFBand);
            Isimessage[5] = HelperFunctions.LsOfWord((ushort)RFBand);

            //RFChannel
            ushort Channel = Convert.ToUInt16(wcdmaRxAlignRequest.Channel);
            Isimessage[6] = HelperFunctions.MsOfWord(Channel);
            Isimessage[7] = HelperFunctions.LsOfWord(Channel);

            //RFSignalPath
            Isimessage[8] = HelperFunctions.MsOfWord((ushort)wcdmaRxAlignRequest.RFSignalPath);
            Isimessage[9] = HelperFunctions.LsOfWord((ushort)wcdmaRxAlignRequest.RFSignalPath);

            //ExpectedLevel
            Isimessage[10] = HelperFunctions.MsOfWord(wcdmaRxAlignRequest.ExpectedLevel);
            Isimessage[11] = HelperFunctions.LsOfWord(wcdmaRxAlignRequest.ExpectedLevel);

            //Duration
            Isimessage[12] = HelperFunctions.MsOfWord(wcdmaRxAlignRequest.Duration);
            Isimessage[13] = HelperFunctions.LsOfWord(wcdmaRxAlignRequest.Duration);

            //ConfigPattern
            Isimessage[14] = HelperFunctions.MsOfWord(wcdmaRxAlignRequest.ConfigPattern);
            Isimessage[15] = HelperFunctions.LsOfWord(wcdmaRxAlignRequest.ConfigPattern);
            return Isimessage;
        }
    }
}
