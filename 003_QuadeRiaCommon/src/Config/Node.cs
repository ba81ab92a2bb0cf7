using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.XPath;

namespace QuadeRia.Common.Config
{
    /// <summary>
    /// One node of a configuration Document: an element, or a text or comment child of one.
    /// </summary>
    public class Node
    {
        public readonly Document doc;

        private readonly XmlNode xmlNode;

        internal Node(Document doc, XmlNode xmlNode)
        {
            this.doc = doc;
            this.xmlNode = xmlNode;
        }

        /// <summary>
        /// A new element of doc, not yet placed; Add puts it under a parent.
        /// </summary>
        public Node(Document doc, string name)
            : this(doc, doc.xml.CreateElement(name))
        {
        }

        /// <summary>
        /// The element name, or "#text", "#comment" ... for other nodes.
        /// </summary>
        public string Name
        {
            get { return xmlNode.Name; }
        }

        /// <summary>
        /// The text of the node.
        /// </summary>
        public string Value
        {
            get { return xmlNode is XmlElement ? xmlNode.InnerText : xmlNode.Value; }
            set
            {
                if (xmlNode is XmlElement)
                    xmlNode.InnerText = value;
                else
                    xmlNode.Value = value;
            }
        }

        public string OuterXmlValue
        {
            get { return xmlNode.OuterXml; }
        }

        public IEnumerable<Node> Children
        {
            get { return xmlNode.ChildNodes.Cast<XmlNode>().Select(x => new Node(doc, x)).ToList(); }
        }

        /// <summary>
        /// The names of the node's attributes.
        /// </summary>
        public IEnumerable<string> Attributes
        {
            get
            {
                return xmlNode.Attributes == null
                    ? Enumerable.Empty<string>()
                    : xmlNode.Attributes.Cast<XmlAttribute>().Select(x => x.Name).ToList();
            }
        }

        /// <summary>
        /// The attribute's value, or null when the node has no such attribute.
        /// </summary>
        public string GetAttribute(string name)
        {
            XmlAttribute attribute = xmlNode.Attributes == null ? null : xmlNode.Attributes[name];
            return attribute == null ? null : attribute.Value;
        }

        public void SetAttribute(string name, string value)
        {
            ((XmlElement)xmlNode).SetAttribute(name, value);
        }

        public void Add(Node child)
        {
            xmlNode.AppendChild(child.xmlNode);
        }

        /// <summary>
        /// Takes the node out of its parent.
        /// </summary>
        public void Delete()
        {
            if (xmlNode.ParentNode != null)
            {
                xmlNode.ParentNode.RemoveChild(xmlNode);
            }
        }

        /// <summary>
        /// An editable navigator on the node (its InnerXml can be read and replaced).
        /// </summary>
        public XPathNavigator CreateNavigator()
        {
            return xmlNode.CreateNavigator();
        }
    }
}
