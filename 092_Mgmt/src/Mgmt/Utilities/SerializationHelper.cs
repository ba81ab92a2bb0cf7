/*
 * Converts objects to and from text or bytes with the data-contract serializers, as XML or as
 * JSON. The XML path first serializes to a UTF-8 string; the byte overloads then encode that
 * string with a chosen encoding. The reverse path decodes the bytes to a string and parses it back
 * through UTF-8. On the XML path, null or empty input gives null, while the JSON methods make no
 * such check.
 */
namespace Mgmt.Utilities
{
    using System.IO;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Json;
    using System.Text;

    /// <summary>
    /// 序列化助手
    /// </summary>
    public class SerializationHelper
    {
        #region DataContractSerializer
        
        /// <summary>
        /// DataContract 序列化
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string DataContractSerialize(object obj)
        {
            // Null input yields null rather than an exception, and the byte overloads pass that
            // null on as a null array.
            if (obj == null)
            {
                return null;
            }
            // The serializer is built from the runtime type, so a derived object is written with
            // its own contract; reading it back needs that same type.
            DataContractSerializer dataSerializer = new DataContractSerializer(obj.GetType());
            using (MemoryStream msObj = new MemoryStream())
            {
                dataSerializer.WriteObject(msObj, obj);
                byte[] byt = msObj.ToArray();
                // DataContractSerializer writes UTF-8 to a stream by default, so decoding the
                // buffer as UTF-8 gives the XML text.
                return Encoding.UTF8.GetString(byt, 0, byt.Length);
            }
        }

        /// <summary>
        /// DataContract 序列化
        /// </summary>
        /// <returns></returns>
        public static byte[] DataContractSerializeToBytes(object obj)
        {
            return DataContractSerializeToBytes(obj, Encoding.UTF8);
        }

        /// <summary>
        /// DataContract 序列化
        /// </summary>
        /// <param name="obj">要序列化的对象</param>
        /// <returns></returns>
        public static byte[] DataContractSerializeToBytes(object obj, Encoding encoding)
        {
            string str = DataContractSerialize(obj);
            // A null object serializes to null, so the result is null as well.
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }
            return encoding.GetBytes(str);
        }
        
        /// <summary>
        /// DataContract 反序列化
        /// </summary>
        public static object DataContractDeserialize(string str, System.Type type)
        {
            // A null or empty string returns null instead of reaching the reader.
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }
            DataContractSerializer dataSerializer = new DataContractSerializer(type);
            // The text is always re-encoded as UTF-8 for the reader, whatever encoding the
            // caller's bytes used.
            byte[] bytes = Encoding.UTF8.GetBytes(str);
            using (MemoryStream msObj = new MemoryStream(bytes))
            {
                return dataSerializer.ReadObject(msObj);
            }
        }

        /// <summary>
        /// DataContract 反序列化
        /// </summary>
        /// <param name="bytes">要反序列化的字节码</param>
        /// <param name="type">要反序列化的对象类型</param>
        /// <returns></returns>
        public static object DataContractDeserialize(byte[] bytes, System.Type type)
        {
            return DataContractDeserialize(bytes, type, Encoding.UTF8);
        }

        /// <summary>
        /// DataContract 反序列化
        /// </summary>
        /// <param name="bytes">要反序列化的字节码</param>
        /// <param name="type">要反序列化的对象类型</param>
        /// <param name="encoding">编码类型</param>
        /// <returns></returns>
        public static object DataContractDeserialize(byte[] bytes, System.Type type, Encoding encoding)
        {
            if (bytes == null)
            {
                return null;
            }
            // Decodes with the caller's encoding, which must match the one given to
            // DataContractSerializeToBytes, or non-ASCII text is garbled before parsing.
            string str = encoding.GetString(bytes);
            return DataContractDeserialize(str, type);
        }
        #endregion

        #region JSON
        
        /// <summary>
        /// JSON 序列化
        /// </summary>
        public static string JsonSerialize(object obj)
        {           
            using (MemoryStream stream = new MemoryStream())
            {
                // There is no null check here: obj.GetType() on a null object throws
                // NullReferenceException.
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(obj.GetType());
                serializer.WriteObject(stream, obj);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
        
        /// <summary>
        /// JSON 反序列化
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="str"></param>
        /// <returns></returns>
        public static T JsonDeserialize<T>(string str)
        {
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(str)))
            {
                // The cast holds because the serializer is built for typeof(T). A null str throws
                // from Encoding.GetBytes.
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
            }
        }
        #endregion
    }
}
