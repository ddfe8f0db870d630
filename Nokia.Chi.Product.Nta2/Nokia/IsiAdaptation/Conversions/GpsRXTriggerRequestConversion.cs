/*
 * Encodes a GpsRXTriggerRequest as a fixed 12 byte subblock with id 0x1c01, ready to be appended
 * to the request message that ChiNta2 builds.
 */
using System;
using System.Reflection;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class GpsRXTriggerRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase method = System.Reflection.MethodBase.GetCurrentMethod();
            // A new trace source is created on every call.
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            // Any other subblock type throws InvalidCastException here.
            GpsRXTriggerRequest gpstrig_req = (GpsRXTriggerRequest)subblock;

            // Layout: id at 0-1, length 12 at 2-3, two zero bytes at 4-5, SampleCount at 6,
            // IntegrationCount at 7, TriggerLevel at 8-9 and Timeout at 10-11.
            UInt16 subblock_length = 12;
            byte[] subblock_bytes = new byte[12];
            int sb_inds = 0;

            subblock_bytes[sb_inds++] = HelperFunctions.MsOfWord((UInt16)0x1c01);
            subblock_bytes[sb_inds++] = HelperFunctions.LsOfWord((UInt16)0x1c01);
            subblock_bytes[sb_inds++] = HelperFunctions.MsOfWord(subblock_length);
            subblock_bytes[sb_inds++] = HelperFunctions.LsOfWord(subblock_length);

            // Bytes 4 and 5 are zero whatever the request holds.
            subblock_bytes[sb_inds++] = 0;
            subblock_bytes[sb_inds++] = 0;
            subblock_bytes[sb_inds++] = gpstrig_req.SampleCount;
            subblock_bytes[sb_inds++] = gpstrig_req.IntegrationCount;
            subblock_bytes[sb_inds++] = HelperFunctions.MsOfWord(gpstrig_req.TriggerLevel);
            subblock_bytes[sb_inds++] = HelperFunctions.LsOfWord(gpstrig_req.TriggerLevel);
            subblock_bytes[sb_inds++] = HelperFunctions.MsOfWord(gpstrig_req.Timeout);
            subblock_bytes[sb_inds] = HelperFunctions.LsOfWord(gpstrig_req.Timeout);

            return subblock_bytes;
        }
    }
}
