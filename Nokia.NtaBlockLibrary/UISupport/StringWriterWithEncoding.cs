/*
 * Collects text in memory like StringWriter, but reports the encoding passed to its constructor
 * instead of the default UTF-16. The text itself stays a .NET string.
 */
using System.Text;
using System.IO;

namespace Nokia.NtaBlockLibrary.UISupport
{
    public class StringWriterWithEncoding : StringWriter
    {
        private Encoding encoding;
        public override Encoding Encoding
        {
            get { return encoding; }
        }

        public StringWriterWithEncoding(Encoding encoding)
        {
            this.encoding = encoding;
        }
    }
}
