/*
 * Maps an algorithm enum value to a new IEncryptUtil instance and reads the Base64 default keys
 * that the AES and DES classes take from appSettings.
 */
using System;
using System.Configuration;

namespace Encryption
{
    public enum EncryptAlgorithms
    {
        RSA,
        AES,
        SHA,
        DES,
        MD5,
        Base64
    }

    public static class EncryptManager
    {
        /// <summary>
        /// Returns a new object on every call. RSA is both the default and the fallback for any
        /// value outside the listed cases, such as a cast integer, and AES or DES throw here when
        /// their settings are missing.
        /// </summary>
        public static IEncryptUtil GetEncryptUtil(EncryptAlgorithms algori = EncryptAlgorithms.RSA)
        {
            switch (algori)
            {
                case EncryptAlgorithms.AES:
                    return new AES();
                case EncryptAlgorithms.SHA:
                    return new SHA();
                case EncryptAlgorithms.DES:
                    return new DES();
                case EncryptAlgorithms.MD5:
                    return new MD5();
                case EncryptAlgorithms.Base64:
                    return new Base64();
                case EncryptAlgorithms.RSA:
                default:
                    return new RSA();
            }
        }

        /// <summary>
        /// 默认密钥取自配置 appSettings 的 name 项（Base64）；未配置时为 null
        /// </summary>
        internal static byte[] GetDefaultKey(string name)
        {
            string key = ConfigurationManager.AppSettings[name];
            // An empty setting counts as missing, and a value that isn't Base64 throws
            // FormatException.
            return string.IsNullOrEmpty(key) ? null : Convert.FromBase64String(key);
        }
    }
}
