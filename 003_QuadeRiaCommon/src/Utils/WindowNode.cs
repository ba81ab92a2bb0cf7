using QuadeRia.Common.Config;

namespace QuadeRia.Common.Utils
{
    /// <summary>
    /// Settings of one window, kept in the user configuration as raw XML (Content) under the
    /// element NodeName until the window reads them into its own WindowNode subclass.
    /// </summary>
    public class WindowNode : ConfigNode
    {
        [NotAttribute]
        public string Content { get; set; }

        [NotAttribute]
        public new string NodeName
        {
            get { return base.NodeName; }
            set { base.NodeName = value; }
        }

        /// <summary>
        /// This node's settings as the XML of an element named NodeName.
        /// </summary>
        public string NodeToString()
        {
            Document doc = new Document();
            Node root = doc.CreateRootNode(NodeName);
            UpdateNodeInfo(root);
            return root.OuterXmlValue;
        }
    }
}
