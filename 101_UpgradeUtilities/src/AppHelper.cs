/*
 * Resolves where each app's files sit in its install, download and backup folders, and decides
 * whether a file on disk matches its entry from AppListParser. All folders hang off the AppDomain
 * base directory. Extension apps install into "products\<ID>", while other types install into the
 * base directory itself; download and backup folders always add the ID. Matching checks size
 * first, then file version or MD5 according to Config.FastFileCompare. Every file path goes
 * through combineInFolder, which rejects paths that resolve outside their folder.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace UpgradeUtilities
{
    class AppHelper
    {
        private static string _appBaseDirectory = AppDomain.CurrentDomain.BaseDirectory;

        public static bool IsFileLatestVersionInstalled(AppFile file, string appFolder)
        {
            string fileName = combineInFolder(appFolder, file.FileName);

            return IsFileExists(file, fileName);
        }

        public static bool IsFileLatestVersionDownloaded(AppInfo app, AppFile file)
        {
            string fileName = GetDownloadFileFullPath(app, file);
            return IsFileExists(file, fileName);
        }

        /// <summary>
        /// Returns true only when the file exists, its length equals file.Size and the content
        /// check passes, so a wrong-size file is never hashed. The MD5 check is an ordinal match
        /// against MD5.GetFileMD5, which gives uppercase hex or "" on read errors, so such errors
        /// count as a mismatch.
        /// </summary>
        public static bool IsFileExists(AppFile file, string fileFullPath)
        {
            if (!System.IO.File.Exists(fileFullPath))
            {
                return false;
            }
            else
            {
                FileInfo fi = new FileInfo(fileFullPath);
                if (file.Size != fi.Length)
                {
                    return false;
                }
                else
                {
                    if (Config.FastFileCompare)
                    {
                        return fastFileCompare(file, fi);
                    }
                    else
                    {
                        return MD5.GetFileMD5(fi.FullName) == file.MD5;
                    }
                }
            }
        }

        private static bool fastFileCompare(AppFile file, FileInfo fileInfo)
        {
            bool isCompareByVersion =
                (StringComparer.OrdinalIgnoreCase.Equals(fileInfo.Extension, ".dll")
                || StringComparer.OrdinalIgnoreCase.Equals(fileInfo.Extension, ".exe"))
                && file.Version != null;
            if (isCompareByVersion)
            {
                FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(fileInfo.FullName);
                if (string.IsNullOrEmpty(fvi.FileVersion))
                {
                    return false;
                }
                Version localFileVersion;
                if (!Version.TryParse(fvi.FileVersion, out localFileVersion))
                {
                    return false;
                }
                return localFileVersion == file.Version;
            }

            return MD5.GetFileMD5(fileInfo.FullName) == file.MD5;
        }

        public static string GetAppFolder(AppInfo app)
        {
            if (app.Type == AppType.Extension)
            {
                return combineInFolder(_appBaseDirectory, Consts.FOLDER_EXTAPPS, app.ID);
            }
            return _appBaseDirectory;
        }

        public static string GetAppDownloadFolder(AppInfo app)
        {
            return combineInFolder(_appBaseDirectory
                , Consts.FOLDER_DOWNLOAD, app.ID);
        }

        public static string GetAppBackupFolder(AppInfo app)
        {
            return combineInFolder(_appBaseDirectory
                , Consts.FOLDER_BACKUP, app.ID);
        }

        public static string GetAppFileFullPath(AppInfo app, AppFile file)
        {
            string folder = AppHelper.GetAppFolder(app);
            return combineInFolder(folder, file.FileName);
        }

        public static string GetDownloadFileFullPath(AppInfo app, AppFile file)
        {
            string folder = GetAppDownloadFolder(app);
            return combineInFolder(folder, file.FileName);
        }

        public static string GetBackupFileFullPath(AppInfo app, AppFile file)
        {
            string folder = AppHelper.GetAppBackupFolder(app);
            return combineInFolder(folder, file.FileName);
        }

        /// <summary>
        /// Throws ArgumentException unless the resolved path is the folder itself or lies inside
        /// it, so "..\x.dll" is refused. A rooted part such as "C:\other" replaces the base in
        /// Path.Combine and is refused too. The root gets exactly one trailing separator so that
        /// "C:\app2" does not pass as inside "C:\app". Case is ignored, and the unresolved joined
        /// path is what gets returned.
        /// </summary>
        private static string combineInFolder(string baseFolder, params string[] parts)
        {
            string path = Path.Combine(baseFolder, Path.Combine(parts));
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path);
            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase)
                && !string.Equals(full + Path.DirectorySeparatorChar, root, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Path is outside of folder: " + path);
            }
            return path;
        }

        /// <summary>
        /// Builds "&lt;Type&gt;/&lt;ID&gt;/&lt;name&gt;.zip" relative to the server URL, e.g.
        /// "Extension/42/a.dll.zip". By the Uri rules for relative references, a server URL without
        /// a trailing slash loses its last segment.
        /// </summary>
        public static string GetDownloadUrl(AppInfo app, AppFile file, Uri upgradeServerUrl)
        {
            string relaProtocol = string.Format("{0}/{1}/{2}", app.Type, app.ID, file.ZippedFileName);

            var u = new Uri(upgradeServerUrl, relaProtocol);
            return u.OriginalString;
        }

        public static string GetUpgradeLogFullPath()
        {
            return Path.Combine(_appBaseDirectory, "Upgrade", "Upgrade.log");
        }

        public static string GetUpgradeLogRelativePath()
        {
            return Path.Combine("Upgrade", "Upgrade.log");
        }

        /// <summary>
        /// CreateDirectory builds every missing level, so deep paths need no separate steps.
        /// </summary>
        public static void MakeSureFoldersExist(string fileFullName)
        {
            string dir = Path.GetDirectoryName(fileFullName);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }
    }
}
