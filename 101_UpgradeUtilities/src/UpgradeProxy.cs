/*
 * A single shared instance picks an upgrade server, keeps the list of apps, and runs queued
 * upgrade tasks one at a time on a background thread. TryRefreshAppList races TCP connections to
 * the configured servers and picks a downloader by the winner's scheme. It then fetches
 * AppList.xml, parses it and caches it on disk; the constructor reads that cache first. Enqueued
 * tasks go into a list guarded by _lockObj, and a worker thread drains it in order, running an
 * UpgradeProcessor for each task. That processor uses the downloader and server URL last set by
 * TryRefreshAppList. _processThreadExitEvent is signalled whenever no worker is running, which
 * lets new tasks start a worker and lets CancelAll wait.
 */
namespace UpgradeUtilities
{
    #region using ...

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using QuadeRia.Common;
    using System.IO;
    using System.Threading;
    using System.Net;
    using System.Net.Sockets;

    #endregion

    public class UpgradeProxy : NotifyObjectBase
    {
        /// <summary>
        /// Created when the type initializes. If the constructor throws on bad server settings, the
        /// first use of the class fails with a TypeInitializationException.
        /// </summary>
        private static UpgradeProxy _instance = new UpgradeProxy();

        private Uri _upgradeServerUrl;
        private IFileDownload _fileDownloader;
        private List<AppInfo> _appList;
        /// <summary>
        /// Pending tasks in first-in, first-out order, with at most one task per App.ID. Read or
        /// changed only under _lockObj. The running task has already been removed from this list.
        /// </summary>
        private List<AppUpgradeTask> _upgradeTasks = new List<AppUpgradeTask>();

        private Thread _processThread;
        private object _lockObj = new object();
        /// <summary>
        /// Starts signalled, meaning no worker thread is running. It is reset when a worker starts
        /// and set again when that worker ends.
        /// </summary>
        private ManualResetEvent _processThreadExitEvent = new ManualResetEvent(true);
        /// <summary>
        /// Non-null only while the worker runs a task. The cancel methods use it to stop that task.
        /// </summary>
        private UpgradeProcessor _currentProcessor;
        private AppUpgradeTask _processingTask;

        private UpgradeProxy()
        {
            if (Config.UpgradeServerUrls == null || Config.UpgradeServerUrls.Count() == 0)
            {
                throw new UriFormatException("无效的升级服务器地址");
            }
            bool validUrl = Config.UpgradeServerUrls.Any(x => 
                x.Split(':').Count() > 0 && (x.Split(':')[0].ToUpper() == "HTTP" || x.Split(':')[0].ToUpper() == "FTP"));
            if (!validUrl)
            {
                throw new UriFormatException("无效的升级服务器地址");
            }
            // Gives GetAppList the cached list before any network refresh. If no cache exists,
            // _appList stays null.
            loadAppListFromLocal();
        }

