/*
 * Pairs an XElement with its string form for serialization: one method writes the element
 * unindented, the other reads a named string entry and parses it back.
 */
using System.Runtime.Serialization;
using System.Xml.Linq;

namespace Brarovo.Front.Api.V4.Extensions
{
    internal static class SerializationExtensions
    {
        public static string Serialize(this XElement source)
        {
            // A null element gives null, which Deserialize turns back into null.
            return source?.ToString(SaveOptions.DisableFormatting);
        }

        public static XElement Deserialize(this SerializationInfo serializationInfo, string name)
        {
            // GetValue throws SerializationException when no entry has this name.
            var stringValue = (string)serializationInfo.GetValue(name, typeof(string));
            return stringValue == null ? null : XElement.Parse(stringValue);
        }
    }
}
