/*
 * Walks a directory tree depth first and, in each directory that holds files, writes a
 * Files.version XML giving each file's name, MD5 value, any assembly, product and file versions,
 * and file type. Each such directory is processed inside its own AppDomain, which receives its
 * inputs through named data slots and is unloaded afterwards. The static ReferenceDirs list
 * behaves as a stack of ancestor directories that had files, so assemblies in a subdirectory can
 * find references in those ancestors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace MD5Generator
{
    class Program
    {

        /// <summary>
        /// 参数：目录的路径或文件的路径。如果输入的是文件路径，则认为该文件所处的目录为需要处理的目录。
        /// <para>本程序支持处理C#和Visual Basic语言的程序集文件以计算分析版本信息，对于其他语言暂时没有测试。另外程序集计算版本信息时，需要一个引用文件集合，方便程序运行时相关程序集没有位于同一目录下时搜索到它们。</para>
        /// <para>本程序检桨出的程序集版本信息未必正确，如果需要正确的程序集版本信息，请自行分析。</para>
        /// </summary>
        /// <param name="args"></param>
        static void Main(string[] args)
        {
            // Window and buffer sizing is attempted only for an interactive Windows console.
            if (Environment.UserInteractive && Environment.OSVersion.Platform == PlatformID.Win32NT) //当前如果是win32交互式进程
            {
                Console.SetWindowSize(120, 30);
                Console.SetBufferSize(120, 1000);
                Console.BackgroundColor = ConsoleColor.Black;
            }
            // With no argument, the program's own base directory is the root of the walk.
            var dir = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            if (args.Length >= 1)
            {
                dir = Path.GetFullPath(args[0]); //统一通过Path.GetFullPath得到路径。支持相对路径。
            }
            GenerateDirectoryFileVersions(dir);
        }
        /// <summary>
        /// 引用项的目录。
        /// </summary>
        static List<string> ReferenceDirs = new List<string>();
        static void GenerateDirectoryFileVersions(string dir)
        {
            // Strips the application base to get a short label: base C:\app\ with dir C:\app\lib
            // gives "lib", and the base itself gives an empty string, printed as ".".
            var relativeDir = dir.Replace(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, string.Empty);
            var domain = AppDomain.CreateDomain("GenerateDirectoryFileVersions:" + relativeDir);
            Console.WriteLine(Environment.NewLine);
            Console.WriteLine(string.Format("------正在处理目录：{0}", string.IsNullOrEmpty(relativeDir) ? "." : relativeDir));
            // A directory with no direct files gets no Files.version and is not pushed onto
            // ReferenceDirs, but its subdirectories are still walked.
            if (Directory.EnumerateFiles(dir).ToList().Count > 0)
            {
                ReferenceDirs.Add(dir);
                // The callback runs in the other domain, so it reads these values back with
                // GetData under the same keys.
                domain.SetData("refdirs", ReferenceDirs);
                domain.SetData("curdir", dir);
                domain.DoCallBack(() =>
                {
                    var curdir = AppDomain.CurrentDomain.GetData("curdir") as string;
                    Environment.CurrentDirectory = curdir; //设置工作目录为当前假定目录。这样才能使新加载的程序集在同一目录下。否则进行的操作所参考的是默认执行目录。
                    // Registers the current directory and every ancestor that had files before any
                    // XFile is built.
                    MD5Version.XFile.AddReferenceDirectory((AppDomain.CurrentDomain.GetData("refdirs") as List<string>).ToArray());
                    string path = Path.Combine(curdir, "Files.version");
                    using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                    {
                        var xml = XmlWriter.Create(fs, new XmlWriterSettings { Indent = true });
                        try
                        {
                            xml.WriteStartDocument(); //创建文档
                            xml.WriteStartElement("Files");
                            foreach (var fileitem in Directory.EnumerateFiles(curdir))
                            {
                                // The output file was just created, so it shows up in the listing;
                                // the case-insensitive compare keeps it out.
                                if (string.Compare(fileitem, path, true) == 0)
                                {
                                    continue;
                                }
                                var ext = Path.GetExtension(fileitem).ToUpper();
                                // Upper-casing makes the checks case-insensitive; .assembly.xml
                                // needs a suffix test because its extension alone is .XML.
                                if (ext == ".PDB" || ext == ".LOG" || ext == ".ASSEMBLY" || fileitem.ToUpper().EndsWith(".ASSEMBLY.XML"))
                                {
                                    continue; //pdb文件不需要处理。
                                }
                                var filename = Path.GetFileName(fileitem);
                                try
                                {
                                    // XFile is built before the element is opened, so a file that
                                    // fails to load is only logged and left out.
                                    var xfile = new MD5Version.XFile(fileitem);
                                    xml.WriteStartElement("File");
                                    xml.WriteAttributeString("Name", filename);
                                    xml.WriteAttributeString("MD5", xfile.MD5Version);
                                    // Version attributes are written only when non-blank, while
                                    // Name, MD5 and FileType are always written.
                                    if (!string.IsNullOrWhiteSpace(xfile.AssemblyVersion))
                                    {
                                        xml.WriteAttributeString("AssemblyVersion", xfile.AssemblyVersion);
                                    }
                                    if (!string.IsNullOrWhiteSpace(xfile.ProductVersion))
                                    {
                                        xml.WriteAttributeString("ProductVersion", xfile.ProductVersion);
                                    }
                                    if (!string.IsNullOrWhiteSpace(xfile.FileVersion))
                                    {
                                        xml.WriteAttributeString("FileVersion", xfile.FileVersion);
                                    }
                                    xml.WriteAttributeString("FileType", xfile.Type.ToString());
                                    xml.WriteEndElement();
                                }
                                catch (Exception exi)
                                {
                                    Console.WriteLine(exi.ToString());
                                }
                            }
                            xml.WriteEndElement();
                            xml.WriteEndDocument();
                        }
                        finally
                        {
                            if (xml != null)
                            {
                                ((IDisposable)xml).Dispose();
                            }
                        }
                    }
                });
                // Unloading the domain unloads the assemblies that were loaded while versions were
                // read.
                AppDomain.Unload(domain);
            }
                foreach (var item in Directory.EnumerateDirectories(dir, "*", SearchOption.TopDirectoryOnly))
                {
                    GenerateDirectoryFileVersions(item);
                }
                // Pops this directory after its whole subtree is done; for a directory that was
                // never added, Remove changes nothing.
                ReferenceDirs.Remove(dir);
                Console.WriteLine(string.Format("------完成目录处理：{0}", dir));
        }
    }
}
