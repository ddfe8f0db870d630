/*
 * A StringWriter whose Encoding property reports the encoding given to the constructor instead of
 * the base class's.
 */
using System.Text;
using System.IO;
namespace Nokia.Marvin.Utilities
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
