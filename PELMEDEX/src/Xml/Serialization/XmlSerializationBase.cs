/*
 * Saves objects to XML with XmlSerializer and loads them back by type. Each public Save overload
 * passes this to an internal static Save that XmlSerializationCollection<T> also calls, so both
 * types write XML the same way. Saves to a path or a string go through the TextWriter overload
 * with autoClose false, because their own using block disposes the writer. Saves to an XmlDocument
 * go through the string form.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace PELMEDEX.Xml.Serialization
{
    /// <summary>
    /// Base class of objects that save themselves to XML with the <see cref="XmlSerializer"/> and
    /// load back from it.
    /// </summary>
    [Serializable]
    public abstract class XmlSerializationBase : IXmlSerialization
    {
        protected XmlSerializationBase()
        {
        }

        #region Save

        public void Save(string filePath)
        {
            Save(this, filePath);
        }

        public void Save(FileStream fileStream)
        {
            // With autoClose true, the stream is closed once saving ends, even when serialization
            // throws.
            Save(fileStream, true);
        }

        public void Save(FileStream fileStream, bool autoClose)
        {
            Save(this, fileStream, autoClose);
        }

        public void Save(XmlWriter writer)
        {
            Save(writer, true);
        }

        public void Save(XmlWriter writer, bool autoClose)
        {
            Save(this, writer, autoClose);
        }

        public void Save(TextWriter writer)
        {
            Save(writer, true);
        }

        public void Save(TextWriter writer, bool autoClose)
        {
            Save(this, writer, autoClose);
        }

        public void Save(XmlDocument xmlDocument)
        {
            Save(this, xmlDocument);
        }

        public string SaveToString()
        {
            return SaveToString(this);
        }

        #endregion

        #region Load

        /// <summary>
        /// Loads an object of type <typeparamref name="T"/> from an XML file.
        /// </summary>
        public static T Load<T>(string filePath)
        {
            // The file must hold the root element that XmlSerializer expects for T, such as one
            // saved from an object of exactly type T; otherwise Deserialize throws
            // InvalidOperationException.
            using (StreamReader reader = new StreamReader(filePath))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        /// <summary>
        /// Loads an object of the given type from an XML string.
        /// </summary>
        public static object LoadFromString(string xml, Type type)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }

        #endregion

        #region Shared with XmlSerializationCollection<T>

        internal static void Save(object o, string filePath)
        {
            // Passing false overwrites any existing file instead of appending. The writer writes
            // UTF-8 and the using block closes it, hence autoClose false below.
            using (StreamWriter writer = new StreamWriter(filePath, false, Encoding.UTF8))
            {
                Save(o, writer, false);
            }
        }

        internal static void Save(object o, Stream stream, bool autoClose)
        {
            try
            {
                // Using o.GetType() makes a derived class serialize as its own type, with its own
                // members, and not only those of a base type.
                new XmlSerializer(o.GetType()).Serialize(stream, o);
            }
            finally
            {
                // Closing in finally releases the stream even when Serialize throws; with
                // autoClose false the caller keeps ownership and must close it.
                if (autoClose)
                {
                    stream.Close();
                }
            }
        }

        internal static void Save(object o, XmlWriter writer, bool autoClose)
        {
            try
            {
                new XmlSerializer(o.GetType()).Serialize(writer, o);
            }
            finally
            {
                if (autoClose)
                {
                    writer.Close();
                }
            }
        }

        internal static void Save(object o, TextWriter writer, bool autoClose)
        {
            try
            {
                new XmlSerializer(o.GetType()).Serialize(writer, o);
            }
            finally
            {
                if (autoClose)
                {
                    writer.Close();
                }
            }
        }

        internal static void Save(object o, XmlDocument xmlDocument)
        {
            // Round-trips through text; LoadXml replaces whatever the document held before.
            xmlDocument.LoadXml(SaveToString(o));
        }

        internal static string SaveToString(object o)
        {
            // A StringWriter reports UTF-16, so the XML declaration in the returned string names
            // utf-16 even though file saves use UTF-8.
            using (StringWriter writer = new StringWriter())
            {
                Save(o, writer, false);
                return writer.ToString();
            }
        }

        #endregion
    }
}
