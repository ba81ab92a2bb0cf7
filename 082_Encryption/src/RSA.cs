/*
 * Encrypts with a fixed RSA public key imported from a CSP blob in the static constructor, and
 * decrypts with a private key loaded on first use. The private key is looked up first in the local
 * machine's personal certificate store by serial number, then in an Encrypt.pfx file whose
 * password is stored AES-encrypted. That file path therefore also needs the AES default key from
 * appSettings. Both keys live in static fields shared by all instances, and once loaded the
 * private key is reused. Both directions use PKCS#1 v1.5 padding, with Base64 for the string
 * forms.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Encryption
{
    /// <summary>
    /// 软探针用到的RSA加解密类
    /// </summary>
    public class RSA : IEncryptUtil
    {
        /// <summary>
        /// 证书序列号，十六进制字符串，需要按情况修改
        /// </summary>
        private const string SerialNumber = "88 9d 8b 3d 36 14 f9 83 4f 91 4f 50 cb 6e ef 31";

        /// <summary>
        /// 公钥字符串，软探针本地所用的公钥跟服务器唯一对应
        /// </summary>
        private const string PublicKeyString = "BgIAAACkAABSU0ExAAQAAAEAAQAnOtI5bnO9/bJPDXgMdwxOxrVS5xUpPzocyBwDlC+LBXVQlWjUDNd0SL6bkGKmNEY9M1MFmtvWgtB2WtngEtNJ7rWW6ky/RjeuRgeEzRCH1i669FxEUHNvkYLX9m/gXx9PCs1CN7r/hyy5rP+GISBO4gsUeeVirJd3CmApfb0Gsg==";

        /// <summary>
        /// 公钥的RSA对象
        /// </summary>
        private static RSACryptoServiceProvider PublicKey = null;
        /// <summary>
        /// 私钥的RSA对象
        /// </summary>
        private static RSACryptoServiceProvider PrivateKey = null;

        /// <summary>
        /// Held around each loading step so the store lookup and the file load run one thread at a
        /// time.
        /// </summary>
        private static object lockObj = new object();

        static RSA()
        {
            PublicKey = new RSACryptoServiceProvider();
            // Runs once before first use of the class; if the import throws, every later use of
            // RSA fails with a type initialization error.
            PublicKey.ImportCspBlob(Convert.FromBase64String(PublicKeyString));
        }


        /// <summary>
        /// 获取私钥信息
        /// </summary>
        private static void GetPrivateKey()
        {
            //如果此时已经赋值了，就不需要解析和硬盘IO读取了
            if (PrivateKey != null)
            {
                // A failed load leaves PrivateKey null and is not remembered, so each later
                // Decrypt repeats the store and file search.
                return;
            }

            //第一步：从本机证书存储中读取
            try
            {
                lock(lockObj)
                { 
                    //查找本地证书加载RSA
                    X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
                    store.Open(OpenFlags.ReadOnly);
                    // validOnly is false, so a certificate matches by serial number regardless of
                    // its chain or expiry.
                    X509Certificate2Collection findcert = store.Certificates.Find(X509FindType.FindBySerialNumber, SerialNumber, false);

                    if (findcert != null && findcert.Count > 0)
                    {
                        // 统计加载私钥耗时
                        System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
                        // The as-cast yields null when the certificate has no private key or the
                        // key is not a CSP-backed RSA key; in that case the file step runs next.
                        RSA.PrivateKey = findcert[0].PrivateKey as RSACryptoServiceProvider;
                        Console.WriteLine(string.Format("加载私钥耗时：{0} ms", sw.ElapsedMilliseconds));
                    } 
                    store.Close();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed so the file step still gets its turn.
                Console.WriteLine("从系统加载私钥异常，原因：" + ex.Message);
            }

            //第二步：从证书文件Encrypt.pfx中读取
            if (PrivateKey == null)
            {
                try
                {
                    lock(lockObj)
                    { 
                        // Candidate paths are tried in order: the AppDomain base directory, the
                        // current directory, the entry assembly's folder, the executing assembly's
                        // folder, and finally the bare name resolved against the current
                        // directory. The first existing path is used, and if none exists the last
                        // candidate is still passed on.
                        string certName = "Encrypt.pfx";
                        string fileName = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, certName));

                        if (!File.Exists(fileName))
                        {
                            fileName = Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, certName));
                        }
                        if (!File.Exists(fileName))
                        {
                            Assembly asmbly = Assembly.GetEntryAssembly();
                            // GetEntryAssembly can return null, for example when called from
                            // unmanaged code, and that candidate is then skipped.
                            if (asmbly != null)
                            {
                                fileName = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(asmbly.Location), certName));
                            }
                        }
                        if (!File.Exists(fileName))
                        {
                            Assembly asmbly = Assembly.GetExecutingAssembly();
                            if (asmbly != null)
                            {
                                fileName = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(asmbly.Location), certName));
                            }
                        }
                        if (!File.Exists(fileName))
                        {
                            fileName =   Path.GetFullPath("Encrypt.pfx");
                        }

                        // 尝试用这个证书文件提取私钥，证书密码以AES加密形式保存
                        X509Certificate2 cert = new X509Certificate2(fileName, EncryptManager.GetEncryptUtil(EncryptAlgorithms.AES).Decrypt("wbMuKGvi+DICRPxy8TAbSA=="));
                        if (cert != null)
                        {
                            PrivateKey = cert.PrivateKey as RSACryptoServiceProvider;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Catches a missing file, a wrong password and a missing AES setting alike;
                    // the method then returns with PrivateKey still null.
                    Console.WriteLine(string.Format("加载私钥文件失败，路径：{0}，原因：{1}", Path.GetFullPath("Encrypt.pfx"), ex.Message));
                }
            }
        }

        /// <summary>
        /// 使用公钥加密字符串
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public string Encrypt(string data)
        {
            // fOAEP false selects PKCS#1 v1.5 padding, which accepts at most the modulus length
            // minus 11 bytes. UTF-8 counts most Chinese characters as 3 bytes, and input that is
            // too long throws CryptographicException.
            return Convert.ToBase64String(PublicKey.Encrypt(Encoding.UTF8.GetBytes(data), false));
        }

        /// <summary>
        /// 使用公钥加密数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public byte[] Encrypt(byte[] data)
        {
            return PublicKey.Encrypt(data, false);
        }

        /// <summary>
        /// 使用私钥解密字符串
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public string Decrypt(string data)
        {
            // Loads the key on demand; any loading error has already been logged, so only the null
            // check below reports the failure to the caller.
            GetPrivateKey();

            if (PrivateKey == null)
            {
                throw new Exception("未能找到解密私钥");
            }

            return Encoding.UTF8.GetString(PrivateKey.Decrypt(Convert.FromBase64String(data), false));
        }

        /// <summary>
        /// 使用私钥解密数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public byte[] Decrypt(byte[] data)
        {
            GetPrivateKey();

            if (PrivateKey == null)
            {
                throw new Exception("未能找到解密私钥");
            }

            // Expects PKCS#1 v1.5 ciphertext exactly as long as the key's modulus, as produced by
            // Encrypt.
            return PrivateKey.Decrypt(data, false);
        }
    }
}
