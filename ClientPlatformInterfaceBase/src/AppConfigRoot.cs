/*
 * Reads a plugin config file into this node tree and writes it back. Load keeps the parsed
 * document, so Save does nothing before Load has run. Save deletes the root's children and
 * rewrites them from the current node values. GetNodeInAppConfig gives a new default node when a
 * section is absent.
 */
using System;
using System.Linq;
using QuadeRia.Common.Config;
using QuadeRia.Common.Utils;

namespace ClientPlatformInterfaceBase
{
    /// <summary>
    /// 插件配置文件的根节点（由 PlatformProxyBase.CreateAppConfig 读取）
    /// </summary>
    public class AppConfigRoot : ConfigNode
    {
        private Document doc;

        internal void Load(string path, string nodeNamespace)
        {
            doc = new Document();
            doc.Load(path, nodeNamespace);
            this.LoadConfigInfo(doc.RootNode, nodeNamespace);
        }

        public void Save()
        {
            if (doc == null)
                return;
            // A config that was never saved has no file yet, so its root is created here.
            Node root = doc.RootNode ?? doc.CreateRootNode(this.NodeName);
            if (root.Children != null)
            {
                // ToList copies the children first, so the loop does not walk the collection it
                // deletes from.
                foreach (Node item in root.Children.ToList())
                {
                    item.Delete();
                }
            }
            // Every old child is gone by now, so the file holds only what UpdateNodeInfo writes.
            this.UpdateNodeInfo(root);
            doc.Save();
        }

        /// <summary>
        /// 取配置中的节点，没有时给新节点（默认值）
        /// </summary>
        public void GetNodeInAppConfig<T>(out T node) where T : ConfigNode, new()
        {
            this.GetNode<T>(out node);
            if (node == null)
                node = new T();
        }
    }
}
