/*
 * Parses an ISI response subblock into an LtefddRXBlerResponse by reading two-byte words in order,
 * with an index i that moves on by two after each word. The first word must equal 0x1071;
 * otherwise an error is traced and InvalidDataException is thrown. The second word, the length, is
 * stepped over, and the following words fill Status, Info, RFBand, LteChannel and Ber. The input
 * needs at least 14 bytes, because the last word sits at offsets 12 and 13.
 */
using System.Reflection;
using System.IO;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions {
    public class LtefddRXBlerResponseConversion : INta2ResponseSubblockConverter {

        MarvinTraceSource trace;

        /// <summary>
        /// A null array fails at the first index with NullReferenceException, and an array shorter
        /// than 14 bytes raises IndexOutOfRangeException. Bytes after offset 13 are ignored.
        /// </summary>
        public ResponseSubBlock ToResponseSublock(byte[] bytes) {
            trace = new MarvinTraceSource(MethodInfo.GetCurrentMethod().DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.",
                               MethodInfo.GetCurrentMethod().DeclaringType.Name);
            int i = 0;
            // The ID is read with UMsLsToWord, while the fields after it use MsLsToWord.
            ushort subblockId = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i = i + 2;
            if (subblockId != 0x1071) {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                             System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                             subblockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }


            LtefddRXBlerResponse response = new LtefddRXBlerResponse();

            HelperFunctions.UMsLsToWord(bytes[i],
                                        bytes[i + 1]);
            // Stepping over the length word puts i at 4, where Status begins.
            i = i + 2;

            response.Status = HelperFunctions.MsLsToWord(bytes[i],
                                                         bytes[i + 1]);
            i = i + 2;

            response.Info = HelperFunctions.MsLsToWord(bytes[i],
                                                       bytes[i + 1]);
            i = i + 2;



            // The word is cast to ushort and then to LteBand, so any value is accepted whether or
            // not LteBand defines it.
            response.RFBand = (LteBand)(ushort)HelperFunctions.MsLsToWord(bytes[i],
                                         bytes[i + 1]);
            i = i + 2;

            ushort channel = (ushort)HelperFunctions.MsLsToWord(bytes[i],
                                          bytes[i + 1]);

            response.LteChannel = channel;
            i = i + 2;

            // Ber comes from offsets 12 and 13, the last bytes read.
            response.Ber = HelperFunctions.MsLsToWord(bytes[i],
                                                      bytes[i + 1]);
            i = i + 2;



            return response;
        }
    }
}
