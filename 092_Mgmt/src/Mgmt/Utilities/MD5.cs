/*
 * Hashes the UTF-8 bytes of a string with MD5 and returns the 16-byte digest as 32 uppercase hex
 * digits, with BitConverter's dashes removed.
 */
using System;
using System.Text;

namespace Mgmt.Utilities
{
    /// <summary>
    /// MD5 摘要
    /// </summary>
    public static class MD5
    {
        /// <summary>
        /// 字符串（UTF-8）的 MD5，大写十六进制
        /// </summary>
        public static string GetMd5String(string str)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(str))).Replace("-", string.Empty);
            }
        }
    }
}
