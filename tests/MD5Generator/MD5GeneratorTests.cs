/*
 * Runs the built MD5Generator tool as a child process on a temporary folder tree and checks the
 * Files.version XML it leaves in each folder. Each test builds the tree, waits for the tool to
 * exit and parses the XML. It then deletes the tree in finally, whether or not the assertions
 * pass. The expected digest of an assembly is computed locally by UpgradeMd5, so it follows
 * whichever Log4cb.dll is loaded.
 */
using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Xml.Linq;
using Xunit;

namespace Cubic.Tests.MD5Generator
{
    public class MD5GeneratorTests
    {
        [Fact]
        public void WritesFilesVersionInEachFolder()
        {
            // A fresh GUID in "N" format (32 hex digits, no dashes) keeps concurrent or leftover
            // runs from sharing a folder.
            string root = Path.Combine(Path.GetTempPath(), "md5gen" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "lib"));
            File.WriteAllText(Path.Combine(root, "a.txt"), "hello\n");
            // Any real assembly will do here; it is copied into lib so the tool meets a file it
            // must classify as Assembly rather than File.
            string dll = typeof(global::Log4cb.Log4cbType).Assembly.Location;
            File.Copy(dll, Path.Combine(root, "lib", "Log4cb.dll"));
            try
            {
                // The tool runs as README says: mono MD5Generator.exe <folder>.
                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MD5Generator.exe");
                // UseShellExecute false starts mono directly, and both paths are quoted so a temp
                // path with spaces stays one argument. The exit code is not read, so a failing
                // tool shows up only as a missing or wrong Files.version.
                using (var tool = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" \"" + root + "\"") { UseShellExecute = false }))
                    tool.WaitForExit();

                // Only the first File element is read, which is enough because a.txt is the only
                // file directly in root; the other test shows that files in lib are not listed
                // here.
                var txt = XDocument.Load(Path.Combine(root, "Files.version")).Root.Element("File");
                Assert.Equal("a.txt", (string)txt.Attribute("Name"));
                // This is the upper-case hex digest of the six bytes "hello\n" written above; a
                // different line ending in the file would change it.
                Assert.Equal("B1946AC92492D2347C6235B4D2611184", (string)txt.Attribute("MD5"));
                Assert.Equal("File", (string)txt.Attribute("FileType"));
                var asm = XDocument.Load(Path.Combine(root, "lib", "Files.version")).Root.Element("File");
                Assert.Equal(UpgradeMd5(dll), (string)asm.Attribute("MD5"));
                Assert.Equal("Assembly", (string)asm.Attribute("FileType"));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void AFileThatCannotBeReadIsSkipped()
        {
            string root = Path.Combine(Path.GetTempPath(), "md5gen" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "lib"));
            File.WriteAllText(Path.Combine(root, "a.txt"), "hello\n");
            File.WriteAllText(Path.Combine(root, "lib", "b.txt"), "x");
            // A link whose target is gone is listed but cannot be opened.
            Process.Start("ln", "-s \"" + Path.Combine(root, "gone") + "\" \"" + Path.Combine(root, "broken.dll") + "\"").WaitForExit();
            try
            {
                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MD5Generator.exe");
                using (var tool = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" \"" + root + "\"") { UseShellExecute = false }))
                    tool.WaitForExit();

                // broken.dll has no readable target, so the root list must hold a.txt alone, and
                // lib's b.txt belongs to lib's own Files.version.
                var names = XDocument.Load(Path.Combine(root, "Files.version")).Root.Elements("File");
                Assert.Equal(new[] { "a.txt" }, names.Select(x => (string)x.Attribute("Name")));
                // The failure on the unreadable file in root must not stop lib's Files.version
                // from being written.
                Assert.True(File.Exists(Path.Combine(root, "lib", "Files.version")));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        // The comparison that 101 AppHelper makes: upper-case hex without dashes.
        private static string UpgradeMd5(string path)
        {
            // ComputeHash gives 16 bytes, which BitConverter.ToString writes as upper-case pairs
            // joined by dashes, as in "AB-CD-..."; removing the dashes leaves the 32-character
            // form the tool writes.
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(path))).Replace("-", "");
        }
    }
}
