/*
 * Runs an application upgrade inside a modal window. StartUpgrade starts the upgrade work on a
 * background task, shows the window as a dialog, and returns the report once the window closes.
 * The background work refreshes the app list through UpgradeProxy and builds one upgrade task per
 * app: platform and basic apps get a full upgrade, while extension apps get only their icon and
 * description. It then passes the tasks to the proxy's queue. Each task's property changes are
 * handled on the UI thread, where total progress is recomputed and completion is judged. The
 * completion paths shown here end in onUpgradeCompleted, which stores the report before closing
 * the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace UpgradeUtilities
{
    public partial class UpgradeWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Stays null until a usable app list is obtained, so both task_PropertyChanged and
        /// onUpgradeCompleted check it for null before use.
        /// </summary>
        private List<AppUpgradeTask> _tasks;
        private UpgradeReport _upgradeReport;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Holds the equal-weight sum of every task's ProcessedPercentage, as computed in
        /// task_PropertyChanged.
        /// </summary>
        private double _totalProcessingPercentage;
        public double TotalProcessingPercentage
        {
            get => _totalProcessingPercentage;
            set
            {
                // Returning on an unchanged value avoids raising PropertyChanged when nothing
                // changed.
                if (value == _totalProcessingPercentage) return;
                _totalProcessingPercentage = value;
                onPropertyChanged("TotalProcessingPercentage");
            }
        }

        private UpgradeProxy _upgradeProxy;
        public UpgradeProxy UpgradeProxy
        {
            get => _upgradeProxy;
            set
            {
                if (_upgradeProxy == value) return;
                _upgradeProxy = value;
                onPropertyChanged("UpgradeProxy");
            }
        }

        private string _currentStatus;
        public string CurrentStatus
        {
            get => _currentStatus;
            set
            {
                if (_currentStatus == value) return;
                _currentStatus = value;
                onPropertyChanged(nameof(CurrentStatus));
            }
        }

        public UpgradeWindow()
        {
            InitializeComponent();
            // The window is its own binding source, so XAML bindings to TotalProcessingPercentage,
            // UpgradeProxy and CurrentStatus resolve against these properties.
            DataContext = this;
        }

        /// <summary>
        /// 启动升级
        /// </summary>
        /// <returns>升级结果报告</returns>
        public UpgradeReport StartUpgrade()
        {
            // ShowDialog blocks the caller until the window closes, so the work is started first
            // and runs alongside the dialog.
            System.Threading.Tasks.Task.Factory.StartNew(startUpgrade);
            // This is subscribed before ShowDialog so the handler runs when the dialog first
            // loads.
            Loaded += UpgradeWindow_Loaded;
            ShowDialog();
            return _upgradeReport;
        }

        /// <summary>
        /// 窗口加载后根据欢迎图片大小调整窗口大小
        /// </summary>
        private void UpgradeWindow_Loaded(object sender, RoutedEventArgs e)
        {
            AdjustWindowSize();
            Activate();
        }

        /// <summary>
        /// 根据欢迎图片大小调整窗口大小
        /// </summary>
        private void AdjustWindowSize()
        {
            // Loads the welcome image from the assembly's own resources; if the result is null,
            // the window keeps its current size.
            var resource = Application.GetResourceStream(new Uri("/UpgradeUtilities;component/Images/Welcome.png", UriKind.RelativeOrAbsolute));
            if (resource != null)
            {
                using (var s = resource.Stream)
                {
                    // The window takes the image's pixel size as its Width and Height, so a
                    // 600x400 image gives a 600x400 window.
                    var image = new Bitmap(s);
                    if (image.Width > 0 && image.Height > 0)
                    {
                        Width = image.Width;
                        Height = image.Height;
                    }
                }
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            var position = e.GetPosition(this);
            // Dragging starts only when the click falls inside the window's current rendered size.
            if (position.X < ActualWidth && position.Y < ActualHeight)
            {
                DragMove();
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // The close button reports Canceled, but the report still records whether any existing
            // task upgraded the upgrade module.
            onUpgradeCompleted(UpgradeResult.Canceled);
        }

        /// <summary>
        /// 开始升级
        /// </summary>
        private void startUpgrade()
        {
            // This runs on a background thread, so any dialog it shows is sent to the UI thread
            // through the Dispatcher.
            try
            {
                CurrentStatus = "正在检查更新";
                UpgradeProxy = UpgradeUtilities.UpgradeProxy.GetInstance();
                var updateStatus = UpgradeProxy.TryRefreshAppList();

                var appList = UpgradeProxy.GetAppList();
                // Both a successful refresh and a non-null list are required; otherwise the
                // failure branch runs.
                if (updateStatus && appList != null)
                {
                    _tasks = new List<AppUpgradeTask>();

                    // “系统组件”全部升级
                    var platformApps = appList.Where(app => app.Type == AppType.Platform);
                    foreach (var app in platformApps)
                    {
                        var task = UpgradeProxy.GenerateUpgradeTask(app, AppUpgradeTask.UpgradePart.All);
                        if (task != null)
                        {
                            // The handler is attached before the task is queued, so progress and
                            // status changes reach the window.
                            task.PropertyChanged += task_PropertyChanged;
                            _tasks.Add(task);
                        }
                    }

                    // “基本组件”全部升级
                    var basicApps = appList.Where(app => app.Type == AppType.Basic);
                    foreach (var app in basicApps)
                    {
                        var task = UpgradeProxy.GenerateUpgradeTask(app, AppUpgradeTask.UpgradePart.All);
                        if (task != null)
                        {
                            task.PropertyChanged += task_PropertyChanged;
                            _tasks.Add(task);
                        }
                    }

                    // “附加组件”只升级图标和简述
                    var extensionApps = appList.Where(app => app.Type == AppType.Extension);
                    foreach (var app in extensionApps)
                    {
                        var task = UpgradeProxy.GenerateUpgradeTask(app, AppUpgradeTask.UpgradePart.IconAndDescription);
                        if (task != null)
                        {
                            task.PropertyChanged += task_PropertyChanged;
                            _tasks.Add(task);
                        }
                    }

                    if (_tasks.Count > 0)
                    {
                        CurrentStatus = "正在升级";
                        // From here on, completion is detected in task_PropertyChanged rather than
                        // in this method.
                        UpgradeProxy.EnqueueUpgradeTasks(_tasks);
                    }
                    else
                    {
                        CurrentStatus = "已经是最新版本";
                        // With no tasks to run, the upgrade counts as accomplished straight away.
                        onUpgradeCompleted(UpgradeResult.Accomplished);
                    }

                }
                else
                {
                    CurrentStatus = "检查更新失败";
                    // Invoke blocks this thread until the user closes the message box, so the
                    // Failed report is written only after that.
                    Dispatcher.Invoke(new Action(() =>
                    {
                        MyMessageBox.ShowDialog(
                            "检查更新失败",
                            "无法连接到自动升级服务器，\"确定\"后仍使用当前版本。"
                            + "\r\n详细信息请检查日志： ");
                    }));
                    onUpgradeCompleted(UpgradeResult.Failed);
                }
            }
            catch (Exception)
            {
                // Any exception from the proxy or from building the tasks ends the upgrade as
                // Failed.
                CurrentStatus = "升级异常";
                Dispatcher.Invoke(new Action(() =>
                {
                    MyMessageBox.ShowDialog(
                        "检查更新失败",
                        "出现未知异常，\"确定\"后仍使用当前版本。"
                        + "\r\n详细信息请检查日志： ");
                }));
                onUpgradeCompleted(UpgradeResult.Failed);
            }
        }

        /// <summary>
        /// Tasks may raise this on any thread; BeginInvoke queues the work on the UI thread without
        /// blocking the task that raised it.
        /// </summary>
        private void task_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_tasks == null) return;

            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (e.PropertyName == "ProcessedPercentage")
                {
                    // 每个Task占用了相同百分比进度，计算完成的总进度为所有任务完成总进度之和
                    var taskCount = _tasks.Count;
                    // Each task adds its share of the total. For example, with 4 tasks at 100,
                    // 100, 0 and 0, the sum is 25 + 25 + 0 + 0 = 50.
                    TotalProcessingPercentage = _tasks.Sum(t => t.ProcessedPercentage / taskCount);
                }
                else if (e.PropertyName == "Status")
                {
                    // 检查是否已经全部完成或失败
                    if (_tasks.All(t => t.Status == AppUpgradeTask.TaskStatus.Completed))
                    {
                        CurrentStatus = "升级完成";
                        onUpgradeCompleted(UpgradeResult.Accomplished);
                    }
                    else if (_tasks.All(t => t.Processed))
                    {
                        // Once every task is processed, only the non-extension tasks must be
                        // Completed. For example, a completed platform task with a failed
                        // extension task still ends as Accomplished.
                        if (_tasks
                            // “附加组件”不是必须的
                            .Where(t => t.App.Type != AppType.Extension)
                            .All(t => t.Status == AppUpgradeTask.TaskStatus.Completed))
                        {
                            CurrentStatus = "升级完成";
                            onUpgradeCompleted(UpgradeResult.Accomplished);
                        }
                        else
                        {
                            CurrentStatus = "升级失败";

                            // This already runs on the UI thread, so the dialog is shown directly
                            // instead of through Invoke.
                            MyMessageBox.ShowDialog(
                                "升级失败",
                                "升级失败，部分功能可能无法正常使用。"
                                + "\r\n详细信息请检查日志： ");
                            onUpgradeCompleted(UpgradeResult.Failed);
                        }
                    }
                }
            }));
        }

        private void onPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// This is called both from the background thread and from the UI thread, and
        /// Dispatcher.Invoke runs Close on the UI thread in either case.
        /// </summary>
        private void onUpgradeCompleted(UpgradeResult result)
        {
            // 判断升级模块是否有升级
            var isUpgradeModuleUpgraded = false;
            if (_tasks != null)
            {
                // The flag is true if any task reports that the upgrade module was upgraded,
                // whatever the overall result is.
                isUpgradeModuleUpgraded = _tasks.Any(t => t.GetIsUpgradeModuleUpgraded());
            }

            _upgradeReport = new UpgradeReport()
            {
                Result = result,
                UpgradeModuleUpgraded = isUpgradeModuleUpgraded
            };
            // The report is assigned before Close, so StartUpgrade reads it as soon as ShowDialog
            // returns.
            Dispatcher.Invoke(new Action(Close));
        }
    }
}
