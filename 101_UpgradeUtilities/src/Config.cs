/*
 * Loads upgrade settings from UpgradeConfig.xml in the application base directory, once, on first
 * use of any Config member, and exposes them as read-only static properties. Each setting is the
 * text of the first element with that name anywhere under the root. IsConfigValid ends true only
 * when the file exists, parses and lists at least one server URL. A missing file, no URLs or any
 * exception leaves it false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;

namespace UpgradeUtilities
{
    class Config
    {
        static Config()
        {
            string configFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpgradeConfig.xml");
            if (File.Exists(configFilePath))
            {
                try
                {
                    XDocument doc = XDocument.Load(configFilePath);
                    XElement root = doc.Root;
                    string enabled = tryReadXmlNodeValue(root, "Enabled");
                    // Missing, empty or unparsable values all give false; bool.TryParse accepts
                    // "true" in any letter case.
                    if (string.IsNullOrEmpty(enabled))
                    {
                        Enabled = false;
                    }
                    else
                    {
                        bool isEnabled;
                        bool.TryParse(enabled, out isEnabled);
                        Enabled = isEnabled;
                    }

                    UpgradeServerUrls = tryReadXmlNodeListValue(root, "UpgradeServerUrls", "UpgradeServerUrl");
                    // Returning here leaves Password null, FastFileCompare false and
                    // ConnectTimeOutMS 0, the property defaults.
                    if (UpgradeServerUrls == null || UpgradeServerUrls.Count() == 0)
                    {
                        IsConfigValid = false;
                        return;
                    }

                    Password = tryReadXmlNodeValue(root, "Password");
                    // The stored value is encrypted text. DecryptString returns "" when it cannot
                    // be decoded, so a bad value yields an empty password rather than an error.
                    if (!string.IsNullOrEmpty(Password))
                    {
                        var encrypt = new Encrypt("ENCRYPTION_KEY_PLACEHOLDER");
                        Password = encrypt.DecryptString(Password);
                    }

                    string fastCompareFile = tryReadXmlNodeValue(root, "FastFileCompare");
                    if (string.IsNullOrEmpty(fastCompareFile))
                    {
                        FastFileCompare = false;
                    }
                    else
                    {
                        bool fastCompare;
                        bool.TryParse(fastCompareFile, out fastCompare);
                        FastFileCompare = fastCompare;
                    }

                    // A missing or non-numeric TimeOut, e.g. "30s", falls back to 30000 ms.
                    string connectTimeOut = tryReadXmlNodeValue(root, "TimeOut");
                    if (!string.IsNullOrEmpty(connectTimeOut))
                    {
                        int timeOutMs;
                        bool isSucceed = Int32.TryParse(connectTimeOut, out timeOutMs);
                        if (isSucceed)
                        {
                            ConnectTimeOutMS = timeOutMs;
                        }
                        else
                        {
                            ConnectTimeOutMS = 30000;
                        }
                    }
                    else
                    {
                        ConnectTimeOutMS = 30000;
                    }
                    IsConfigValid = true;
                }
                catch
                {
                    // Any failure, such as malformed XML, marks the config invalid, and properties
                    // set before the failure keep their values.
                    IsConfigValid = false;
                }
            }
            else
            {
                IsConfigValid = false;
            }
        }

        public static bool Enabled { get; private set; }

        public static List<string> UpgradeServerUrls { get; private set; }

        public static bool FastFileCompare { get; private set; }

        public static int ConnectTimeOutMS { get; private set; }

        public static string Password { get; private set; }

        public static bool IsConfigValid { get; private set; }

        /// <summary>
        /// Returns the text of each child element under the first list element found, or null when
        /// that element is missing or has no children.
        /// </summary>
        private static List<string> tryReadXmlNodeListValue(XElement parentNode, string nodeListPath, string nodePath)
        {
            XElement xe = parentNode.Descendants(nodeListPath).FirstOrDefault();
            if (xe == null || !xe.HasElements)
            {
                return null;
            }
            List<string> result = new List<string>();
            foreach (var item in xe.Elements())
            {
                result.Add(item.Value);
            }

            return result;
        }

        /// <summary>
        /// Returns the element's concatenated text, which is "" for an empty element, or null when
        /// the element is absent.
        /// </summary>
        private static string tryReadXmlNodeValue(XElement parentNode, string nodePath)
        {
            XElement xe = parentNode.Descendants(nodePath).FirstOrDefault();
            if (xe != null)
            {
                return xe.Value;
            }

            return null;
        }

    }
}
