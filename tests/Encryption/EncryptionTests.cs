/*
 * Checks the encryption utilities. The reversible ones (AES, DES and Base64) must return the
 * original text and bytes, and the one-way ones must give fixed Base64 digests. Asking the manager
 * for AES or DES without a default key must throw.
 */
using System;
using Encryption;
using Xunit;

namespace Cubic.Tests.Encryption
{
    public class EncryptionTests
    {
        /// <summary>
        /// Mixes ASCII and Chinese characters, so multi-byte text must survive the string round
        /// trip.
        /// </summary>
        private const string Text = "Hello, World! 你好";

        [Fact]
        public void ReversibleAlgorithmsRoundTrip()
        {
            foreach (IEncryptUtil util in new IEncryptUtil[] { new AES("test aes key"), new DES("k3y-des!"), EncryptManager.GetEncryptUtil(EncryptAlgorithms.Base64) })
            {
                string cipher = util.Encrypt(Text);
                Assert.NotEqual(Text, cipher);
                Assert.Equal(Text, util.Decrypt(cipher));
                // The byte overload is checked separately, with one value above 127.
                Assert.Equal(new byte[] { 1, 2, 250 }, util.Decrypt(util.Encrypt(new byte[] { 1, 2, 250 })));
            }
        }

        [Fact]
        public void OneWayAlgorithmsGiveTheKnownDigest()
        {
            Assert.Equal("kAFQmDzST7DWlj99KOF/cg==", EncryptManager.GetEncryptUtil(EncryptAlgorithms.MD5).Encrypt("abc"));
            Assert.Equal("qZk+NkcGgWq6PiVxeFDCbJzQ2J0=", EncryptManager.GetEncryptUtil(EncryptAlgorithms.SHA).Encrypt("abc"));
        }

        [Fact]
        public void MissingDefaultKeyFailsClearly()
        {
            // The AES failure must name AES_KEY_BASE64 in its message; for DES only the exception
            // type is checked.
            var ex = Assert.Throws<InvalidOperationException>(() => EncryptManager.GetEncryptUtil(EncryptAlgorithms.AES));
            Assert.Contains("AES_KEY_BASE64", ex.Message);
            Assert.Throws<InvalidOperationException>(() => EncryptManager.GetEncryptUtil(EncryptAlgorithms.DES));
        }
    }
}
