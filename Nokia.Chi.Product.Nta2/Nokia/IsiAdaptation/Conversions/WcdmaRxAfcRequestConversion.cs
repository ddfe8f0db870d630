/*
 * Serializes a WcdmaRXAfcCalibRequest into a fixed 20-byte array for the ISI side. ToIsiMessage
 * casts the incoming SubBlock, then writes an 8-byte header (subblock id, length, two padding
 * bytes, point count) followed by one 12-byte point record. The point count is hard-wired to 1, so
 * only the request's single Point property is ever encoded. The trace field is rebuilt on each
 * call and is used only for the entry message.
 */
using System;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class WcdmaRxAfcRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Replaced with a new trace source, named after the declaring type's namespace, on every
        /// ToIsiMessage call, so it never carries state from one call to the next.
        /// </summary>
        private MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            var method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose(
                "{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            // A SubBlock of any other runtime type throws InvalidCastException here; a null
            // subblock passes the cast and fails with NullReferenceException at the first Point
            // access.
            var subblockRxGainCalibRequest = (WcdmaRXAfcCalibRequest)subblock;
            // 20 = 8 header bytes + one 12-byte point (4 time + 2 band + 2 channel + 2 signal path
            // + 2 level); the same value is written into the length field.
            ushort MESSAGE_SIZE = 20;
            var isimessage = new byte[MESSAGE_SIZE];

            //Subblock ID
            isimessage[0] = HelperFunctions.MsOfWord((ushort)0x10A2);
            isimessage[1] = HelperFunctions.LsOfWord((ushort)0x10A2);

            //Subblock length
            isimessage[2] = HelperFunctions.MsOfWord(MESSAGE_SIZE);
            isimessage[3] = HelperFunctions.LsOfWord(MESSAGE_SIZE);

            //Padding
            isimessage[4] = 0x00;
            isimessage[5] = 0x00;

            //Number Of points
            isimessage[6] = 0x00;
            // Together with the zero byte above, the count word is fixed at 1, matching the one
            // Point this method writes.
            isimessage[7] = 0x01;
            // j walks the single point record from offset 8 up to 19, the last index of the
            // 20-byte array.
            int j = 8;
            //First point

            //Time
            isimessage[j++] = HelperFunctions.HiByteOfDWord(subblockRxGainCalibRequest.Point.Time);
            isimessage[j++] = HelperFunctions.HMidByteOfDWord(subblockRxGainCalibRequest.Point.Time);
            isimessage[j++] = HelperFunctions.LMidByteOfDWord(subblockRxGainCalibRequest.Point.Time);
            isimessage[j++] = HelperFunctions.LoByteOfDWord(subblockRxGainCalibRequest.Point.Time);

            //RFBand
            isimessage[j++] = HelperFunctions.MsOfWord((ushort)subblockRxGainCalibRequest.Point.RFBand);
            isimessage[j++] = HelperFunctions.LsOfWord((ushort)subblockRxGainCalibRequest.Point.RFBand);

            //RFChannel
            var rfChannel = Convert.ToUInt16(subblockRxGainCalibRequest.Point.Channel);
            isimessage[j++] = HelperFunctions.MsOfWord(rfChannel);
            isimessage[j++] = HelperFunctions.LsOfWord(rfChannel);

            //RFSignalPath
            isimessage[j++] = HelperFunctions.MsOfWord((ushort)subblockRxGainCalibRequest.Point.RFSignalPath);
            isimessage[j++] = HelperFunctions.LsOfWord((ushort)subblockRxGainCalibRequest.Point.RFSignalPath);

            //Level
            isimessage[j++] = HelperFunctions.MsOfWord(subblockRxGainCalibRequest.Point.Level);
            // No post-increment on the last write, so j ends at 19 and the returned array is
            // filled exactly.
            isimessage[j] = HelperFunctions.LsOfWord(subblockRxGainCalibRequest.Point.Level);
            return isimessage;
        }
    }
}
