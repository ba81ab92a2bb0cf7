/*
 * Modal progress window that drives one application upgrade. UpgradeApp starts a
 * download-or-upgrade task through the proxy from UpgradeProxy.GetInstance(), subscribes to the
 * task's PropertyChanged, shows the window modally and returns _result once it closes. Once the
 * task reports Processed, the handler closes the window on its dispatcher and stores Canceled or
 * Accomplished. cancel, exposed through CancelTaskCommand, cancels the task, closes the window and
 * stores the default result.
 */
using System;
using System.Windows;
using System.Windows.Input;

using UpgradeUtilities;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Commands;
using Cubic.Wizard;
using System.Windows.Threading;

namespace Cubic.Business
{
    public class UpgradeProgressWindow : WindowBase
    {
        public UpgradeProgressWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("UpgradeProgressWindow.xaml", UriKind.Relative));

            // Binds the cancel button's command to cancel, so cancelling from the UI goes through
            // the proxy.
            CancelTaskCommand = new DelegateCommand(cancel);
        }

        public override void OnDispose()
        {
            // Unsubscribes so a still-running task can no longer call back into a disposed window.
            if (UpgradeTask != null)
            {
                UpgradeTask.PropertyChanged -= UpgradeTask_PropertyChanged;
                UpgradeTask = null; 
            }
        	base.OnDispose();
        }

        #region 准备升级
        private AppInfo _app = null;
        /// <summary>
        /// Written by onUpgradeCompleted and read by UpgradeApp after ShowDialog returns.
        /// </summary>
        private UpgradeUtilities.UpgradeResult _result;
        private void startUpgrade(AppInfo app)
        {
            this._app = app;
            UpgradeUtilities.UpgradeProxy proxy = UpgradeUtilities.UpgradeProxy.GetInstance();

			// UpgradePart.All requests every part of the app, not a subset.
			UpgradeTask = proxy.DownloadOrUpgradeApp(app, AppUpgradeTask.UpgradePart.All);
			UpgradeTask.PropertyChanged += UpgradeTask_PropertyChanged;
        }

        private void UpgradeTask_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            AppUpgradeTask task = sender as AppUpgradeTask;
            // Every property change reaches this handler, but it acts only once the task is marked
            // Processed.
            if (task.Processed)
            {
                UpgradeUtilities.UpgradeResult result = UpgradeUtilities.UpgradeResult.Accomplished;
                // Only the Canceled status maps to Canceled; any other processed status counts as
                // Accomplished.
                if (task.Status == AppUpgradeTask.TaskStatus.Canceled)
                {
                    result = UpgradeUtilities.UpgradeResult.Canceled;
                }

                // Runs the close and the result store on the window's dispatcher, and Invoke
                // blocks the raising thread until that work finishes.
                Dispatcher.Invoke(new System.Action(() =>
                {
                    base.Close();
                    // Runs in the same dispatcher callback as Close, so _result is set before the
                    // modal loop hands control back to UpgradeApp.
                    onUpgradeCompleted(result);
                }));
            }
        }

        public void cancel()
        {
            // No-op if no upgrade has been started.
            if (UpgradeTask == null) return;
            UpgradeUtilities.UpgradeProxy proxy = UpgradeUtilities.UpgradeProxy.GetInstance();
            proxy.CancelAppUpgradeTask(UpgradeTask);
            
            base.Close();

            // 暂时标为已处理
            onUpgradeCompleted(default(UpgradeUtilities.UpgradeResult));
        }

        private void onUpgradeCompleted(UpgradeUtilities.UpgradeResult result)
        {
            _result = result;
        }

        public UpgradeUtilities.UpgradeResult UpgradeApp(AppInfo app, ControlBase owner = null)
        {
            startUpgrade(app);

            // The two overloads differ only in owner type: a ControlBase owner goes to the base
            // ShowDialog, and a Window owner uses the Window overload.
            base.ShowDialog(owner);

            return _result;
        }
        
        public UpgradeUtilities.UpgradeResult UpgradeApp(AppInfo app, Window owner = null)
        {
            startUpgrade(app);

            ShowDialog(owner);

            return _result;
        }
        #endregion

        #region  dependency properties

        /// <summary>
        /// Binds two-way by default and is journaled; DefaultPropertyChangedCallback runs on each
        /// change.
        /// </summary>
        public static readonly DependencyProperty UpgradeTaskProperty = DependencyProperty.Register("UpgradeTask",
            typeof(AppUpgradeTask), typeof(UpgradeProgressWindow), new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));
        public AppUpgradeTask UpgradeTask
        {
            get { return (AppUpgradeTask)GetValue(UpgradeTaskProperty);}
            set { SetValue(UpgradeTaskProperty, value);}
        }
        public event PropertyChangedHandler UpgradeTaskChanged;

        public static readonly DependencyProperty CancelTaskCommandProperty = DependencyProperty.Register("CancelTaskCommand",
            typeof(ICommand), typeof(UpgradeProgressWindow),
            new FrameworkPropertyMetadata(null,
                DefaultControlCommandChangedCallback));
        public ICommand CancelTaskCommand
        {
            get { return (ICommand) GetValue(CancelTaskCommandProperty) ; }
            set { SetValue(CancelTaskCommandProperty, value); }
        }
        #endregion
    }
}
