using System;
using System.Reflection;

namespace QuadeRia.Common
{
    /// <summary>
    /// The string that an enum member stands for (a code sent to the server).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumStringValueAttribute : Attribute
    {
        public EnumStringValueAttribute(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }
    }

    public static class EnumStringValueExtensions
    {
        /// <summary>
        /// The EnumStringValue of the member, or null when it has none.
        /// </summary>
        public static string GetStringValue(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            if (field == null)
            {
                return null;
            }
            var attribute = (EnumStringValueAttribute)Attribute.GetCustomAttribute(field, typeof(EnumStringValueAttribute));
            return attribute == null ? null : attribute.Value;
        }
    }
}
