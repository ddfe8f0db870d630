/*
 * Encodes a GpsRXCnoRequest as a fixed 8 byte subblock with id 0x1c03 and length 8, followed by
 * SampleCount, IntegrationCount and Time as two bytes.
 */
using System;
using System.Reflection;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class GpsRXCnoRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase method = System.Reflection.MethodBase.GetCurrentMethod();
            // A new trace source is created on every call.
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            // Any other subblock type throws InvalidCastException here.
            GpsRXCnoRequest gpscord_req = (GpsRXCnoRequest)subblock;

            // The length field counts the whole subblock, including its four header bytes, so it
            // equals the array size.
            UInt16 subblock_length = 8;
            byte[] subblock_bytes = new byte[8];
            int sb_inds = 0;

            subblock_bytes[sb_inds++] = HelperFunctions.MsOfWord((UInt16)0x1c03);
            subblock_bytes[sb_inds++] = HelperFunctions.LsOfWord((UInt16)0x1c03);
            subblock_bytes[sb_inds++] = HelperFunctions.MsOfWord(subblock_length);
            subblock_bytes[sb_inds++] = HelperFunctions.LsOfWord(subblock_length);

            subblock_bytes[sb_inds++] = gpscord_req.SampleCount;
            subblock_bytes[sb_inds++] = gpscord_req.IntegrationCount;
            subblock_bytes[sb_inds++] = HelperFunctions.MsOfWord(gpscord_req.Time);
            subblock_bytes[sb_inds] = HelperFunctions.LsOfWord(gpscord_req.Time);

            return subblock_bytes;
        }
    }
}
