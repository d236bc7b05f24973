using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace velvoBex.Net.UpgradeTool.Core.Common
{
    /// <summary>
    /// Reads the stored format: list items are <c>&lt;i&gt;</c>, the class is in attribute <c>cls</c>, the entity id in
    /// <c>eid</c>, dictionary keys are <c>&lt;k&gt;</c> (each followed by its value). An entity is written in full once;
    /// other places hold an empty element with its <c>eid</c>.
    /// </summary>
    internal static class XElementExtensions
    {
        private const string ItemElementName = "i";
        private const string KeyElementName = "k";
        private const string ClassNameAttributeName = "cls";
        private const string EntityIdAttributeName = "eid";

        internal static IEnumerable<XElement> GetList(this XElement xml, string propertyName)
        {
            var list = xml.Element(propertyName);
            return list == null ? Enumerable.Empty<XElement>() : list.Elements(ItemElementName);
        }

        /// <summary> List items, each reference replaced by the full entity found in <paramref name="context"/> (default: <paramref name="xml"/>).</summary>
        internal static IEnumerable<XElement> GetEntities(this XElement xml, string propertyName, XElement context = null)
        {
            return xml.GetList(propertyName).Select(item => Resolve(item, context ?? xml));
        }

        internal static IDictionary<XElement, XElement> GetDictionary(this XElement xml, string propertyName)
        {
            var dictionary = xml.Element(propertyName);
            return dictionary == null
                ? null
                : dictionary.Elements(KeyElementName).ToDictionary(key => key, key => key.ElementsAfterSelf().FirstOrDefault());
        }

        internal static IEnumerable<XElement> FindAllElements(this XElement xml, Func<XElement, bool> predicate)
        {
            return xml.Descendants().Where(predicate);
        }

        internal static Guid GetEntityId(this XElement xml)
        {
            return new Guid(xml.Attribute(EntityIdAttributeName).Value);
        }

        /// <summary> True when <c>cls</c> names <paramref name="className"/>, with or without the assembly name.</summary>
        internal static bool IsClass(this XElement xml, string className)
        {
            var classNameAttribute = xml.TryGetClassNameAttribute();
            return classNameAttribute != null && classNameAttribute.Value.Split(',')[0].Trim() == className;
        }

        internal static XAttribute TryGetClassNameAttribute(this XElement xml)
        {
            return xml.Attribute(ClassNameAttributeName);
        }

        private static XElement Resolve(XElement item, XElement context)
        {
            var id = item.Attribute(EntityIdAttributeName);
            if (item.HasElements || id == null)
            {
                return item;
            }

            return context.DescendantsAndSelf()
                .FirstOrDefault(e => e.HasElements && (string)e.Attribute(EntityIdAttributeName) == id.Value) ?? item;
        }
    }
}