        public static UpgradeProxy GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Logs any download exception and returns false with xmlStream left null.
        /// TryRefreshAppList ignores the result and checks the stream instead.
        /// </summary>
        private bool ConnectDownLoad(string appListUrl, out Stream xmlStream)
        {
            xmlStream = null;
            try
            {
                xmlStream = _fileDownloader.Download(appListUrl);
            }
            catch (Exception ex)
            {
                LogHelper.LogMsg(string.Format("连接地址：{0}，错误：{1}", appListUrl, ex.ToString()));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false on invalid config, no reachable server, an unknown scheme, a failed
        /// download or any exception. _appList changes only after a successful parse, but
        /// _fileDownloader and _upgradeServerUrl may already have been replaced when a later step
        /// fails.
        /// </summary>
        public bool TryRefreshAppList()
        {
            if (!Config.IsConfigValid)
            {
                return false;
            }

            try
            {
                Stream stream = null;

                // The fixed user name and the configured password go to whichever downloader is
                // chosen below.
                NetworkCredential cred = new NetworkCredential("UpgradeClient", Config.Password);
                // Null when no server accepted a connection within ConnectTimeOutMS.
                string fastestUrl = getFastestUrl(Config.UpgradeServerUrls, TimeSpan.FromMilliseconds(Config.ConnectTimeOutMS));
                if (fastestUrl == null)
                {
                    return false;
                }
                LogHelper.LogMsg(string.Format("自动更新连接线路地址：{0}", fastestUrl));
                var urlArray = fastestUrl.Split(':');
                if (urlArray.Length == 0)
                {
                    return false;
                }
                if (urlArray[0].ToUpper() == "HTTP")
                {
                    _fileDownloader = new HttpFileDownloader(cred);
                }
                else if (urlArray[0].ToUpper() == "FTP")
                {
                    _fileDownloader = new FtpFileDownloader(cred, 2048);
                }
                else
                {
                    return false;
                }
                _instance._upgradeServerUrl = new Uri(fastestUrl);
                string appListUrl = new Uri(_upgradeServerUrl, "AppList.xml").OriginalString;
                ConnectDownLoad(appListUrl, out stream);
                if (stream == null)
                {
                    return false;
                }
                _appList = AppListParser.Parse(stream, true);
                try
                {
                    // The same stream is saved after parsing, so saveAppListToLocal rewinds it and
                    // needs it to be seekable. A failed save is ignored, so the refreshed list in
                    // memory still counts.
                    saveAppListToLocal(stream);
                }
                catch (Exception)
                {
                }
                stream.Close();
                AppListRefreshed = true;
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.LogMsg("更新应用文件列表失败，{0}", ex.ToString());
                return false;
            }
        }

        public IEnumerable<AppInfo> GetAppList()
        {
            if (_appList == null)
            {
                return null;
            }
            // Returns a copy, so callers cannot change the internal list. Returns null when no
            // list has been loaded.
            return _appList.ToList();
        }

        public IEnumerable<AppInfo> GetExtensionAppList()
        {
            if (_appList == null)
            {
                return null;
            }
            return _appList.Where(app => app.Type == AppType.Extension).ToList();
        }

        /// <summary>
        /// A running task is stopped through its processor. A queued task is removed only if the
        /// queued entry for its App.ID is this same object, so a different task object for the same
        /// app is left alone.
        /// </summary>
        public void CancelAppUpgradeTask(AppUpgradeTask task)
        {
            if (task == null || task.App == null)
            {
                return;
            }

            lock (_lockObj)
            {
                if (_currentProcessor != null && _currentProcessor.Task == task)
                {
                    _currentProcessor.Cancel();
                }
                else
                {
                    var queuedTask = _upgradeTasks.FirstOrDefault(t => t.App.ID == task.App.ID);
                    if (queuedTask == task)
                    {
                        _upgradeTasks.Remove(task);
                        task.Status = AppUpgradeTask.TaskStatus.Canceled;
                    }
                }
            }
        }

        /// <summary>
        /// Marks and drops every queued task, cancels the running one, then blocks until the worker
        /// ends. It returns at once when no worker is running, because the event is signalled then.
        /// </summary>
        public void CancelAll()
        {
            lock (_lockObj)
            {
                foreach (var task in _upgradeTasks)
                {
                    task.Status = AppUpgradeTask.TaskStatus.Canceled;
                }
                _upgradeTasks.Clear();
            }

            if (_currentProcessor != null)
                _currentProcessor.Cancel();

            _processThreadExitEvent.WaitOne();
        }

        public AppUpgradeTask DownloadOrUpgradeApp(AppInfo app, AppUpgradeTask.UpgradePart upgradePart = AppUpgradeTask.UpgradePart.All)
        {
            lock (_lockObj)
            {
                // If a task for the app is already queued, that task is returned and the new
                // upgradePart is ignored. An app whose task is now running is not in the queue, so
                // it gets a second task.
                var existingTask = _upgradeTasks.FirstOrDefault(t => t.App.ID == app.ID);
                if (existingTask != null)
                {
                    return existingTask;
                }
                var task = new AppUpgradeTask(app, upgradePart);
                _upgradeTasks.Add(task);

                ensureProcessThreadStarted();

                return task;
            }
        }

        /// <summary>
        /// Builds a task without queueing it, so it can later be handed to EnqueueUpgradeTasks.
        /// Returns null when DetermineUpgradeItems finds no files to upgrade.
        /// </summary>
        public AppUpgradeTask GenerateUpgradeTask(AppInfo app, AppUpgradeTask.UpgradePart upgradePart = AppUpgradeTask.UpgradePart.All)
        {
            var task = new AppUpgradeTask(app, upgradePart);
            task.DetermineUpgradeItems(false);
            if (task.UpgradingFilesCount == 0)
            {
                task = null;
            }
            return task;
        }

        public void EnqueueUpgradeTasks(IEnumerable<AppUpgradeTask> tasks)
        {
            if (tasks == null)
            {
                return;
            }

            lock (_lockObj)
            {
                foreach (var task in tasks)
                {
                    // Skips tasks whose App.ID is already queued, including repeats within the
                    // input, so the first one wins.
                    var existingTask = _upgradeTasks.FirstOrDefault(t => t.App.ID == task.App.ID);
                    if (existingTask == null)
                    {
                        _upgradeTasks.Add(task);
                    }
                }

                if (_upgradeTasks.Count > 0)
                {
                    ensureProcessThreadStarted();
                }
            }
        }

        /// <summary>
        /// Returns true only if every file of the app is at its latest version. It throws when the
        /// app lists no files.
        /// </summary>
        public bool IsAppLatestVersionInstalled(AppInfo app)
        {
            string folderPath = AppHelper.GetAppFolder(app);
            if (app.Files == null || !app.Files.Any())
            {
                throw new Exception();
            }
            foreach (var appFile in app.Files)
            {
                if (!AppHelper.IsFileLatestVersionInstalled(appFile, folderPath))
                {
                    return false;
                }
            }
            return true;
        }

        private void saveAppListToLocal(Stream stream)
        {
            string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Upgrade", "AppList.xml");
            AppHelper.MakeSureFoldersExist(fileName);
            // The old file is deleted first, after clearing attributes such as read-only.
            // File.OpenWrite does not truncate, so a shorter new list would otherwise keep the old
            // file's trailing bytes.
            if (File.Exists(fileName))
            {
                File.SetAttributes(fileName, FileAttributes.Normal);
                File.Delete(fileName);
            }
            using (var writeStream = File.OpenWrite(fileName))
            {
                stream.Position = 0;
                stream.CopyTo(writeStream);
                writeStream.Flush();
            }
        }

        /// <summary>
        /// Any read or parse error is swallowed, leaving _appList as it was.
        /// </summary>
        private void loadAppListFromLocal()
        {
            string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Upgrade", "AppList.xml");
            if (File.Exists(fileName))
            {
                try
                {
                    using (var readStream = File.OpenRead(fileName))
                    {
                        _appList = AppListParser.Parse(readStream, false);
                    }
                }
                catch
                {
                    // Do nothing.
                }
            }
        }

        /// <summary>
        /// Both callers hold _lockObj here. Resetting the event before starting the thread means a
        /// second call cannot start a second worker.
        /// </summary>
        private void ensureProcessThreadStarted()
        {
            // _processThreadExitEvent.WaitOne(0) is non-blocking, returning immediately if the
            // event is not signaled (exit flag = false), and set exitFlag back to false after checking it
            bool exitFlag = _processThreadExitEvent.WaitOne(0);
            if (exitFlag)
            {
                _processThreadExitEvent.Reset();
                var processTasksDelegate = new ThreadStart(this.processTasks);
                _processThread = new Thread(processTasksDelegate);
                _processThread.Start();
            }
        }

        /// <summary>
        /// Runs on the worker thread until dequeueTask finds the queue empty. Tasks whose Status is
        /// already Canceled are skipped.
        /// </summary>
        private void processTasks()
        {
            try
            {
                while (true)
                {
                    var task = dequeueTask();
                    if (task != null)
                    {
                        if (task.Status != AppUpgradeTask.TaskStatus.Canceled)
                        {
                            // Setting ProcessingTask raises PropertyChanged on this worker thread,
                            // not on the caller's thread.
                            ProcessingTask = task;
                            _currentProcessor = new UpgradeProcessor(_fileDownloader, task, _upgradeServerUrl);
                            // Runs synchronously, so tasks run strictly one after another.
                            _currentProcessor.Process();

                            ProcessingTask = null;
                            _currentProcessor = null;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogMsg(string.Format("处理升级任务异常, {0}", ex.ToString()));
                // The worker ends here too, so the next task starts a new one and CancelAll returns.
                _processThreadExitEvent.Set();
            }
        }

        private AppUpgradeTask dequeueTask()
        {
            lock (_lockObj)
            {
                if (_upgradeTasks.Count > 0)
                {
                    // Takes the oldest task, which keeps first-in, first-out order.
                    var task = _upgradeTasks[0];
                    _upgradeTasks.Remove(task);
                    return task;
                }
                else
                {
                    // The worker ends on an empty queue: its end is signalled under the lock, so a
                    // task enqueued after this starts a new worker.
                    _processThreadExitEvent.Set();
                    return null;
                }
            }
        }

        /// <summary>
        /// Starts a TCP connect to every URL at once, and the first successful connect wins. The
        /// wait ends on the first success, when all have failed, or at the timeout, whichever comes
        /// first.
        /// </summary>
        private string getFastestUrl(List<string> urlList, TimeSpan timeout)
        {
            string fastestUrl = null;
            if (urlList == null || urlList.Count == 0)
            {
                return fastestUrl;
            }

            int failedCount = 0;
            int urlCount = urlList.Count;
            var testCompletedHandle = new System.Threading.ManualResetEvent(false);
            urlList.ForEach(url =>
            {
                TcpClient tcpClient = null;
                try
                {
                    var urlArray = url.Split(':');
                    string host = urlArray[1];
                    int port = 0;
                    if (host.StartsWith("//"))
                    {
                        host = host.Substring(2).Split('/')[0];
                    }
                    if (urlArray.Length == 3)
                    {
                        // The port ends where the URL's path begins ("host:8080/x/").
                        port = int.Parse(urlArray[2].Split('/')[0]);
                    }
                    else if (urlArray.Length == 2)
                    {
                        if (urlArray[0].ToUpper() == "HTTP")
                        {
                            port = 80;
                        }
                        else if (urlArray[0].ToUpper() == "FTP")
                        {
                            port = 21;
                        }
                    }
                    else
                    {
                        throw new Exception("地址格式非法");
                    }
                    // Measures the time from starting the connect to its callback, which is logged
                    // as the response time.
                    var watch = Stopwatch.StartNew();
                    tcpClient = new System.Net.Sockets.TcpClient();
                    tcpClient.BeginConnect(host, port, (res) =>
                    {
                        try
                        {
                            // The client is disposed after EndConnect whether the connect
                            // succeeded or threw.
                            using (tcpClient)
                            {
                                tcpClient.EndConnect(res);
                                LogHelper.LogMsg("测试连接线路响应时间, 地址 = {0}, 响应时间 = {1}ms", url, watch.ElapsedMilliseconds);
                                // Stores the URL only if none is set yet, so later successes
                                // cannot replace the first one.
                                Interlocked.CompareExchange(ref fastestUrl, url, null);
                                testCompletedHandle.Set();
                                watch.Stop();
                            }
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogMsg("测试连接升级服务器异常, 地址 = {0}, 响应时间 = {1}, 错误 = {2}", url, watch.ElapsedMilliseconds, ex.ToString());
                            Interlocked.Increment(ref failedCount);
                            // Once every URL has failed, this signals right away instead of making
                            // the caller wait for the full timeout.
                            if (failedCount == urlCount)
                            {
                                testCompletedHandle.Set();
                            }
                            watch.Stop();
                        }
                    }, null);
                }
                catch (Exception ex)
                {
                    LogHelper.LogMsg("测试连接升级服务器异常, 地址 = {0}, 错误 = {1}", url, ex.ToString());
                    if (tcpClient != null)
                    {
                        tcpClient.Close();
                    }
                    Interlocked.Increment(ref failedCount);
                    if (failedCount == urlCount)
                    {
                        testCompletedHandle.Set();
                    }
                }
            });

            // A result of null means no connect succeeded in time.
            testCompletedHandle.WaitOne(timeout);
            return fastestUrl;
        }

        public AppUpgradeTask ProcessingTask
        {
            get
            {
                return this._processingTask;
            }
            set
            {
                // Avoids raising PropertyChanged when the value does not change.
                if (_processingTask == value)
                {
                    return;
                }
                this._processingTask = value;
                this.OnPropertyChanged(() => this.ProcessingTask);
            }
        }

        /// <summary>
        /// Set to true by the first successful refresh and never set back to false here.
        /// </summary>
        public bool AppListRefreshed { get; private set; }

        public bool AutoUpgradeEnabled
        {
            // Reads Config.Enabled on each access, so it is never cached.
            get { return Config.Enabled; }
        }
    }
}
