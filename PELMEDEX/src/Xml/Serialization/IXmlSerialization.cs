namespace PELMEDEX.Xml.Serialization
{
    using System.IO;
    using System.Xml;

    /// <summary>
    /// Encapsulates functionality related to serializing an object to various forms of output.
    /// </summary>
    public interface IXmlSerialization
    {
        /// <summary>
        /// Saves the object to a file.
        /// </summary>
        void Save(string filePath);

        /// <summary>
        /// Saves the object to a file stream.
        /// </summary>
        void Save(FileStream fileStream);

        /// <summary>
        /// Saves the object to a file stream.
        /// </summary>
        void Save(FileStream fileStream, bool autoClose);

        /// <summary>
        /// Saves the object to an xml writer.
        /// </summary>
        void Save(XmlWriter writer);

        /// <summary>
        /// Saves the object to an xml writer.
        /// </summary>
        void Save(XmlWriter writer, bool autoClose);

        /// <summary>
        /// Saves the object to a text writer.
        /// </summary>
        void Save(TextWriter writer);

        /// <summary>
        /// Saves the object to a text writer.
        /// </summary>
        void Save(TextWriter writer, bool autoClose);

        /// <summary>
        /// Saves the object to an xml document.
        /// </summary>
        void Save(XmlDocument xmlDocument);

        /// <summary>
        /// Saves the object to a string.
        /// </summary>
        /// <returns>A string containing the object.</returns>
        string SaveToString();
    }
}
