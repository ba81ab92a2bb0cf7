/*
 * Tests for the upgrade proxy. The first test runs a local HttpListener that serves an app list
 * and one zlib-compressed file, resets the once-per-process settings and the proxy singleton
 * through reflection, then refreshes the list, downloads and installs the app, and checks the file
 * on disk. The second test queues a task whose status listener throws and checks that CancelAll
 * still returns. FreePort supplies the loopback port that the config URL and the listener prefix
 * share.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using QUABETRO;
using UpgradeUtilities;
using Xunit;

namespace Cubic.Tests.UpgradeUtilities
{
    public class UpgradeProxyTests
    {
        [Fact]
        public void DownloadsAndInstallsAnAppFromTheUpgradeServer()
        {
            var port = FreePort();
            var baseDir = AppDomain.CurrentDomain.BaseDirectory;
            // Folders left by an earlier run are removed, so the app starts out not installed and
            // the assertion that the latest version is missing holds.
            foreach (var dir in new[] { "products", "Upgrade", "Backup" })
                if (Directory.Exists(Path.Combine(baseDir, dir))) Directory.Delete(Path.Combine(baseDir, dir), true);
            // The config must be on disk before the settings are read again on the next line,
            // because they come from this file.
            File.WriteAllText(Path.Combine(baseDir, "UpgradeConfig.xml"), string.Format(
                "<Config><Enabled>true</Enabled><UpgradeServerUrls><UpgradeServerUrl>http://127.0.0.1:{0}/upgrade/</UpgradeServerUrl></UpgradeServerUrls><TimeOut>5000</TimeOut></Config>", port));
            // The settings and the proxy are read once per process: the logon's menu work (ExtAppHelper) of another test may have read them first.
            typeof(UpgradeProxy).Assembly.GetType("UpgradeUtilities.Config").TypeInitializer.Invoke(null, null);
            // The non-public constructor builds a new proxy that replaces the stored one, so
            // GetInstance returns a proxy that uses the settings just reloaded.
            typeof(UpgradeProxy).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Activator.CreateInstance(typeof(UpgradeProxy), true));

            var content = Encoding.UTF8.GetBytes("new version of the app");
            byte[] zipped;
            ZLibHelper.Compress(content, 0, content.Length, out zipped, CompressionLevel.Default);
            // The hash covers the uncompressed bytes, while ZippedSize is the length of the
            // compressed bytes the server sends.
            var md5 = BitConverter.ToString(new MD5CryptoServiceProvider().ComputeHash(content)).Replace("-", "");
            var appList = string.Format(
                "<Apps><App Type=\"Extension\" Id=\"demo\" Name=\"Demo\" Version=\"1.0\"><File Name=\"demo.txt\" Size=\"{0}\" ZippedSize=\"{1}\" MD5=\"{2}\" /></App></Apps>",
                content.Length, zipped.Length, md5);

            var listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            var server = new Thread(() =>
            {
                try
                {
                    while (listener.IsListening)
                    {
                        // GetContext blocks until a request arrives. When the listener is closed
                        // in the finally block, it throws one of the two exceptions caught below,
                        // which ends the thread.
                        var context = listener.GetContext();
                        var path = context.Request.Url.AbsolutePath;
                        var body = path == "/upgrade/AppList.xml" ? Encoding.UTF8.GetBytes(appList)
                            : path == "/upgrade/Extension/demo/demo.txt.zip" ? zipped : null;
                        // Any path other than the list or the file gets a 404.
                        context.Response.StatusCode = body == null ? 404 : 200;
                        if (body != null) context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (HttpListenerException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true };
            // As a background thread, it cannot keep the process alive if the listener is never
            // closed.
            server.Start();
            try
            {
                var proxy = UpgradeProxy.GetInstance();
                Assert.True(proxy.TryRefreshAppList());
                var app = proxy.GetExtensionAppList().Single();
                Assert.False(proxy.IsAppLatestVersionInstalled(app));

                var task = proxy.DownloadOrUpgradeApp(app);
                // Polls every 50 ms for at most 20 seconds. On a timeout, the status assertion
                // fails instead of hanging.
                var deadline = DateTime.Now.AddSeconds(20);
                while (!task.Processed && DateTime.Now < deadline) Thread.Sleep(50);

                Assert.Equal(AppUpgradeTask.TaskStatus.Completed, task.Status);
                // The file is expected as plain content under products, then the app Id, then the
                // file name.
                Assert.Equal(content, File.ReadAllBytes(Path.Combine(baseDir, "products", "demo", "demo.txt")));
                Assert.True(proxy.IsAppLatestVersionInstalled(app));
            }
            finally
            {
                listener.Close();
            }
        }

        // A task that throws (here its status listener) ends the worker, which still signals its end, so CancelAll returns.
        [Fact]
        public void CancelAllReturnsAfterATaskThrew()
        {
            // A private instance keeps this test away from the shared singleton.
            var proxy = (UpgradeProxy)Activator.CreateInstance(typeof(UpgradeProxy), true);
            var appList = "<Apps><App Type=\"Extension\" Id=\"broken\" Name=\"Broken\"><File Name=\"broken.txt\" /></App></Apps>";
            var app = AppListParser.Parse(new MemoryStream(Encoding.UTF8.GetBytes(appList)), false).Single();
            var task = proxy.GenerateUpgradeTask(app);
            var reached = new ManualResetEvent(false);
            // Setting the event before throwing shows that the worker reached the task.
            task.PropertyChanged += (s, e) => { reached.Set(); throw new InvalidOperationException(); };
            proxy.EnqueueUpgradeTasks(new[] { task });
            Assert.True(reached.WaitOne(5000));
            // CancelAll runs on a separate task, so a hang fails the test after five seconds
            // instead of blocking it.
            Assert.True(System.Threading.Tasks.Task.Run(() => proxy.CancelAll()).Wait(5000));
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free port. The listener is stopped so that
            // HttpListener can bind that port.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }
}
