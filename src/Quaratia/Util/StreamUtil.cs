using System.IO;
using System.Xml;

namespace Quaratia.Util
{
    /// <summary>
    /// Helpers for streams the program reads back.
    /// </summary>
    public static class StreamUtil
    {
        /// <summary>
        /// Rewinds the stream and opens an XML reader on it from the start. The reader leaves the
        /// stream open (callers hand it on, as ImageBox does to the image asset), ignores a DTD
        /// instead of fetching it, and resolves no outside resources.
        /// </summary>
        public static void ReadXmlStream(Stream stream, out XmlReader reader)
        {
            stream.Position = 0;
            var settings = new XmlReaderSettings
            {
                CloseInput = false,
                DtdProcessing = DtdProcessing.Ignore,
                XmlResolver = null
            };
            reader = XmlReader.Create(stream, settings);
        }
    }
}
