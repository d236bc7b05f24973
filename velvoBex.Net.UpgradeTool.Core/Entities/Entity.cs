using System;
using System.Xml.Linq;
using velvoBex.Net.UpgradeTool.Core.Common;

namespace velvoBex.Net.UpgradeTool.Core.Entities
{
    /// <summary> Хранимая сущность: id, имя CLR-типа и XML</summary>
    public sealed class Entity
    {
        private readonly XElement xml;

        /// <summary>
        /// XElement.Parse throws on malformed XML.
        /// </summary>
        public Entity(Guid id, string type, string xmlText)
            : this(id, type, XElement.Parse(xmlText))
        {
        }

        /// <summary>
        /// Keeps the source id while replacing the type and XML.
        /// </summary>
        internal Entity(Entity source, string type, XElement xml)
            : this(source.Id, type, xml)
        {
        }

        private Entity(Guid id, string type, XElement xml)
        {
            Id = id;
            Type = type;
            this.xml = xml;
        }

        public Guid Id { get; }

        public string Type { get; }

        public string XmlText
        {
            get { return XmlToStringConverter.ToString(xml); }
        }

        /// <summary>
        /// A deep copy, so changes by the caller never reach the XML held here.
        /// </summary>
        public XElement GetCopyOfXml()
        {
            return new XElement(xml);
        }
    }
}
