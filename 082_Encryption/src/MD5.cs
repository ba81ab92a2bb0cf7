/*
 * Hashes text or bytes with the framework's MD5; only the Encrypt methods give a result.
 */
using System;
using System.Text;

namespace Encryption
{
    /// <summary>
    /// MD5 算法类（单向）
    /// </summary>
    public class MD5 : IEncryptUtil
    {
        /// <summary>
        /// md5方式加密
        /// </summary>
        /// <param name="data">字符串内容</param>
        /// <returns></returns>
        public string Encrypt(string data)
        {
            // The 16-byte digest is returned as Base64, always 24 characters ending in two padding
            // signs.
            return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(data)));
        }

        public byte[] Encrypt(byte[] data)
        {
            // Each call creates a new MD5 instance.
            return System.Security.Cryptography.MD5.Create().ComputeHash(data);
        }

        public string Decrypt(string data)
        {
            throw new NotImplementedException();
        }

        public byte[] Decrypt(byte[] data)
        {
            throw new NotImplementedException();
        }
    }
}
