/*
 * Parses a GSM RX RSSI response parameter block into a GsmRXRssiResponse. A running index reads
 * the block front to back in two-byte steps: ID, length, status, info, band and channel, then
 * eight per-timeslot RSSI words, 28 bytes in all. The ID must be 0x1004; otherwise parsing stops
 * with InvalidDataException before any response object is built.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Converts Isi messages to the GsmRxRssiResponse format.
    /// Also makes sanity checks on the received bytes.
    /// </summary>
    public class GsmRxRssiResponseConversion : INta2ResponseSubblockConverter
    {
        /// <summary>
        /// Recreated on each call, so it holds the trace source of the latest call.
        /// </summary>
        private MarvinTraceSource trace;

        /// <summary>
        /// Converts Isi to GsmRxRssiResponse
        /// </summary>
        /// <param name="bytes">Input bytes from Isi</param>
        /// <returns>GsmRxRssiResponse</returns>
        /// <exception cref="System.IO.InvalidDataException">
        /// Thrown if subblock id doesn't match to the RX_RSSI_RESP
        /// </exception>        
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            trace = new MarvinTraceSource(MethodInfo.GetCurrentMethod().DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);

            // Every field is two bytes, so the index moves in steps of 2. Traced through: ID at 0,
            // status at 4, band at 8, channel at 10, RssiTs0 at 12 and RssiTs7 at 26.
            int indexer = 0;

            //check the the parameter ID is correct
            UInt16 parameterID = HelperFunctions.UMsLsToWord(bytes[indexer], bytes[indexer + 1]);
            indexer += 2;
            // The ID is read as an unsigned 16-bit word, so the comparison with 0x1004 is made on
            // the raw value.
            if (parameterID != 0x1004)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, parameterID);
                throw new System.IO.InvalidDataException("Wrong subblock id reseived");
            }

            HelperFunctions.UMsLsToWord(bytes[indexer], bytes[indexer + 1]);
            // The length field is stepped over. An array shorter than 28 bytes throws
            // IndexOutOfRangeException at the first missing byte, and any bytes past 28 are
            // ignored.
            indexer += 2;

            //Format into cws response object.
            GsmRXRssiResponse gsmResponse = new GsmRXRssiResponse();
            // Status and info are read as signed words with MsLsToWord, while ID and channel use
            // the unsigned UMsLsToWord.
            gsmResponse.Status = HelperFunctions.MsLsToWord(bytes[indexer], bytes[indexer + 1]);
            indexer += 2;

            gsmResponse.Info = HelperFunctions.MsLsToWord(bytes[indexer], bytes[indexer + 1]);
            indexer += 2;

            // The signed word is reinterpreted as UInt16 and cast straight to GsmBand, so the
            // enum's underlying values decide which band is reported.
            gsmResponse.RFBand = (GsmBand)(UInt16)HelperFunctions.MsLsToWord(bytes[indexer], bytes[indexer + 1]);
            indexer += 2;

            gsmResponse.Channel = HelperFunctions.UMsLsToWord(bytes[indexer], bytes[indexer + 1]);
            indexer += 2;

            gsmResponse.RssiTs0 = HelperFunctions.MsLsToWord(bytes[indexer], bytes[indexer + 1]);
            indexer += 2;

            gsmResponse.RssiTs1 = HelperFunctions.MsLsToWord(bytes[indexer], bytes[indexer + 1]);
            indexer += 2;

            gsmResponse.RssiTs2 = HelperFunctions.MsLsToWord(bytes[indexer], bytes[indexer + 1]);
            indexer += 2;

            gsmResponse.RssiTs3 = HelperFunctions.MsLsToWord(bytes[indexer], bytes[indexer + 1]);
            indexer += 2;

            gsmResponse.RssiTs4 = HelperFunctions.MsLsToWord(bytes[indexer], bytes[indexer + 1]);
            indexer += 2;

            gsmResponse.RssiTs5 = HelperFunctions.MsLsToWord(bytes[indexer], bytes[indexer + 1]);
            indexer += 2;

            gsmResponse.RssiTs6 = HelperFunctions.MsLsToWord(bytes[indexer], bytes[indexer + 1]);
            indexer += 2;

            gsmResponse.RssiTs7 = HelperFunctions.MsLsToWord(bytes[indexer], bytes[indexer + 1]);

            return gsmResponse;
        }
    }
}
