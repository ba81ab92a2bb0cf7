/*
 * Runs round trips for RSA (the default), AES with the configured key, and AES and DES with string
 * keys, then a one-way SHA hash. It discards every result and waits for a key press.
 */
using System;

namespace Encryption
{
    class Program
    {
        static void Main(string[] args)
        {
            var data = "Hello, World! 你好，elvozo！";
            var ds = DateTime.Now;

            string es = EncryptManager.GetEncryptUtil().Encrypt(data);
            // Needs the RSA private key from the certificate store or Encrypt.pfx; without it this
            // call throws.
            EncryptManager.GetEncryptUtil().Decrypt(es);

            es = EncryptManager.GetEncryptUtil(EncryptAlgorithms.AES).Encrypt(data);
            EncryptManager.GetEncryptUtil(EncryptAlgorithms.AES).Decrypt(es);

            var a = new AES("<AES_KEY>");
            es = a.Encrypt(data);
            a.Decrypt(es);

            var d = new DES("<DES_KEY>");
            es = d.Encrypt(data);
            d.Decrypt(es);

            es = EncryptManager.GetEncryptUtil(EncryptAlgorithms.SHA).Encrypt(data);

            Console.ReadKey();
        }
    }
}
