/*
 * Static helpers that convert objects to and from XML with XmlSerializer, creating a new
 * serializer on each call. The two SerializeFrom methods read XML from a string or a file into a
 * new object of type t. The two SerializeTo methods write an object's runtime type out as UTF-8
 * XML.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary.UISupport
{
    public class SerializationHelper
    {
        /// <summary>
        /// Deserializer errors reach the caller unwrapped here, unlike in SerializeFromFile.
        /// </summary>
        public static object SerializeFromString(string xmlString, Type t)
        {
            XmlSerializer deserializer = new XmlSerializer(t);
            TextReader tr = new StringReader(xmlString);
            return deserializer.Deserialize(tr);
        }

        public static object SerializeFromFile(string fileName, Type t)
        {
            XmlSerializer deserializer = new XmlSerializer(t);
            // Created before the try block, so a missing or unreadable file throws from the
            // StreamReader constructor without the wrapped message.
            StreamReader tr = new System.IO.StreamReader(fileName);
            object obj = null;

            try
            {
                obj = deserializer.Deserialize(tr);
            }
            catch (InvalidOperationException ex)
            {
                // Rewraps the error with the file name and keeps the original as the inner
                // exception; the finally block still closes the reader.
                string message = "The file (\'" + fileName + "\') could not be loaded.\r\n" +
                                 "Details: " + ex.Message;
                throw new InvalidOperationException(message, ex);
            }
            finally
            {
                if (tr != null)
                {
                    tr.Close();
                    tr.Dispose();
                }
            }
            return obj;
        }

        public static string SerializeToString(object obj)
        {
            TextWriter tw = new StringWriterWithEncoding(Encoding.UTF8);
            // Uses obj.GetType(), so a null obj throws NullReferenceException and a derived object
            // is written as its own type.
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            serializer.Serialize(tw, obj);
            string stringXml = tw.ToString();
            tw.Close();

            return stringXml;
        }

        public static void SerializeToFile(object obj, string fileName)
        {
            // append is false, so an existing file is overwritten.
            StreamWriter tw = new System.IO.StreamWriter(fileName, false, Encoding.UTF8);
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            serializer.Serialize(tw, obj);
            tw.Close();
        }
    }
}
