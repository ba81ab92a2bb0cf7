/*
 * Converts text and bytes to and from Base64 through the framework's Convert methods.
 */
using System;
using System.Text;

namespace Encryption
{
    /// <summary>
    /// Base64 编码类：字符串按 UTF-8 编码，字节数组形式为 Base64 文本的 ASCII 字节
    /// </summary>
    public class Base64 : IEncryptUtil
    {
        public string Encrypt(string data)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(data));
        }

        public byte[] Encrypt(byte[] data)
        {
            return Encoding.ASCII.GetBytes(Convert.ToBase64String(data));
        }

        public string Decrypt(string data)
        {
            // The decoded bytes must be valid UTF-8 text for the string to come back unchanged.
            return Encoding.UTF8.GetString(Convert.FromBase64String(data));
        }

        public byte[] Decrypt(byte[] data)
        {
            // Bytes that are not Base64 text make Convert.FromBase64String throw FormatException.
            return Convert.FromBase64String(Encoding.ASCII.GetString(data));
        }
    }
}
