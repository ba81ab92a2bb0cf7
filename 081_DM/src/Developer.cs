/*
 * Loads developer licences from signed files and keeps each verified one in memory. The static
 * constructor first checks this library's own strong-name signature and imports the RSA key
 * carried in its public key; if that fails, type initialisation fails and the class can't be used.
 * GetDeveloper maps an ID to a licence file, checks the file's signature over its data block,
 * decodes the block and caches the result by ID.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace DM
{
    /// <summary>
    /// Developer类
    /// </summary>
    public sealed class Developer
    {
        /// <summary>
        /// 构造函数（私有）
        /// </summary>
        private Developer() { }


        /// <summary>
        /// 授权级别
        /// </summary>
        public DeveloperLevel Level { get; private set; }

        /// <summary>
        /// 开发者ID
        /// </summary>
        public string DeveloperID { get; private set; }

        /// <summary>
        /// 授权对象名称
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 到期日期
        /// </summary>
        public DateTime ExpirationDate { get; private set; }

        /// <summary>
        /// 开发者公钥
        /// </summary>
        internal byte[] PublicKey { get; private set; }

        /// <summary>
        /// 开发者公钥标记
        /// </summary>
        internal byte[] PublicKeyToken { get; private set; }

        #region static functions

        /// <summary>
        /// Key bytes cut out of this assembly's own public key; every licence signature is checked
        /// against them.
        /// </summary>
        private static readonly byte[] LicencePublicKey;
        private static readonly RSACryptoServiceProvider RSAalg = new RSACryptoServiceProvider();
        private static readonly SHA1CryptoServiceProvider SHA1alg = new SHA1CryptoServiceProvider();
        private static readonly Encoding DefaultEncoder = Encoding.Unicode;

        static Developer()
        {
            Assembly self = Assembly.GetExecutingAssembly();
            bool wasVerified = false;
            // Verification is forced so the check runs even where strong-name checking is
            // otherwise skipped; on failure the throw below aborts type initialisation.
            if (API.StrongNameSignatureVerificationEx(self.Location, true, ref wasVerified))
            {
                using (MemoryStream s = new MemoryStream(self.GetName().GetPublicKey()))
                using (BinaryReader br = new BinaryReader(s))
                {
                    // Skips the two 32-bit algorithm identifiers at the head of the strong-name
                    // public key blob; the next field is the length of the key data.
                    br.ReadUInt32();
                    br.ReadUInt32();
                    var len = br.ReadInt32();
                    LicencePublicKey = br.ReadBytes(len);
                    RSAalg.ImportCspBlob(LicencePublicKey);
                }
            }
            else
            {
                throw new DeveloperException("DeveloperManager程序集需要强命名才可使用！");
            }
        }

        /// <summary>
        /// Verified licences keyed by developer ID; failed lookups aren't stored, so a missing or
        /// bad file is read again on each call.
        /// </summary>
        private static Dictionary<string, Developer> Developers = new Dictionary<string, Developer>();

        /// <summary>
        /// 根据开发者ID获取Developer对象
        /// </summary>
        /// <param name="devid">开发者ID</param>
        /// <returns></returns>
        internal static Developer GetDeveloper(string devid)
        {
            if (devid == null)
                return null;

            // Characters invalid in a file name, path separators among them, are rejected, so the
            // ID can only name a file directly inside the licence folder.
            if (devid.Length == 0 || devid.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return null;

            Developer dev = null;

            if (!Developers.TryGetValue(devid, out dev))
            {
                lock (((System.Collections.ICollection)Developers).SyncRoot)
                {
                    // A thread that waited on the lock finds the entry another thread just stored
                    // instead of reading the file again.
                    if (!Developers.TryGetValue(devid, out dev))
                    {
                        // For ID abc the file is licence/abc.lic beside the entry assembly, not
                        // beside this library.
                        string licPath = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "licence", $"{devid}.lic");
                        if (File.Exists(licPath))
                        {
                            using (FileStream sr = new FileStream(licPath, FileMode.Open, FileAccess.Read))
                            using (BinaryReader br = new BinaryReader(sr))
                            {
                                // File layout: a 32-bit signature length, the signature, a 32-bit
                                // data length, then the signed data block.
                                var siglen = br.ReadInt32();
                                var signeddata = br.ReadBytes(siglen);
                                var len = br.ReadInt32();
                                var datas = br.ReadBytes(len);

                                if (VerifySignedHash(datas, signeddata))
                                {
                                    var data = DeserializeFromBytes(datas);
                                    // The ID inside the signed data must equal the requested one,
                                    // so a signed licence renamed to another ID's file is ignored.
                                    if (data != null && data.DeveloperID == devid)
                                    {
                                        dev = data;
                                        Developers[devid] = dev;
                                    }
                                }
                            }

                        }
                    }
                }
            }

            return dev;
        }

        /// <summary>
        /// 验证签名
        /// </summary>
        /// <returns></returns>
        private static bool VerifySignedHash(byte[] data, byte[] signeddata)
        {
            try
            {
                // The signature covers the SHA-1 hash of the data block; any exception, such as a
                // malformed signature, counts as a failed check.
                return RSAalg.VerifyHash(new SHA1Managed().ComputeHash(data), null, signeddata);
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        private static Developer DeserializeFromBytes(byte[] buff)
        {
            if (buff == null)
            {
                throw new DeveloperException("buff为空！");
            }

            Developer Licence = new Developer();

            using (MemoryStream sm = new MemoryStream(buff))
            using (BinaryReader br = new BinaryReader(sm))
            {
                // Block layout: a 32-bit level, a 64-bit DateTime binary value, then the UTF-16 ID
                // and name, public key and token, each prefixed by a 32-bit byte length.
                Licence.Level = (DeveloperLevel)br.ReadInt32();
                Licence.ExpirationDate = DateTime.FromBinary(br.ReadInt64());
                Licence.DeveloperID = DefaultEncoder.GetString(br.ReadBytes(br.ReadInt32()));
                Licence.Name = DefaultEncoder.GetString(br.ReadBytes(br.ReadInt32()));
                Licence.PublicKey = br.ReadBytes(br.ReadInt32());
                Licence.PublicKeyToken = br.ReadBytes(br.ReadInt32());
            }

            return Licence;
        }
    }
}
