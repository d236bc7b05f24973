/*
 * Wraps XmlWriterSettings in named presets. The private constructor allows only presets declared
 * in this class; the one here omits the XML declaration and writes without indentation.
 */
using System.Xml;

namespace Brarovo.Framework.Common.XmlSerialization
{
    public sealed class SerializationFormatSettings
    {
        public static readonly SerializationFormatSettings WithoutXmlDeclarationAndIndentation =
            new SerializationFormatSettings(new XmlWriterSettings { OmitXmlDeclaration = true, Indent = false });

        private SerializationFormatSettings(XmlWriterSettings xmlWriterSettings)
        {
            XmlWriterSettings = xmlWriterSettings;
        }

        public XmlWriterSettings XmlWriterSettings { get; }
    }
}
