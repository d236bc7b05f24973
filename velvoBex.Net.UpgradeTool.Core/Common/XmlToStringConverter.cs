/*
 * Serializes an XElement to a string through an XmlWriter that uses the settings from
 * SerializationFormatSettings.WithoutXmlDeclarationAndIndentation, and rejects a null element.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using Brarovo.Framework.Common.XmlSerialization;

namespace velvoBex.Net.UpgradeTool.Core.Common
{
    internal static class XmlToStringConverter
    {
        internal static string ToString(XElement xml)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml");
            }

            using (var writer = new StringWriter())
            using (var xmlWriter = XmlWriter.Create(writer, SerializationFormatSettings.WithoutXmlDeclarationAndIndentation.XmlWriterSettings))
            {
                xml.Save(xmlWriter);
                // The string is read inside the using block, before the writers are disposed, so
                // both must be flushed first or buffered output could be missing from the result.
                xmlWriter.Flush();
                writer.Flush();

                return writer.ToString();
            }
        }
    }
}
