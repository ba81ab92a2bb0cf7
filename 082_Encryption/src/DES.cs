/*
 * Follows the same pattern as the AES class, but uses the DES cipher in ECB mode, where each
 * 8-byte block is encrypted on its own. Keys come from the DES_KEY_BASE64 app setting or are
 * derived from a string as exactly 8 bytes, and the shared IV is passed to each transform. Each
 * method creates a new DESCryptoServiceProvider, writes the input through a CryptoStream into a
 * MemoryStream and flushes the final padded block. String calls add UTF-8 and Base64 conversion on
 * either side.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Encryption
{
    /// <summary>
    /// DES 加密算法调用类
    /// 默认使用配置（appSettings）中的密钥 EncryptKey 和内置的向量 EncryptIV
    /// 如需要自定义密钥请调用绑定了密钥的构造函数
    /// </summary>
    public class DES : IEncryptUtil
    {
        /// <summary>
        /// Decoded once on first use of the class and null when the setting is absent or empty. Its
        /// length isn't checked here, so a key that isn't 8 bytes is only rejected when a transform
        /// is created.
        /// </summary>
        private static byte[] EncryptKey = EncryptManager.GetDefaultKey("DES_KEY_BASE64");

        private static byte[] EncryptIV = Convert.FromBase64String("5IjGHGqTqHuaff4prjyMGg==");

        private byte[] Key;
        private byte[] IV;

        public DES()
        {
            // A missing setting fails here, at construction, instead of at the first Encrypt or
            // Decrypt.
            this.Key = EncryptKey ?? throw new InvalidOperationException("未配置默认DES密钥：appSettings 中缺少 DES_KEY_BASE64");
            this.IV = EncryptIV;
        }

        public DES(string key)
        {
            this.Key = new byte[8];
            // Pads with spaces to 8 characters and keeps the first 8 UTF-8 bytes: "key" becomes
            // "key" plus 5 spaces, and "abcdefghij" is cut to "abcdefgh".
            Array.Copy(Encoding.UTF8.GetBytes(key.PadRight(Key.Length)), this.Key, this.Key.Length);
            this.IV = EncryptIV;
        }

        /// <summary>
        ///     加密字符串
        /// </summary>
        /// <param name="data">要被加密的字符串</param>
        /// <returns></returns>
        public string Encrypt(string data)
        {
            Byte[] byteArray = Encoding.UTF8.GetBytes(data);
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            // ECB keeps the provider's default PKCS7 padding: a 10-byte input pads to 16 bytes,
            // and an 8-byte input gains a full extra block, also giving 16.
            des.Mode = CipherMode.ECB;
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(this.Key, this.IV), CryptoStreamMode.Write))
                {
                    cs.Write(byteArray, 0, byteArray.Length);
                    cs.FlushFinalBlock();
                }
                // Disposing cs at the end of the inner block also closes ms, but
                // MemoryStream.ToArray still returns the contents of a closed stream.
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        ///     加密字符串
        /// </summary>
        /// <param name="data">要被加密的字符串</param>
        /// <returns></returns>
        public byte[] Encrypt(byte[] data)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Mode = CipherMode.ECB;
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(this.Key, this.IV), CryptoStreamMode.Write))
                {
                    cs.Write(data, 0, data.Length);
                    cs.FlushFinalBlock();
                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        ///     解密字符串
        /// </summary>
        /// <param name="data">要被解密的字符串</param>
        /// <returns></returns>
        public string Decrypt(string data)
        {
            // Input that isn't Base64 throws FormatException; a mismatched key usually surfaces as
            // a CryptographicException about padding at FlushFinalBlock.
            Byte[] byteArray = Convert.FromBase64String(data);
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Mode = CipherMode.ECB;
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(Key, IV), CryptoStreamMode.Write))
                {
                    cs.Write(byteArray, 0, byteArray.Length);
                    cs.FlushFinalBlock();
                    return Encoding.UTF8.GetString(ms.ToArray());
                }
            }
        }

        /// <summary>
        ///     解密字符串
        /// </summary>
        /// <param name="data">要被解密的字符串</param>
        /// <returns></returns>
        public byte[] Decrypt(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                des.Mode = CipherMode.ECB;
                using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(Key, IV), CryptoStreamMode.Write))
                {
                    cs.Write(data, 0, data.Length);
                    cs.FlushFinalBlock();
                    // Padding is stripped on the final flush, so the result is 1 to 8 bytes
                    // shorter than data.
                    return ms.ToArray();
                }
            }
        }
    }
}
