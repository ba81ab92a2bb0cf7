/*
 * Describes a file for version lists: its MD5 hash as uppercase hex without separators, its file
 * and product versions and, when it loads as an assembly, its assembly version. A static
 * AssemblyResolve handler, hooked once per application domain, searches the directories added
 * through AddReferenceDirectory, so an assembly's references can be found while it loads.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace MD5Version
{
    /// <summary>
    /// 文件类型
    /// </summary>
    public enum XFileType
    {
        File,
        Assembly
    }

    /// <summary>
    /// 一个文件的 MD5（大写十六进制，与 UpgradeUtilities 的比较方式一致）和版本信息。
    /// 程序集加载到当前应用程序域中读取版本，其引用从 AddReferenceDirectory 给出的目录中查找。
    /// </summary>
    public class XFile
    {
        private static readonly List<string> ReferenceDirs = new List<string>();

        static XFile()
        {
            AppDomain.CurrentDomain.AssemblyResolve += ResolveReference;
        }

        /// <summary>
        /// 添加引用程序集的搜索目录
        /// </summary>
        public static void AddReferenceDirectory(string[] dirs)
        {
            ReferenceDirs.AddRange(dirs);
        }

        private static Assembly ResolveReference(object sender, ResolveEventArgs args)
        {
            string name = new AssemblyName(args.Name).Name;
            foreach (var dir in ReferenceDirs)
            {
                // In each directory .dll is tried before .exe; directories are searched in the
                // order they were added.
                foreach (var ext in new[] { ".dll", ".exe" })
                {
                    string file = Path.Combine(dir, name + ext);
                    if (File.Exists(file))
                        return Assembly.LoadFrom(file);
                }
            }
            return null;
        }

        public XFile(string path)
        {
            // ReadWrite sharing lets the hash be taken while other processes have the file open
            // for writing.
            using (var md5 = System.Security.Cryptography.MD5.Create())
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // BitConverter gives "0A-FF" for the bytes 0x0A, 0xFF; removing the dashes leaves
                // "0AFF".
                MD5Version = BitConverter.ToString(md5.ComputeHash(fs)).Replace("-", string.Empty);
            }

            var info = FileVersionInfo.GetVersionInfo(path);
            FileVersion = info.FileVersion;
            ProductVersion = info.ProductVersion;

            try
            {
                AssemblyVersion = Assembly.LoadFrom(path).GetName().Version.ToString();
                Type = XFileType.Assembly;
            }
            catch (BadImageFormatException)
            {
                // A file that is not a managed assembly throws BadImageFormatException; it is
                // marked File and AssemblyVersion stays null.
                Type = XFileType.File;
            }
        }

        public string MD5Version { get; private set; }

        public string AssemblyVersion { get; private set; }

        public string ProductVersion { get; private set; }

        public string FileVersion { get; private set; }

        public XFileType Type { get; private set; }
    }
}
