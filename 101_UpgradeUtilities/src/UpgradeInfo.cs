/*
 * Data types for one app-list entry: AppFile describes a single listed file, and AppInfo groups an
 * app's type, identity, version text and files. AppInfo can only be created and filled inside this
 * assembly, as AppListParser does. It resolves its icon, description and entry DLL paths through
 * AppHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace UpgradeUtilities
{
    public class AppFile
    {
        public AppFile(string fileName, Version version, string md5, long size,long zippedSize)
        {
            this.FileName = fileName;
            this.Version = version;
            this.MD5 = md5;
            this.Size = size;
            // The zipped name appends ".zip" to the full name, so "a.dll" becomes "a.dll.zip", the
            // name AppHelper.GetDownloadUrl requests.
            this.ZippedFileName = string.Format("{0}.zip", fileName);
            this.ZippedSize = zippedSize;
        }

        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName { get; private set; }

        public Version Version { get; private set; }

        /// <summary>
        /// 文件的MD5值
        /// </summary>
        public string MD5 { get; private set; }

        /// <summary>
        /// 文件大小，以字节为单位
        /// </summary>
        public long Size { get; private set; }

        public string ZippedFileName { get; private set; }

        public long ZippedSize { get; private set; }       
    }


    public class AppInfo
    {
        private IEnumerable<AppFile> _files;

        internal AppInfo() { }

        /// <summary>
        /// 升级文件类型
        /// </summary> 
        public AppType Type { get; internal set; }

        /// <summary>
        /// 升级文件ID，如果是标准产品，ID可以为空
        /// 如果是插件，ID为插件的ID
        /// </summary>
        public string ID { get; internal set; }

        /// <summary>
        /// 升级项目的名称
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// 升级项目的文件信息
        /// </summary>
        public AppFile DescriptionFile { get; internal set; }

        public AppFile IconFile { get; internal set; }

        /// <summary>
        ///升级项目的版本，人能看懂的形式
        /// </summary>
        public string Version { get; internal set; }

        /// <summary>
        /// The getter builds a new List on each call, so callers' changes never reach the stored
        /// files; it returns null until a value is set.
        /// </summary>
        public IEnumerable<AppFile> Files
        {
            get
            {
                if (_files != null)
                {
                    return _files.ToList();
                }
                else
                {
                    return null;
                }
            }

            internal set
            {
                _files = value;
            }
        }

        /// <summary>
        /// Resolved under GetAppFolder through AppHelper's folder check, which throws
        /// ArgumentException if the icon name points outside that folder.
        /// </summary>
        public string IconFilePath
        {
            get
            {
                if (IconFile == null)
                {
                    return null;
                }

                return AppHelper.GetAppFileFullPath(this, IconFile);
            }

        }

        public string DescriptionFilePath
        {
            get
            {
                if (DescriptionFile == null)
                {
                    return null;
                }

                return AppHelper.GetAppFileFullPath(this, DescriptionFile);
            }
        }

        /// <summary>
        /// 如果Type为扩展，客户端需要知道附加程序的主Dll
        /// </summary>
        public string EntryDll { get; internal set; }

        /// <summary>
        /// 如果Type为扩展，客户端需要知道附加程序的启动窗口
        /// </summary>
        public string StartupWindow { get; internal set; }

        /// <summary>
        /// The parser sets EntryDll only for extension apps; for other apps it is null, and
        /// Path.Combine throws ArgumentNullException.
        /// </summary>
        public string EntryDllFullName
        {
            get
            {
                return Path.Combine(AppHelper.GetAppFolder(this),EntryDll);
            }
        }

        /// <summary>
        /// Returns true only if the resolved entry DLL exists; File.Exists returns false for an
        /// invalid path instead of throwing.
        /// </summary>
        public bool EntryDllFileExist()
        {
            return File.Exists(EntryDllFullName);
        }
    }
}
