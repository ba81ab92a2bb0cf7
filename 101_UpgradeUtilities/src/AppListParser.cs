/*
 * Turns an XML app list into AppInfo objects, skipping any App element that lacks a valid type, an
 * ID, a name or at least one usable File entry. All values come from attributes. App elements
 * supply Type, Id, Name and Version, plus EntryDll and StartupWindow for extension apps. File,
 * Icon and Description elements supply Name, Size, ZippedSize, MD5 and Version. strictCheck is
 * passed down to every file entry and decides whether size and hash are required.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;

namespace UpgradeUtilities
{
    public class AppListParser
    {
        /// <summary>
        /// Rewinds the stream before loading, so it must be seekable, and finds App elements at any
        /// depth. Invalid entries are dropped silently, so the result can be empty but is never
        /// null.
        /// </summary>
        public static List<AppInfo> Parse(Stream xmlStream, bool strictCheck)
        {
            List<AppInfo> apps = new List<AppInfo>();
            xmlStream.Position = 0;
            XDocument doc = XDocument.Load(xmlStream);
            var list = doc.Descendants("App").ToList();
            foreach (XElement item in list)
            {
                AppInfo app = readAppInfo(item, strictCheck);
                if (app != null)
                {
                    apps.Add(app);
                }
            }

            return apps;
        }

        private static AppInfo readAppInfo(XElement appNode, bool strictCheck)
        {
            string appTypeVal = readXmlNode(appNode, "Type");
            string appIdVal = readXmlNode(appNode, "Id");
            string appNameVal = readXmlNode(appNode, "Name");
            string appVersionVal = readXmlNode(appNode, "Version");
            string entryDllVal = readXmlNode(appNode, "EntryDll");
            string startWindow = readXmlNode(appNode, "StartupWindow");

            AppType appType;
            List<AppFile> appFiles;
            AppInfo result = null;
            // Enum.TryParse here is case-sensitive and also accepts numeric strings such as "1".
            if (!string.IsNullOrEmpty(appTypeVal)
                && Enum.TryParse(appTypeVal, out appType)
                && !string.IsNullOrEmpty(appIdVal)
                && !string.IsNullOrEmpty(appNameVal))
            {
                appFiles = readAppFiles(appNode, strictCheck);
                // An app with no File entry accepted by readFileNode is discarded entirely, even
                // if its other attributes are valid.
                if (appFiles.Count > 0)
                {
                    result = new AppInfo();
                    result.Type = appType;
                    result.ID = appIdVal;
                    result.Name = appNameVal;
                    result.Version = appVersionVal;                 
                    result.IconFile = readAppIcon(appNode,strictCheck);
                    result.DescriptionFile = readAppDescription(appNode, strictCheck);
                    result.Files = appFiles;

                    // EntryDll and StartupWindow stay null for non-extension apps even when the
                    // XML gives them.
                    if (result.Type == AppType.Extension)
                    {
                        result.StartupWindow = startWindow;
                        result.EntryDll = entryDllVal;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Uses the first Icon element anywhere under the app; with none, IconFile is null.
        /// </summary>
        private static AppFile readAppIcon(XElement appNode,bool strictCheck)
        {
            XElement desNode = appNode.Descendants("Icon").FirstOrDefault();
            return readFileNode(desNode, strictCheck);
        }

        private static AppFile readAppDescription(XElement appNode, bool strictCheck)
        {
            XElement desNode = appNode.Descendants("Description").FirstOrDefault();
            return readFileNode(desNode, strictCheck);
        }

        private static List<AppFile> readAppFiles(XElement appNode, bool strictCheck)
        {
            List<AppFile> appFiles = new List<AppFile>();
            // Collects File elements at any depth under the App element and keeps only those that
            // readFileNode accepts.
            var fileNodes = appNode.Descendants("File").ToList(); ;
            AppFile af;
            foreach (XElement item in fileNodes)
            {
                af = null;
                af = readFileNode(item, strictCheck);
                if (af != null)
                {
                    appFiles.Add(af);
                }
            }

            return appFiles;
        }

        /// <summary>
        /// Strict mode requires a name, a positive Size and ZippedSize, and a non-empty MD5. Loose
        /// mode requires only a name, so missing or unparseable sizes become 0 and the MD5 may be
        /// null. Sizes parse as Int32, so a value above 2147483647 fails and the entry is rejected
        /// in strict mode.
        /// </summary>
        private static AppFile readFileNode(XElement fileNode, bool strictCheck)
        {
            if (fileNode == null)
            {
                return null;
            }

            AppFile result = null;          
            string fileNameValue = readXmlNode(fileNode, "Name");
            string fileSizeValue = readXmlNode(fileNode, "Size");
            string fileZippedSizeVal = readXmlNode(fileNode, "ZippedSize");
            string fileMd5Value = readXmlNode(fileNode, "MD5");
            string fileVerValue = readXmlNode(fileNode, "Version");
            Version fileVer = null;
            // A Version that does not parse leaves fileVer null rather than rejecting the file,
            // and AppHelper then checks that file by MD5.
            if (!string.IsNullOrEmpty(fileVerValue))
            {
                Version.TryParse(fileVerValue, out fileVer);
            }

            int fileSize, zippedFileSiz;
            bool isFileSizeValid = Int32.TryParse(fileSizeValue, out fileSize);
            bool isZippedSizeValid = Int32.TryParse(fileZippedSizeVal, out zippedFileSiz);

            bool isFileNodeValid = false;
            if (strictCheck)
            {
                isFileNodeValid = !string.IsNullOrEmpty(fileNameValue)
                               && !string.IsNullOrEmpty(fileSizeValue)
                               && isFileSizeValid != false
                               && fileSize > 0
                               && isZippedSizeValid != false
                               && zippedFileSiz > 0
                               && !string.IsNullOrEmpty(fileMd5Value);
            }
            else
            {
                isFileNodeValid = !string.IsNullOrEmpty(fileNameValue);
            }

            if (isFileNodeValid)
            {
                result = new AppFile(fileNameValue, fileVer, fileMd5Value, fileSize, zippedFileSiz);
            }

            return result;
        }

        /// <summary>
        /// Reads an attribute, not a child element, and returns null when the node or the attribute
        /// is absent.
        /// </summary>
        private static string readXmlNode(XElement xmlNode, string attributeName)
        {
            if (xmlNode == null)
            {
                return null;
            }

            if (xmlNode.Attribute(attributeName) == null)
            {
                return null;
            }

            return xmlNode.Attribute(attributeName).Value;
        }

    }
}
