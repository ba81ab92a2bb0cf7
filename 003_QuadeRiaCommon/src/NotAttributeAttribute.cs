using System;

namespace QuadeRia.Common
{
    /// <summary>
    /// Marks a property of a ConfigNode that is not read from or written to the configuration.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NotAttributeAttribute : Attribute
    {
    }
}
