/*
 * Takes one AppUpgradeTask through checking, download, backup and replacement, setting the task's
 * Status at each stage. Process first asks the task for its upgrade items and then downloads each
 * one into the app's download folder. Next it moves the current files aside into the backup folder
 * and moves the downloads into the app folder. A failed backup puts already-moved files back
 * itself, while a failed replacement calls tryRollbackFiles, which uses _backedUpItems and each
 * item's Installed status to decide what to restore. Cancel only sets a flag, checked before
 * upgrading starts, before each download and after the download phase; installation never reads
 * it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Threading;
using System.IO;

namespace UpgradeUtilities
{
    class UpgradeProcessor
    {
        IFileDownload _fileDownloader;
        AppUpgradeTask _task;
        Uri _upgradeServerUrl;

        bool _canceled;
        string _appFolder;
        string _downloadFolder;
        string _backupFolder;
        /// <summary>
        /// Items whose existing app file this processor moved into the backup folder.
        /// tryRollbackFiles restores these even if they never reached Installed.
        /// </summary>
        HashSet<UpgradeFileItem> _backedUpItems = new HashSet<UpgradeFileItem>();

        public UpgradeProcessor(IFileDownload fileDownloader, AppUpgradeTask task, Uri upgradeServerUrl)
        {
            this._fileDownloader = fileDownloader;
            this._task = task;
            this._upgradeServerUrl = upgradeServerUrl;

            this._appFolder = AppHelper.GetAppFolder(task.App);

            this._downloadFolder = AppHelper.GetAppDownloadFolder(task.App);

            this._backupFolder = AppHelper.GetAppBackupFolder(task.App);
        }

        /// <summary>
        /// Runs on the caller's thread and ends in one final status: Completed, Canceled,
        /// DownloadFailed or InstallFailed. DetermineUpgradeItems is called without forceRecheck,
        /// so a list built earlier is reused. For example, if every file is already installed, the
        /// count is 0 and the task goes from Checking straight to Completed without touching the
        /// download folder.
        /// </summary>
        public void Process()
        {
            _task.Status = AppUpgradeTask.TaskStatus.Checking;
            _task.DetermineUpgradeItems();

            if (_task.UpgradingFilesCount == 0)
            {
                _task.Status = AppUpgradeTask.TaskStatus.Completed;
                return;
            }
            //give a chance for cancel
            if (_canceled)
            {
                _task.Status = AppUpgradeTask.TaskStatus.Canceled;
                return;
            }

            _task.Status = AppUpgradeTask.TaskStatus.Upgrading;
            var isDownloadFileSuccess = tryDownloadAndUnzipFiles(_task);
            //give a chance for cancel
            if (_canceled)
            {
                _task.Status = AppUpgradeTask.TaskStatus.Canceled;
                return;
            }
            if (isDownloadFileSuccess)
            {
                var isInstallFileSuccess = tryInstallFiles(_task);
                if (isInstallFileSuccess)
                {
                    _task.Status = AppUpgradeTask.TaskStatus.Completed;
                    return;
                }
                else
                {
                    _task.Status = AppUpgradeTask.TaskStatus.InstallFailed;
                    return;
                }
            }
            else
            {
                _task.Status = AppUpgradeTask.TaskStatus.DownloadFailed;
                return;
            }
        }

        /// <summary>
        /// Only sets the flag. A call to _fileDownloader.Download already running is not
        /// interrupted from here, and once installation starts the run carries on to the end.
        /// </summary>
        public void Cancel()
        {
            _canceled = true;
        }

        /// <summary>
        /// Returns false at the first failure. Files downloaded before it stay in the download
        /// folder, and a later run accepts them without downloading again when
        /// IsFileLatestVersionDownloaded passes.
        /// </summary>
        bool tryDownloadAndUnzipFiles(AppUpgradeTask task)
        {
            foreach (var item in task.UpgradeItems)
            {
                //give a chance for cancel. check before run
                if (_canceled)
                {
                    return false;
                }

                task.CurrentProcessingUpgradeItem = item;
                bool isLatestVersionDownloaded = AppHelper.IsFileLatestVersionDownloaded(Task.App, item.FileItem);
                // A valid copy already in the download folder counts as fully received, so it adds
                // its whole zipped size to the task's progress.
                if (isLatestVersionDownloaded)
                {
                    item.ReceivedSize = item.FileItem.ZippedSize;
                    item.Status = UpgradeFileItem.UpgradeStatus.Downloaded;
                    continue;
                }

                string downloadFileFullPath = AppHelper.GetDownloadFileFullPath(task.App, item.FileItem);
                try
                {
                    var downloadUrl = AppHelper.GetDownloadUrl(task.App, item.FileItem, this._upgradeServerUrl);
                    // The downloader is given the item itself, along with a URL built from the
                    // upgrade server address.
                    var zippedBytes = this._fileDownloader.Download(item, downloadUrl);

                    byte[] bytes;
                    // The downloaded bytes go through QUABETRO.ZLibHelper.Decompress, and its
                    // output, not the downloaded bytes, is what gets written to disk.
                    QUABETRO.ZLibHelper.Decompress(zippedBytes, 0, zippedBytes.Length, out bytes);

                    AppHelper.MakeSureFoldersExist(downloadFileFullPath);

                    // Attributes such as read-only are cleared first, because File.Delete fails on
                    // a read-only file.
                    if (File.Exists(downloadFileFullPath))
                    {
                        File.SetAttributes(downloadFileFullPath, FileAttributes.Normal);
                        File.Delete(downloadFileFullPath);
                    }
                    File.WriteAllBytes(downloadFileFullPath, bytes);
                    // The written file is checked again with the same test used above. A mismatch
                    // ends the whole phase with false and leaves the item's status unchanged.
                    if (!AppHelper.IsFileLatestVersionDownloaded(Task.App, item.FileItem))
                    {
                        LogHelper.LogMsg("下载文件与文件列表不匹配：{0}", downloadFileFullPath);
                        return false;
                    }
                    item.Status = UpgradeFileItem.UpgradeStatus.Downloaded;
                    LogHelper.LogMsg("下载文件成功：{0}", downloadFileFullPath);
                }
                catch (Exception ex)
                {
                    item.Status = UpgradeFileItem.UpgradeStatus.DownloadFailed;
                    LogHelper.LogMsg("下载文件失败：{0}\r\n{1}", downloadFileFullPath, ex.ToString());
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Nothing is replaced until the backup succeeds. A failed backup has already undone its
        /// own moves, so only a failed replacement calls tryRollbackFiles.
        /// </summary>
        bool tryInstallFiles(AppUpgradeTask task)
        {
            //backup current files
            bool isBackupCurrentSuccess = tryBackupCurrentFiles(task);
            if (!isBackupCurrentSuccess)
            {
                return false;
            }

            bool isReplaceFilesSuccess = tryReplaceFiles(task);
            if (isReplaceFilesSuccess)
            {
                return true;
            }
            tryRollbackFiles(task);
            return false;
        }

        /// <summary>
        /// Moves, rather than copies, each existing app file to its backup path, so those files are
        /// gone from the app folder until replaced. Items with no current file, such as new files,
        /// are skipped. At the first failure it stops, moves back every file already moved, and
        /// returns false.
        /// </summary>
        bool tryBackupCurrentFiles(AppUpgradeTask task)
        {
            List<Tuple<string, string, UpgradeFileItem>> movedFiles = new List<Tuple<string, string, UpgradeFileItem>>();
            bool movedFileFailed = false;
            foreach (var item in task.UpgradeItems)
            {
                string currentFullPath = AppHelper.GetAppFileFullPath(task.App, item.FileItem);
                if (File.Exists(currentFullPath))
                {
                    string backupFileFullPath = AppHelper.GetBackupFileFullPath(task.App, item.FileItem);
                    try
                    {
                        // An older backup is deleted because File.Move will not overwrite a file.
                        // Folders only need creating when no backup file exists yet.
                        if (File.Exists(backupFileFullPath))
                        {
                            File.SetAttributes(backupFileFullPath, FileAttributes.Normal);
                            File.Delete(backupFileFullPath);
                        }
                        else
                        {
                            AppHelper.MakeSureFoldersExist(backupFileFullPath);
                        }
                        File.Move(currentFullPath, backupFileFullPath);
                        movedFiles.Add(new Tuple<string, string, UpgradeFileItem>(currentFullPath, backupFileFullPath, item));
                        // Records that this processor made the backup, which tryRollbackFiles
                        // checks before restoring.
                        _backedUpItems.Add(item);
                        LogHelper.LogMsg("备份文件成功：{0}", currentFullPath);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogMsg("备份文件失败：{0}\r\n{1}", currentFullPath, ex.ToString());
                        movedFileFailed = true;
                        break;
                    }
                }
            }

            if (movedFileFailed)
            {
                // Files moved back are marked Rollback. A failure to move one back is only logged
                // and does not change the result.
                foreach (var item in movedFiles)
                {
                    try
                    {
                        File.Move(item.Item2, item.Item1);
                        item.Item3.Status = UpgradeFileItem.UpgradeStatus.Rollback;
                        LogHelper.LogMsg("回滚文件成功：{0}", item.Item1);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogMsg("回滚文件失败：{0}\r\n{1}", item.Item1, ex.ToString());
                    }
                }
            }

            return !movedFileFailed;
        }

        /// <summary>
        /// Each download is moved into the app folder, so it is consumed and a later run downloads
        /// it again. This stops at the first failure, and tryRollbackFiles undoes items already
        /// marked Installed and restores the backed-up originals of the rest.
        /// </summary>
        bool tryReplaceFiles(AppUpgradeTask task)
        {
            foreach (var item in task.UpgradeItems)
            {
                string currentFullPath = AppHelper.GetAppFileFullPath(task.App, item.FileItem);
                string downloadFileFullPath = AppHelper.GetDownloadFileFullPath(task.App, item.FileItem);
                try
                {
                    AppHelper.MakeSureFoldersExist(currentFullPath);
                    // File.Move throws if the target exists. This works because backup moved the
                    // current file away, or the file did not exist before.
                    File.Move(downloadFileFullPath, currentFullPath);
                    item.Status = UpgradeFileItem.UpgradeStatus.Installed;
                    LogHelper.LogMsg("替换文件成功：{0}", currentFullPath);
                }
                catch (Exception ex)
                {
                    LogHelper.LogMsg("替换文件失败：{0}\r\n{1}", currentFullPath, ex.ToString());
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Covers items marked Installed or present in _backedUpItems. For each, it clears whatever
        /// sits at the app path and moves the backup back. With no backup the item becomes
        /// RollbackFailed: a newly added file that was installed has no backup, so it stays in the
        /// app folder.
        /// </summary>
        void tryRollbackFiles(AppUpgradeTask task)
        {
            foreach (var item in task.UpgradeItems)
            {
                string currentFullPath = AppHelper.GetAppFileFullPath(task.App, item.FileItem);
                string downloadFileFullPath = AppHelper.GetDownloadFileFullPath(task.App, item.FileItem);
                string backupFileFullPath = AppHelper.GetBackupFileFullPath(task.App, item.FileItem);
                // Files already replaced are reverted, and files moved to backup by this run are
                // put back; other items are left as they are.
                if (item.Status == UpgradeFileItem.UpgradeStatus.Installed || _backedUpItems.Contains(item))
                {

                    if (File.Exists(backupFileFullPath))
                    {
                        try
                        {
                            // The replaced file may be read-only, so its attributes are reset
                            // before deleting. If replacement never reached this item, no file may
                            // exist here.
                            if (File.Exists(currentFullPath))
                            {
                                File.SetAttributes(currentFullPath, FileAttributes.Normal);
                                File.Delete(currentFullPath);
                            }
                            File.Move(backupFileFullPath, currentFullPath);
                            item.Status = UpgradeFileItem.UpgradeStatus.Rollback;
                            LogHelper.LogMsg("回滚文件成功：{0}", currentFullPath);
                        }
                        catch (Exception ex)
                        {
                            item.Status = UpgradeFileItem.UpgradeStatus.RollbackFailed;
                            LogHelper.LogMsg("回滚文件失败：{0}\r\n{1}", currentFullPath, ex.ToString());
                        }
                    }
                    else
                    {
                        item.Status = UpgradeFileItem.UpgradeStatus.RollbackFailed;
                        LogHelper.LogMsg("回滚文件失败：{0}，在备份文件夹中未找到文件", currentFullPath);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the task given at construction. Process passes this same object to every helper,
        /// so reading the app through it matches the task parameter.
        /// </summary>
        public AppUpgradeTask Task
        {
            get
            {
                return _task;
            }
        }
    }
}
