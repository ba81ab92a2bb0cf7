using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace QUABETRO
{
    public abstract partial class MessageManager
    {
        /// <summary>
        /// Registers a seed of the declared type for each tag that a component type of this
        /// manager's assembly declares a field property for: the property of DataMember Order n
        /// holds the n-th tag of its type's FieldTagNums. Components and groups are registered
        /// apart, by their managers.
        /// </summary>
        protected void RegisterDeclaredFields()
        {
            foreach (var type in GetType().Assembly.GetTypes())
            {
                var tagNums = GetFieldTagNums(type);
                if (tagNums == null)
                    continue;
                foreach (var property in type.GetProperties())
                {
                    var member = (DataMemberAttribute)Attribute.GetCustomAttribute(property, typeof(DataMemberAttribute));
                    var fieldType = property.PropertyType;
                    if (member == null || member.Order < 0 || member.Order >= tagNums.Count || !typeof(FieldBase).IsAssignableFrom(fieldType)
                        || typeof(IComponent).IsAssignableFrom(fieldType) || typeof(IGroup).IsAssignableFrom(fieldType))
                        continue;
                    ushort tagNum = tagNums[member.Order];
                    RegisterDictionary(tagNum, TagNames[tagNum] ?? TagManager.DefaultSnapshot.ConvertToName(tagNum), (FieldBase)Activator.CreateInstance(fieldType));
                }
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
