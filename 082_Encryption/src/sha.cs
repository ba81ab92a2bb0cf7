/*
 * Computes a one-way SHA-1 digest. The string form hashes the UTF-8 bytes and returns the 20-byte
 * result as 28 Base64 characters, while the byte form returns the raw digest.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Encryption
{
    /// <summary>
    /// Sha 算法类
    /// </summary>
    public class SHA : IEncryptUtil
    {
        /// <summary>
        /// sha1方式加密
        /// </summary>
        /// <param name="data">字符串内容</param>
        /// <returns></returns>
        public string Encrypt(string data)
        {
            var bt = Encoding.UTF8.GetBytes(data);
            var p = SHA1.Create().ComputeHash(bt);
            return Convert.ToBase64String(p);
        }

        /// <summary>
        /// sha1方式加密
        /// </summary>
        /// <param name="data">字符串内容</param>
        /// <returns></returns>
        public byte[] Encrypt(byte[] data)
        {
            return SHA1.Create().ComputeHash(data);
        }

        public string Decrypt(string data)
        {
            // A digest cannot be reversed to its input, so both decrypt members throw
            // NotImplementedException.
            throw new NotImplementedException();
        }

        public byte[] Decrypt(byte[] data)
        {
            throw new NotImplementedException();
        }
    }
}
