/*
 * Json.NET converters that turn messages, components and groups into JSON and back. Writing emits
 * one object property per non-null field, filtered by the thread-static JSONSerializer.CurScene,
 * with a "Group" suffix on group fields and, for messages, the code under "Code". Reading loads a
 * JObject, maps each property name back to a tag, builds the matching field, fills it from the
 * JSON value and passes it to SetField. Group items and nested components are deserialized
 * recursively through the serializer, so whatever converter applies to their types handles them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace QUABETRO
{
    internal class MessageJSONConverter : JsonConverter
    {
        /// <summary>
        /// Per message code, a map from JSON property name to a prototype field, or to null when
        /// the name yields no field. Prototypes are cloned with NewObject before filling, so the
        /// cached instances stay empty.
        /// </summary>
        static ConcurrentDictionary<uint, Dictionary<string, FieldBase>> fieldCaches = new ConcurrentDictionary<uint, Dictionary<string, FieldBase>>();

        public override bool CanConvert(Type objectType)
        {
            // Accepts any type, so which objects reach this converter depends on where it is
            // registered or attached.
            return true;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteStartObject();
            writer.WritePropertyName("Code");
            // Code comes first and requires value to be an IMessage; any other type fails the
            // cast.
            writer.WriteValue(((IMessage)value).Code);
            foreach (FieldBase field in (value as IComponent).GetFields())
            {
                if (field != null && !field.IsNULL)
                {
                    // A null or whitespace CurScene disables scene filtering, which is the state
                    // ConvertToJSON leaves behind when it finishes.
                    if (string.IsNullOrWhiteSpace(JSONSerializer.CurScene) || ((IComponent)value).IsUsedInScene(JSONSerializer.CurScene, field.TagNum))
                    {
                        if (field is IGroup)
                        {
                            // ReadJson strips this suffix (five characters) to recover the tag
                            // name, e.g. "XGroup" becomes "X".
                            writer.WritePropertyName(field.Name + "Group");
                        }
                        else
                        {
                            writer.WritePropertyName(field.Name);
                        }
                        serializer.Serialize(writer, field);
                    }
                }
            }

            writer.WriteEndObject();
        }


        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Without an existing instance the message type is chosen from the Code property; with
            // one, Json.NET populates it directly.
            if (existingValue == null)
            {
                var obj = JObject.Load(reader);
                var properties = obj.Properties().ToList();
                var code = properties.FirstOrDefault(x => x.Name == "Code");
                if (code == null)
                {
                    // JSON without a Code property yields null rather than an exception.
                    return null;
                }
                // This is an explicit JToken-to-uint conversion, so a Code that isn't a number
                // throws.
                uint msgCode = (uint)code.Value;
                existingValue = MessageFactory.CreatMessage(msgCode);
                var _fieldCaches = fieldCaches.GetOrAdd(msgCode, new Dictionary<string, FieldBase>());
                foreach (var property in properties)
                {
                    FieldBase field = null;
                    // The lock guards only the following if-statement, which is the cache lookup
                    // and insert. Cloning and filling happen outside it on a per-call copy.
                    lock (_fieldCaches)
                    if (!_fieldCaches.TryGetValue(property.Name, out field))
                    {
                        // Any name ending in "Group" is treated as a group and looked up by its
                        // stem, matching how WriteJson names group fields.
                        if (property.Name.EndsWith("Group"))
                        {
                            field = ((Tag)property.Name.Substring(0, property.Name.Length - 5)).CreateField();
                        }
                        else
                        {
                            field = ((Tag)property.Name).CreateField();
                        }
                        // Null results are cached too, so a property name with no field is skipped
                        // on later reads without another lookup.
                        _fieldCaches[property.Name] = field;
                    }
                    if (field != null)
                    {
                        // Each message gets its own copy of the cached prototype.
                        field = field.NewObject() as FieldBase;
                        if (field is IGroup)
                        {
                            // A group property must hold a JSON array of objects. Each element is
                            // deserialized to the item type, taken as the first generic argument
                            // of the group type's base class.
                            foreach (JObject group in (JArray)property.Value)
                            {
                                var item = serializer.Deserialize(group.CreateReader(), field.GetType().BaseType.GetGenericArguments()[0]);
                                (field as IGroup).AddItem(item);
                            }
                        }
                        else if (field is IComponent)
                        {
                            // A nested component is deserialized to the field's concrete type, and
                            // the returned instance replaces the empty copy.
                            field = serializer.Deserialize(property.Value.CreateReader(), field.GetType()) as FieldBase;
                        }
                        else
                        {
                            // Scalar fields receive the raw JToken.
                            field.SetValue(property.Value);
                        }
                        (existingValue as IMessage).SetField(field);
                    }
                }
            }
            else
            {
                // An existing instance is filled by Json.NET's normal member population instead of
                // the tag lookup above.
                serializer.Populate(reader, existingValue);
            }
            return existingValue;
        }
    }

    /// <summary>
    /// Uses the same writing scheme as MessageJSONConverter without the Code property. Reading
    /// fills an existing or newly created component instead of choosing a type from a code.
    /// </summary>
    internal class ComponentJSONConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteStartObject();
            foreach (FieldBase field in (value as IComponent).GetFields())
            {
                if (field != null && !field.IsNULL)
                {
                    if (string.IsNullOrWhiteSpace(JSONSerializer.CurScene) || ((IComponent)value).IsUsedInScene(JSONSerializer.CurScene, field.TagNum))
                    {
                        if (field is IGroup)
                        {
                            writer.WritePropertyName(field.Name + "Group");
                        }
                        else
                        {
                            writer.WritePropertyName(field.Name);
                        }
                        serializer.Serialize(writer, field);
                    }
                }
            }

            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (existingValue == null)
            {
                var contract = serializer.ContractResolver.ResolveContract(objectType);
                // The instance comes from the contract's default creator for the requested type.
                existingValue = contract.DefaultCreator();
            }
            // Only IComponent types go through tag lookup; other types fall back to Populate.
            if (typeof(IComponent).IsAssignableFrom(objectType))
            {
                var obj = JObject.Load(reader);
                foreach (var property in obj.Properties())
                {
                    // Unlike the message converter, this tries the full property name first and
                    // strips the Group suffix only when that yields no field.
                    FieldBase field = ((Tag)property.Name).CreateField();
                    if (field == null && property.Name.EndsWith("Group"))
                    {
                        field = ((Tag)property.Name.Substring(0, property.Name.Length - 5)).CreateField();
                        if (field != null && field is IGroup)
                        {
                            foreach (JObject group in (JArray)property.Value)
                            {
                                var item = serializer.Deserialize(group.CreateReader(), field.GetType().BaseType.GetGenericArguments()[0]);
                                (field as IGroup).AddItem(item);
                            }
                        }
                    }
                    else if (field is IComponent)
                    {
                        field = (FieldBase)serializer.Deserialize(property.Value.CreateReader(), field.GetType());
                    }
                    else if (field != null)
                    {
                        // Scalar values are read as a string before SetValue, whereas the message
                        // converter passes the JToken itself.
                        field.SetValue(serializer.Deserialize<string>(property.Value.CreateReader()));
                    }

                    (existingValue as IComponent).SetField(field);
                }
            }
            else
            {
                serializer.Populate(reader, existingValue);
            }
            return existingValue;
        }
    }

    internal class GroupJSONConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        /// <summary>
        /// With CanWrite false, Json.NET never calls WriteJson and writes groups without this
        /// converter.
        /// </summary>
        public override bool CanWrite
        {
            get
            {
                return false;
            }
        }


        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (existingValue == null)
            {
                var contract = serializer.ContractResolver.ResolveContract(objectType);
                existingValue = contract.DefaultCreator();

            }
            // Reads the whole JSON array. Each element must be an object and is deserialized to
            // the first generic argument of the group type's base class before AddItem.
            foreach (JObject item in JArray.Load(reader))
            {
                var obj = serializer.Deserialize(item.CreateReader(), objectType.BaseType.GetGenericArguments()[0]);
                (existingValue as IGroup).AddItem(obj);
            }
            return existingValue;
        }
    }
}
