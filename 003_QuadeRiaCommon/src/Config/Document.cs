using System.IO;
using System.Xml;

namespace QuadeRia.Common.Config
{
    /// <summary>
    /// An XML configuration file: the document that ConfigNode objects are loaded from and
    /// written back to.
    /// </summary>
    public class Document
    {
        internal readonly XmlDocument xml = new XmlDocument();

        private string path;

        /// <summary>
        /// The document element, or null while the document is empty.
        /// </summary>
        public Node RootNode
        {
            get { return xml.DocumentElement == null ? null : new Node(this, xml.DocumentElement); }
        }

        /// <summary>
        /// Reads the file at path, which Save later writes back. A file that does not exist yet
        /// leaves the document empty. The namespace belongs to the ConfigNode classes read from
        /// the document, not to the XML.
        /// </summary>
        public void Load(string path, string nodeNamespace)
        {
            this.path = path;
            if (File.Exists(path))
            {
                xml.Load(path);
            }
            else
            {
                // A file not written yet starts as an empty root named after it (UserConfig.xml: UserConfig).
                CreateRootNode(Path.GetFileNameWithoutExtension(path));
            }
        }

        public void LoadXml(string xmlText)
        {
            xml.LoadXml(xmlText);
        }

        /// <summary>
        /// Writes the document to the file it was loaded from.
        /// </summary>
        public void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            xml.Save(path);
        }

        /// <summary>
        /// The first element named name, the root included, or null.
        /// </summary>
        public Node GetNode(string name)
        {
            XmlElement root = xml.DocumentElement;
            if (root == null)
            {
                return null;
            }
            if (root.Name == name)
            {
                return new Node(this, root);
            }
            XmlNodeList found = root.GetElementsByTagName(name);
            return found.Count > 0 ? new Node(this, found[0]) : null;
        }

        public Node CreateRootNode(string name)
        {
            xml.RemoveAll();
            xml.AppendChild(xml.CreateElement(name));
            return RootNode;
        }
    }
}
