/*
 * Makes a Dictionary readable and writable by XmlSerializer, writing each entry as an item element
 * that holds a key element and a value element. Keys and values go through separate XmlSerializers
 * for TKey and TValue, and these are shared by every dictionary of the same key and value types.
 * ReadXml walks exactly the layout that WriteXml produces.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SoldaNex.Library.Extensions
{
    /// <summary>
    /// A dictionary that XmlSerializer writes and reads back, one item element per entry.
    /// </summary>
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        private static readonly XmlSerializer KeySerializer = new XmlSerializer(typeof(TKey));
        private static readonly XmlSerializer ValueSerializer = new XmlSerializer(typeof(TValue));

        public XmlSchema GetSchema()
        {
            // Returning null is the usual IXmlSerializable answer when no schema is supplied.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // This must be checked before Read, because Read moves past the wrapper element; an
            // empty wrapper such as <dict/> then yields no entries and has no end tag to consume.
            bool empty = reader.IsEmptyElement;
            reader.Read();
            if (empty) return;
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");
                reader.ReadStartElement("key");
                TKey key = (TKey)KeySerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadStartElement("value");
                TValue value = (TValue)ValueSerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadEndElement();
                // Dictionary.Add throws ArgumentException if the XML holds the same key twice.
                Add(key, value);
                // This skips whitespace between items, so the loop test sees either the next item
                // element or the wrapper's end tag.
                reader.MoveToContent();
            }
            // This consumes the wrapper's end tag, leaving the caller's reader positioned after
            // this dictionary.
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            // Only the entries are written; XmlSerializer writes the wrapper element around them.
            foreach (KeyValuePair<TKey, TValue> pair in this)
            {
                writer.WriteStartElement("item");
                writer.WriteStartElement("key");
                KeySerializer.Serialize(writer, pair.Key);
                writer.WriteEndElement();
                writer.WriteStartElement("value");
                ValueSerializer.Serialize(writer, pair.Value);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
    }
}
