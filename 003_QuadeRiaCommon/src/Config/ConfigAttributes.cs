using System;

namespace QuadeRia.Common.Config
{
    /// <summary>
    /// The element name of a ConfigNode class, when it is not the class name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class NodeNameAttribute : Attribute
    {
        public NodeNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>
    /// A string property that holds the whole inner XML of its node.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ContentNodeAttribute : Attribute
    {
    }

    /// <summary>
    /// A property stored as the text of a child element of its own name, not as an attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ChildNodeAttribute : Attribute
    {
    }
}
