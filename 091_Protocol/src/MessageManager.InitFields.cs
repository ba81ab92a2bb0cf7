using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    public partial class MessageManager
    {
        /// <summary>
        /// Registers each FieldNumbers tag under its name, with a seed of the field type that the
        /// properties of the messages declare for it: the property of DataMember Order n holds the
        /// n-th tag of its type's FieldTagNums. A tag that no property declares keeps the type of
        /// its tag range; components and groups are registered by InitComponents and InitMessages.
        /// </summary>
        private void InitFields()
        {
            var seedTypes = new Dictionary<ushort, Type>();
            foreach (var type in typeof(MessageManager).Assembly.GetTypes())
            {
                var tagNums = GetFieldTagNums(type);
                if (tagNums == null)
                    continue;
                foreach (var property in type.GetProperties())
                {
                    var member = (DataMemberAttribute)Attribute.GetCustomAttribute(property, typeof(DataMemberAttribute));
                    var fieldType = property.PropertyType;
                    if (member != null && member.Order >= 0 && member.Order < tagNums.Count && typeof(FieldBase).IsAssignableFrom(fieldType)
                        && !typeof(IComponent).IsAssignableFrom(fieldType) && !typeof(IGroup).IsAssignableFrom(fieldType))
                        seedTypes[tagNums[member.Order]] = fieldType;
                }
            }

            foreach (var field in typeof(FieldNumbers).GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
            {
                var tagNum = (ushort)field.GetValue(null);
                Type seedType;
                var seed = seedTypes.TryGetValue(tagNum, out seedType) ? (FieldBase)Activator.CreateInstance(seedType) : ((Tag)tagNum).CreateField();
                RegisterDictionary(tagNum, field.Name, seed);
            }
        }

        /// <summary>
        /// The tag list of a component type (filled by its static constructor), or null for any other type.
        /// </summary>
        private static List<ushort> GetFieldTagNums(Type type)
        {
            if (type.ContainsGenericParameters)
                return null;
            for (var baseType = type.BaseType; baseType != null; baseType = baseType.BaseType)
            {
                if (baseType.IsGenericType && baseType.GetGenericTypeDefinition() == typeof(Component<>))
                {
                    RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                    return (List<ushort>)baseType.GetField("FieldTagNums").GetValue(null);
                }
            }
            return null;
        }
    }
}
