using System;
using System.Linq;
using QuadeRia.Common.Utils;

namespace QuadeRia.Common.Config
{
    public static class ConfigHelper
    {
        /// <summary>
        /// The element name of a ConfigNode type: its NodeName attribute, else the class name.
        /// </summary>
        public static string GetNodeName(Type type)
        {
            var attribute = (NodeNameAttribute)Attribute.GetCustomAttribute(type, typeof(NodeNameAttribute), false);
            return attribute != null ? attribute.Name : type.Name;
        }

        /// <summary>
        /// Creates the ConfigNode class of the loaded assemblies whose element name is nodeName,
        /// in nodeNamespace when one is given. Null when there is none.
        /// </summary>
        public static ConfigNode CreateConfigInfoObject(string nodeName, string nodeNamespace)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (System.Reflection.ReflectionTypeLoadException ex)
                {
                    types = ex.Types.Where(x => x != null).ToArray();
                }
                Type type = types.FirstOrDefault(x => (string.IsNullOrEmpty(nodeNamespace) || x.Namespace == nodeNamespace)
                    && typeof(ConfigNode).IsAssignableFrom(x) && !x.IsAbstract
                    && GetNodeName(x) == nodeName && x.GetConstructor(Type.EmptyTypes) != null);
                if (type != null)
                {
                    return (ConfigNode)Activator.CreateInstance(type);
                }
            }
            return null;
        }
    }
}
