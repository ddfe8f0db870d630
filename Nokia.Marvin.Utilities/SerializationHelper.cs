/*
 * Converts objects to and from XML with XmlSerializer, using a string or a file as source or
 * target. Each method creates, uses and closes its own reader or writer, so no state is shared;
 * the reading methods take the target Type from the caller, while the writing methods take it from
 * the object's runtime type.
 */
#region using

using System;
using System.IO;
using System.Xml.Serialization;

#endregion

namespace Nokia.Marvin.Utilities
{
    public class SerializationHelper
    {
        public static Object SerializeFromString(string xmlString, Type t)
        {
            XmlSerializer serializer = new XmlSerializer(t);
            TextReader reader = new StringReader(xmlString);
            return serializer.Deserialize(reader);
        }

        public static Object SerializeFromFile(string fileName, Type t)
        {
            XmlSerializer serializer = new XmlSerializer(t);
            StreamReader reader = new StreamReader(fileName);
            object obj = null;
            try
            {
                obj = serializer.Deserialize(reader);
            }
            catch (InvalidOperationException e)
            {
                string message = 
                    "The file ('" + fileName + "') could not be loaded.\r\nDetails: " + e.Message;
                throw new InvalidOperationException(message, e);

            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
            }         

            return obj;

        }

        public static string SerializeToString(object obj)
        {
            TextWriter writer = new StringWriterWithEncoding(System.Text.Encoding.UTF8);
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            serializer.Serialize(writer, obj);
            string xmlTPString = writer.ToString();
            writer.Close();
            return xmlTPString;

        }

        public static void SerializeToFile(object obj, string fileName)
        {
            // Passing false overwrites an existing file instead of appending to it.
            StreamWriter writer = new StreamWriter(fileName, false, System.Text.Encoding.UTF8);
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            serializer.Serialize(writer, obj);
            writer.Close();
        }
    }
}
