/*
 * Keeps a list of BlockSequence items that can be looked up by name and saved to or loaded from
 * XML with XmlSerializer. The file-name overloads open a stream and hand it to the TextWriter or
 * TextReader overloads. Load closes the reader it is given, while Save leaves the writer open for
 * its caller.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.Linq;
using System.IO;

namespace Nokia.NtaBlockLibrary
{
    public class BlockSequenceList : Collection<BlockSequence>
    {
        public BlockSequenceList()
        {
        }

        public BlockSequence this[string name]
        {
            // Single throws InvalidOperationException when no sequence, or more than one, has the
            // name, so with names A, B, A both this["C"] and this["A"] throw.
            get { return (from s in this where s.Name == name select s).Single(); }
            set { this[IndexOf((from s in this where s.Name == name select s).Single())] = value; }
        }

        public void Save(string fileName)
        {
            // Passing false for append means an existing file is overwritten.
            TextWriter writer = new StreamWriter(fileName, false);
            Save(writer);
            writer.Close();
        }

        public void Save(TextWriter writer)
        {

            XmlSerializer serializer = new XmlSerializer(typeof(BlockSequenceList));
            serializer.Serialize(writer, this);
        }

        public static BlockSequenceList Load(string fileName)
        {
            TextReader reader = new StreamReader(fileName);
            var list = Load(reader);
            return list;
        }

        public static BlockSequenceList Load(TextReader reader)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(BlockSequenceList));
            serializer.UnknownElement += new System.Xml.Serialization.XmlElementEventHandler(serializer_UnknownElement);
            var blockSequenceList = serializer.Deserialize(reader) as BlockSequenceList;
            reader.Close();

            return blockSequenceList;
        }

        static void serializer_UnknownElement(object sender, XmlElementEventArgs e)
        {
            var xmlElements = e.ExpectedElements;
        }
    }
}
