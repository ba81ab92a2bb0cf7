/*
 * Encrypts strings with TripleDES to Base64 and back, deriving the key and IV from strings by
 * SHA-1; Config uses it to decode the stored password. Text is encoded as UTF-16 before encryption
 * and after decryption, so both sides must use this class with the same key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

/// <summary>
/// 加密器
/// </summary>
namespace UpgradeUtilities {
    internal class Encrypt {
        private TripleDESCryptoServiceProvider _tripledes = new TripleDESCryptoServiceProvider();
        private SHA1CryptoServiceProvider _sha = new SHA1CryptoServiceProvider();
        public Encrypt(string key) {
            // With the default 192-bit TripleDES key, length is 24 bytes while SHA-1 gives 20, so
            // the first branch copies all 20 and the last 4 key bytes stay zero.
            _tripledes.Key = truncateHash(key, _tripledes.KeySize / 8);
            // The IV is derived from a fixed input, so instances with the same key produce the
            // same ciphertext for the same text.
            _tripledes.IV = truncateHash("", _tripledes.BlockSize / 8);
        }

        private byte[] truncateHash(string key, int length) {
            byte[] src = Encoding.Unicode.GetBytes(key);
            byte[] dst = _sha.ComputeHash(src);
            byte[] truncatedHash = new byte[length];
            if (dst.Length <= length) {
                dst.CopyTo(truncatedHash, 0);
            }
            else {
                for (int i = 0; i < truncatedHash.Length; i++)
                    truncatedHash[i] = dst[i];
            }

            return truncatedHash;
        }

        public string EncryptString(string txt) {
            try {
                byte[] dat = Encoding.Unicode.GetBytes(txt);
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, _tripledes.CreateEncryptor(), CryptoStreamMode.Write);
                cs.Write(dat, 0, dat.Length);
                // FlushFinalBlock writes the padded last block; without it the output would be cut
                // short.
                cs.FlushFinalBlock();

                return Convert.ToBase64String(ms.ToArray());
            }
            catch {
                return "";
            }
        }

        /// <summary>
        /// Returns null for null or empty input, and "" when the text is not valid Base64 or does
        /// not decrypt with this key.
        /// </summary>
        public string DecryptString(string txt) {
            try {
                if (string.IsNullOrEmpty(txt)) {
                    return null;
                }
                byte[] dat = Convert.FromBase64String(txt);
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, _tripledes.CreateDecryptor(), CryptoStreamMode.Write);
                cs.Write(dat, 0, dat.Length);
                cs.FlushFinalBlock();

                return Encoding.Unicode.GetString(ms.ToArray());
            }
            catch {
                return "";
            }
        }
    }
}
