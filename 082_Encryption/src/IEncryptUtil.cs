/*
 * Contract of the algorithm classes: one encrypt and decrypt pair for text and another for raw
 * bytes.
 */
using System.Security.Cryptography;

namespace Encryption
{
    public interface IEncryptUtil
    {
        string Encrypt(string data);
        byte[] Encrypt(byte[] data);

        string Decrypt(string data);
        byte[] Decrypt(byte[] data);
    }
}
