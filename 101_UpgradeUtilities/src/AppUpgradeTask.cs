/*
 * Models one app's upgrade as a bindable task. DetermineUpgradeItems compares the app's files with
 * what is installed and builds a list of UpgradeFileItem objects, and each item tracks its own
 * received byte count, status and cancel flag. The task subscribes to every item's change events,
 * so a change to an item's ReceivedSize re-raises ReceivedSize and ProcessedPercentage on the
 * task, and a view bound to the task sees overall progress. The totals are computed by summing
 * over the items on each read, so there is no cached total to go stale. Status and
 * CurrentProcessingUpgradeItem have internal setters: code in this assembly drives them, and
 * outside code can only read them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuadeRia.Common;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using System.Reflection;
using System.IO;

namespace UpgradeUtilities
{
    public class AppUpgradeTask : NotifyObjectBase
    {
        /// <summary>
        /// Bit flags chosen at construction. DetermineUpgradeItems tests each bit separately, so
        /// All (0x03) checks both groups of files.
        /// </summary>
        [Flags]
        public enum UpgradePart
        {
            /// <summary>
            /// Both icon and description
            /// </summary>
            IconAndDescription = 0x01,
            /// <summary>
            /// all component files but icon and description
            /// </summary>
            ComponentFiles = 0x02,

            All = IconAndDescription | ComponentFiles,
        }

        /// <summary>
        /// Lifecycle of the whole task, and each Display description holds the text shown for that
        /// state. Processed treats Completed, DownloadFailed and InstallFailed as finished, but not
        /// Canceled.
        /// </summary>
        public enum TaskStatus
        {
            [Display(Description = "未开始")]
            NotStarted,
            [Display(Description = "检查更新")]
            Checking,
            [Display(Description = "正在更新")]
            Upgrading,
            [Display(Description = "已完成")]
            Completed,
            [Display(Description = "已取消")]
            Canceled,
            [Display(Description = "下载失败")]
            DownloadFailed,
            [Display(Description = "安装失败")]
            InstallFailed,
        }

        AppInfo _appInfo;
        List<UpgradeFileItem> _upgradeItems = new List<UpgradeFileItem>();
        /// <summary>
        /// Set once DetermineUpgradeItems has built the list. While it is true, later calls return
        /// at once unless forceRecheck is passed.
        /// </summary>
        internal bool UpgradeItemsChecked = false;
        TaskStatus _status;
        UpgradeFileItem _currentProcessingUpgradeItem;

        /// <summary>
        /// Only code in this assembly can create a task. Part defaults to All and cannot change
        /// afterwards, because its setter is private.
        /// </summary>
        internal AppUpgradeTask(AppInfo appInfo, UpgradePart upgradePart = UpgradePart.All)
        {
            _appInfo = appInfo;
            Part = upgradePart;
        }

        /// <summary>
        /// Attached to every item in the list. It forwards only ReceivedSize changes, re-raising
        /// the task's ReceivedSize and ProcessedPercentage so bound progress updates as each item
        /// downloads; an item's Status changes are not forwarded.
        /// </summary>
        void di_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ReceivedSize")
            {
                OnPropertyChanged(() => ProcessedPercentage);
                OnPropertyChanged(() => ReceivedSize);
            }
        }

        public IEnumerable<UpgradeFileItem> UpgradeItems
        {
            get
            {
                // Returns a fresh copy of the list, so callers cannot add or remove entries,
                // though the item objects themselves are shared.
                return _upgradeItems.ToList();
            }
            internal set
            {
                // Assigning the same list instance does nothing. Any other sequence is copied and
                // rewired, even if it holds the same items.
                if (value == _upgradeItems)
                {
                    return;
                }
                // Handlers come off the old items first, so items that are replaced stop driving
                // this task's progress events.
                if (_upgradeItems != null)
                {
                    foreach (var item in _upgradeItems)
                    {
                        item.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(di_PropertyChanged);
                    }
                }

                if (value != null)
                {
                    _upgradeItems = value.ToList();
                    foreach (var item in _upgradeItems)
                    {
                        item.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(di_PropertyChanged);
                    }
                }
                else
                {
                    // Null is stored as an empty list, so UpgradingFilesCount and the sum
                    // properties always have a list to read.
                    _upgradeItems = new List<UpgradeFileItem>();
                }

                // Every value derived from the list is re-raised, because those values are
                // computed on read.
                OnPropertyChanged(() => UpgradeItems);
                OnPropertyChanged(() => TotalUpgradingSize);
                OnPropertyChanged(() => TotalUpgradingSizeKB);
                OnPropertyChanged(() => UpgradingFilesCount);
                OnPropertyChanged(() => ReceivedSize);
                OnPropertyChanged(() => ProcessedPercentage);
            }
        }

        public TaskStatus Status
        {
            get
            {
                return _status;
            }
            internal set
            {
                if (_status == value)
                {
                    return;
                }
                _status = value;
                OnPropertyChanged(() => Status);
                // ProcessedPercentage depends on Status when the total size is zero, so it is
                // re-raised here too.
                OnPropertyChanged(() => ProcessedPercentage);
            }
        }

        /// <summary>
        /// True only for Completed, DownloadFailed and InstallFailed. NotStarted, Checking,
        /// Upgrading and Canceled all give false.
        /// </summary>
        public bool Processed
        {
            get
            {
                if (_status == TaskStatus.Completed
                    || _status == TaskStatus.DownloadFailed
                     || _status == TaskStatus.InstallFailed)
                {
                    return true;
                }
                return false;
            }
        }

        public UpgradeFileItem CurrentProcessingUpgradeItem
        {
            get
            {
                return _currentProcessingUpgradeItem;
            }
            internal set
            {
                if (_currentProcessingUpgradeItem == value)
                {
                    return;
                }
                _currentProcessingUpgradeItem = value;
                OnPropertyChanged(() => CurrentProcessingUpgradeItem);
            }
        }

        /// <summary>
        /// Gives the fraction, from 0 to 1, of received zipped bytes out of the total. For example,
        /// 3072 of 12288 bytes gives 0.25. When the total is 0, as when every file is already
        /// installed, it returns 0 until Status becomes Completed and then 1, so there is no
        /// division by zero.
        /// </summary>
        public double ProcessedPercentage
        {
            get
            {
                if (TotalUpgradingSize == 0)
                {
                    return Status == TaskStatus.Completed ? 1 : 0;
                }
                return (double)this.ReceivedSize / this.TotalUpgradingSize;
            }
        }

        public long TotalUpgradingSize
        {
            get
            {
                if (UpgradeItems == null)
                {
                    return 0;
                }

                // Sums the zipped sizes, the same unit the download counts in, so
                // ProcessedPercentage compares like with like.
                return UpgradeItems.Sum(di => di.FileItem.ZippedSize);
            }
        }

        /// <summary>
        /// Rounds to whole KB, with at least 1 for any nonzero size. 1536 bytes (1.5) rounds to 2.
        /// 300 bytes (0.29) rounds to 0 and is raised to 1. Math.Round's default sends halves to
        /// the even number, so 2560 bytes (2.5) gives 2.
        /// </summary>
        public long TotalUpgradingSizeKB
        {
            get
            {
                var bytes = TotalUpgradingSize;
                var kbDouble = (double)bytes / 1024;
                var kb = (long)Math.Round(kbDouble, 0);
                if (kb == 0 && bytes > 0)
                {
                    kb = 1;
                }

                return kb;
            }
        }

        public long ReceivedSize
        {
            get
            {
                if (UpgradeItems == null)
                {
                    return 0;
                }
                // When UpgradeProcessor finds a file already downloaded, it sets that item to its
                // full zipped size, so this sum can jump by a whole file at once.
                return UpgradeItems.Sum(di => di.ReceivedSize);
            }
        }

        public int UpgradingFilesCount
        {
            get
            {
                // Reads the field directly instead of through the copying getter. The setter of
                // UpgradeItems never leaves the field null.
                if (_upgradeItems == null)
                {
                    return 0;
                }
                return _upgradeItems.Count;
            }
        }

        public AppInfo App
        {
            get
            {
                return _appInfo;
            }
        }

        public UpgradePart Part
        {
            get;
            private set;
        }

        /// <summary>
        /// Builds the list of files whose latest version AppHelper.IsFileLatestVersionInstalled
        /// does not find in the app folder. Component files come first, then the icon, then the
        /// description, and UpgradeProcessor downloads and installs them in that order. With
        /// forceRecheck the list is rebuilt, and the setter moves the event handlers to the new
        /// items.
        /// </summary>
        public void DetermineUpgradeItems(bool forceRecheck = false)
        {
            if (UpgradeItemsChecked && !forceRecheck)
            {
                return;
            }

            string appFolder = AppHelper.GetAppFolder(App);
            List<UpgradeFileItem> upgradeItems = new List<UpgradeFileItem>();

            // A nonzero result means the bit is set. With Part = IconAndDescription (0x01), 0x01 &
            // 0x02 is 0, so App.Files is skipped entirely.
            if ((Part & UpgradePart.ComponentFiles) > 0)
            {
                foreach (var fileItem in App.Files)
                {
                    bool isFileLatestVersionInstalled = AppHelper.IsFileLatestVersionInstalled(fileItem, appFolder);
                    if (!isFileLatestVersionInstalled)
                    {
                        UpgradeFileItem upgradeItem = new UpgradeFileItem(fileItem);
                        upgradeItems.Add(upgradeItem);
                    }
                }
            }

            if ((Part & UpgradePart.IconAndDescription) > 0)
            {
                // Icon and description are optional. A null file is not considered and adds no
                // item.
                if (App.IconFile != null)
                {
                    var iico = App.IconFile;
                    bool isLatestInstalled = AppHelper.IsFileLatestVersionInstalled(iico, appFolder);
                    {
                        if (!isLatestInstalled)
                        {
                            UpgradeFileItem upgradeItem = new UpgradeFileItem(iico);
                            upgradeItems.Add(upgradeItem);
                        }
                    }
                }

                if (App.DescriptionFile != null)
                {
                    var descFile = App.DescriptionFile;
                    bool isLatestInstalled = AppHelper.IsFileLatestVersionInstalled(descFile, appFolder);
                    if (!isLatestInstalled)
                    {
                        UpgradeFileItem upgradeItem = new UpgradeFileItem(descFile);
                        upgradeItems.Add(upgradeItem);
                    }
                }
            }

            // Assigned through the property rather than the field, so progress handlers get
            // attached and every aggregate raises a change event.
            UpgradeItems = upgradeItems;
            UpgradeItemsChecked = true;
        }

        /// <summary>
        /// Reports whether a completed upgrade replaced a file that is loaded in this process. It
        /// compares each loaded assembly's file name, without its folder and ignoring case, with
        /// every upgrade item's FileName. True means the code now running is older than what is on
        /// disk.
        /// </summary>
        public bool GetIsUpgradeModuleUpgraded()
        {
            List<string> loadedFileNames = new List<string>();
            Assembly[] loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var assembly in loadedAssemblies)
            {
                // Dynamic assemblies have no file behind them, and reading Location on some of
                // them throws, so they are skipped.
                if (assembly.IsDynamic)
                {
                    continue;
                }
                var location = assembly.Location;
                location = Path.GetFileName(location);
                loadedFileNames.Add(location);
            }
            // Only a Completed task can give true. A failed or canceled run returns false even if
            // some of its files matched.
            if (Status == TaskStatus.Completed
                && UpgradeItems != null
                && UpgradeItems.Any(item => loadedFileNames.Contains(item.FileItem.FileName, StringComparer.OrdinalIgnoreCase)))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Per-file progress record around one AppFile. UpgradeProcessor sets its Status and
    /// ReceivedSize and passes the item to the downloader, and AppUpgradeTask listens to its change
    /// events.
    /// </summary>
    public class UpgradeFileItem : NotifyObjectBase
    {
        /// <summary>
        /// Rollback means the item's earlier file was put back after a failure, and RollbackFailed
        /// means putting it back did not succeed.
        /// </summary>
        public enum UpgradeStatus
        {
            [Display(Description = "未开始")]
            NotStarted,
            [Display(Description = "下载中")]
            Downloading,
            [Display(Description = "下载完成")]
            Downloaded,
            [Display(Description = "安装完成")]
            Installed,
            [Display(Description = "下载失败")]
            DownloadFailed,
            [Display(Description = "安装失败，回滚成功")]
            Rollback,
            [Display(Description = "安装失败，回滚失败")]
            RollbackFailed,
            [Display(Description = "正在取消")]
            Canceling,
            [Display(Description = "用户取消")]
            Canceled,
        }

        UpgradeStatus _status;
        long _receivedSize = 0;
        bool _canceled = false;

        public UpgradeFileItem(AppFile fileItem)
        {
            FileItem = fileItem;
        }

        public AppFile FileItem
        {
            get;
            private set;
        }

        public UpgradeStatus Status
        {
            get
            {
                return _status;
            }
            internal set
            {
                if (_status == value)
                {
                    return;
                }
                _status = value;
                OnPropertyChanged(() => Status);
            }
        }

        public long ReceivedSize
        {
            get
            {
                return _receivedSize;
            }
            // This setter's ReceivedSize event is the one AppUpgradeTask forwards as overall
            // progress. ReceivedPercentage is raised alongside it because it is derived from the
            // same field.
            internal set
            {
                if (_receivedSize == value)
                {
                    return;
                }
                _receivedSize = value;
                OnPropertyChanged(() => ReceivedSize);
                OnPropertyChanged(() => ReceivedPercentage);
            }
        }

        /// <summary>
        /// 0-1
        /// </summary>
        public double ReceivedPercentage
        {
            get
            {
                // A missing file or a zero zipped size gives 0 instead of dividing by zero. For
                // example, 512 of 2048 bytes gives 0.25.
                if (FileItem == null || FileItem.ZippedSize == 0)
                {
                    return 0;
                }

                return (double)_receivedSize / FileItem.ZippedSize;
            }
        }

        /// <summary>
        /// Only sets the status and the flag. Nothing stops here; stopping depends on code that
        /// reads Canceled. UpgradeProcessor's own Cancel uses a separate flag.
        /// </summary>
        public void Cancel()
        {
            this.Status = UpgradeStatus.Canceling;
            _canceled = true;
        }

        public bool Canceled
        {
            get
            {
                return _canceled;
            }
            // The internal setter lets code in this assembly clear or set the flag without going
            // through Cancel's status change.
            internal set
            {
                _canceled = value;
            }
        }
    }
}
