/*
 * Parses an audio play response subblock. It checks the id word at offset 0, skips the length
 * word, and copies the status and info words at offsets 4 and 6 into a new response object. Bytes
 * past offset 7 are not read.
 */
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation;
using System.IO;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class AudioPlayResponseConversion : INta2ResponseSubblockConverter
    {
        MarvinTraceSource trace;
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase currentMethod = MethodBase.GetCurrentMethod();
            this.trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);
            this.trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            uint index = 0;
            ushort subblockId = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            // A mismatched id is logged with its hex value and raised as InvalidDataException, so
            // callers must route only this subblock here.
            if (subblockId != 0x1610)
            {
                this.trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", MethodBase.GetCurrentMethod().DeclaringType.Name, subblockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            ushort messageLength = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            AudioPlayResponse reply = new AudioPlayResponse();
            // An array shorter than 8 bytes makes these reads throw IndexOutOfRangeException.
            reply.Status = HelperFunctions.MsLsToWord(bytes[index], bytes[index+1]);
            index += 2;
            reply.Info = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);

            return reply;
        }
    }
}
