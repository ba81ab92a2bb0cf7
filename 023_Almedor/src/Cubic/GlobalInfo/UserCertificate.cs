/*
 * Finds and installs the user's certificates in the current user's personal store. Only
 * certificates whose subject contains "T=" followed by Title are counted. GetUserCertificate
 * searches by login ID, which defaults to the current user's login, and returns the first marked
 * match. InstallUserCertificate first removes the marked certificates that have the same CN as the
 * new one, then adds the new one.
 */
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;

namespace Cubic.GlobalInfo
{
    public class UserCertificate
    {
        /// <summary>
        /// Both methods build their regex from this public, changeable field, so changing it
        /// changes which certificates match. Its text is treated as a regex pattern, not as literal
        /// text.
        /// </summary>
        public static string Title = "RWTC";

        /// <summary>
        /// An empty loginId falls back to GlobalContext.UserContext.LoginID. The method returns
        /// null if that is also empty, or if no marked certificate is found.
        /// </summary>
        public static X509Certificate2 GetUserCertificate(string loginId = "")
        {
            X509Certificate2 certificate = null;
            if (string.IsNullOrEmpty(loginId))
                loginId = GlobalContext.UserContext.LoginID;

            if (string.IsNullOrEmpty(loginId))
                return null;

            X509Store localMy = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            localMy.Open(OpenFlags.ReadOnly);

            // FindBySubjectName matches substrings and includes certificates that are not valid.
            // So a login "ab" also finds subjects for "abc", and the first marked match in store
            // order is returned without an exact CN check.
            foreach (var tCert in localMy.Certificates.Find(X509FindType.FindBySubjectName, loginId, false))
            {
                if (Regex.IsMatch(tCert.Subject, "T=" + Title))
                {
                    certificate = tCert;
                    break;
                }
            }

            localMy.Close();

            return certificate;
        }

        public static bool InstallUserCertificate(X509Certificate2 certificate)
        {
            if (certificate == null) return false;

            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);

            try
            {
                //清除登录ID相关的证书
                var match = System.Text.RegularExpressions.Regex.Match(certificate.Subject, "CN=([^,]*)");
                // If the subject has no CN, no old certificates are removed, but the new
                // certificate is still added.
                if (match.Success && match.Groups.Count == 2)
                {
                    var user = match.Groups[1].Value;
                    var userCerts = new System.Collections.Generic.List<X509Certificate2>();
                    // The substring matches are filtered down to the marked certificates whose CN
                    // equals the user, ignoring case. This way installing for "ab" does not remove
                    // the certificates for "abc".
                    foreach (var cert in store.Certificates.Find(X509FindType.FindBySubjectName, user, false))
                    {
                        if (System.Text.RegularExpressions.Regex.IsMatch(cert.Subject, "T=" + Title)
                            && string.Equals(System.Text.RegularExpressions.Regex.Match(cert.Subject, "CN=([^,]*)").Groups[1].Value, user, System.StringComparison.OrdinalIgnoreCase))
                            userCerts.Add(cert);
                    }

                    // Removal happens only after the search results are collected into a separate
                    // list.
                    userCerts.ForEach(x => store.Remove(x));
                }

                store.Add(certificate);

                return true;
            }
            finally
            {
                // The store is closed even if Remove or Add throws. The method returns false only
                // for a null certificate.
                store.Close();
            }
        }
    }
}
