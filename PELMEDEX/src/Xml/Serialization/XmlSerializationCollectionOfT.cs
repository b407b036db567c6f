/*
 * A List<T> that saves itself to XML by handing itself to the internal static Save methods of
 * XmlSerializationBase. It therefore writes the same way those objects do and can be read back
 * with XmlSerializationBase.Load<XmlSerializationCollection<T>>.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace PELMEDEX.Xml.Serialization
{
    /// <summary>
    /// A list that saves itself to XML like <see cref="XmlSerializationBase"/>.
    /// </summary>
    [Serializable]
    public class XmlSerializationCollection<T> : List<T>, IXmlSerialization
    {
        public XmlSerializationCollection()
        {
        }

        public void Save(string filePath)
        {
            XmlSerializationBase.Save(this, filePath);
        }

        public void Save(FileStream fileStream)
        {
            // Sets autoClose to true, so the stream is closed after saving, as in
            // XmlSerializationBase.
            Save(fileStream, true);
        }

        public void Save(FileStream fileStream, bool autoClose)
        {
            XmlSerializationBase.Save(this, fileStream, autoClose);
        }

        public void Save(XmlWriter writer)
        {
            Save(writer, true);
        }

        public void Save(XmlWriter writer, bool autoClose)
        {
            XmlSerializationBase.Save(this, writer, autoClose);
        }

        public void Save(TextWriter writer)
        {
            Save(writer, true);
        }

        public void Save(TextWriter writer, bool autoClose)
        {
            XmlSerializationBase.Save(this, writer, autoClose);
        }

        public void Save(XmlDocument xmlDocument)
        {
            // Replaces the document's content with the serialized list.
            XmlSerializationBase.Save(this, xmlDocument);
        }

        public string SaveToString()
        {
            // The XML declaration of the returned string names utf-16.
            return XmlSerializationBase.SaveToString(this);
        }
    }
}
