using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Cubic.GlobalInfo;

namespace Cubic.RAClient
{
    /// <summary>
    /// Certificate enrolment: builds the PKCS#10 request sent in CertificateAuthenticationREQ and
    /// joins the issued certificate to the key the request was made with.
    /// </summary>
    public static class RAHelper
    {
        /// <summary>
        /// Makes a new RSA key (kept in the user's key store so the installed certificate can use it)
        /// and returns the DER request for subject CN=loginId, T=RWTC, O=authCode, L=place.
        /// </summary>
        public static byte[] CreateRequest(out RSACryptoServiceProvider privateKey, string authCode, string loginId, string place)
        {
            privateKey = new RSACryptoServiceProvider(2048, new CspParameters { KeyContainerName = "RWTC_" + loginId + "_" + System.Guid.NewGuid().ToString("N") });
            privateKey.PersistKeyInCsp = true;
            var subject = new X500DistinguishedName(string.Format("CN={0}, T={1}, O={2}, L={3}", loginId, UserCertificate.Title, authCode, place));
            var request = new CertificateRequest(subject, privateKey, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            return request.CreateSigningRequest();
        }

        /// <summary>
        /// Reads the issued certificate; with the request's key it carries that key as its private key.
        /// </summary>
        public static X509Certificate2 ParserCertificateData(byte[] data, RSACryptoServiceProvider privateKey)
        {
            var certificate = new X509Certificate2(data, (string)null, X509KeyStorageFlags.PersistKeySet | X509KeyStorageFlags.Exportable);
            if (privateKey != null)
            {
                certificate.PrivateKey = privateKey;
            }
            return certificate;
        }
    }
}
