/*
 * A button-like view for one extension app that opens the app or adds it to the user's app list,
 * keeping CanAddToMyApps in step with that list. The constructor listens both to the shared app
 * manager's change event and to the button's own ExtApp change event, and both lead to the same
 * recheck. OnDispose detaches from the manager. Opening an installed app goes through the user's
 * menu entries and the window factory, while an app that is not installed shows its detail dialog.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using Cubic.Business;
using Cubic.GlobalInfo;
using Cubic.Wizard;

namespace Cubic.MyAppWindow
{
    /// <summary>
    /// ExtAppButton.xaml 的交互逻辑
    /// </summary>
    public class ExtAppButton : WindowBase
    {
        public ExtAppButton()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("ExtAppButton.xaml", UriKind.Relative));
            // The manager is shared, so this subscription keeps the button reachable until
            // OnDispose removes it.
            MyAppManager.MyAppMgr.MyAppChangedEvent += MyAppMgr_MyAppChangedEvent;
            ExtAppChanged += ExtAppButton_ExtAppChanged;
        }

        public override void OnDispose()
        {
            base.OnDispose();
            MyAppManager.MyAppMgr.MyAppChangedEvent -= MyAppMgr_MyAppChangedEvent;
        }

        private void MyAppMgr_MyAppChangedEvent(object sender, MyAppChangedArgs e)
        {
            ExtAppButton_ExtAppChanged();
        }

        void ExtAppButton_ExtAppChanged()
        {
            var extApp = ExtApp;
            // With no app bound there is nothing to add, so the flag is cleared.
            if (extApp == null)
            {
                CanAddToMyApps = false;
                return;
            }

            CanAddToMyApps = !MyAppManager.MyAppMgr.Contains(ExtApp.App.ID);
        }

        private void openApp()
        {
            var extModel = ExtApp;
            if (extModel == null)
            {
                return;
            }
            var installed = ExtAppHelper.ExtAppInstalled(extModel.App.ID);
            if (installed)
            {
                // The menu entry whose relation key equals the app ID decides access. With no such
                // entry, the click does nothing.
                var menu = GlobalContext.UserContext.MenuInfos.FirstOrDefault(x => x.CubicRelation == extModel.App.ID);
                if (menu == null)
                {
                    return;
                }

                // A read-only entry shows a warning that the feature is not authorized instead of
                // opening the window.
                if (menu.IsReadOnly == 'Y')
                {
                    MessageBox.Show("您没有该功能的授权，如需使用请联系客服！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                var window = global::Cubic.Wizard.WindowManager.WindowCreator.CreateWindowByKey(extModel.App.ID, null, false);
                if (window != null)
                {
                    window.Show(this);
                }
            }
            else
            {
                // When the app is not installed, the detail dialog opens as modal, so this call
                // blocks until it closes.
                var window = new ExtAppDetail(extModel);
                window.ShowDialog();
            }
        }

        private void addToMyApps()
        {
            var extModel = ExtApp;
            if (extModel == null)
            {
                return;
            }

            MyAppManager.MyAppMgr.Add(ExtApp.App.ID);
            CanAddToMyApps = false;
        }

        #region Commands
        /// <summary>
        /// Each read builds a new command that calls openApp. The lambda has no guard of its own,
        /// so openApp checks for a missing app itself.
        /// </summary>
        public ICommand OpenAppCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    openApp();
                });
            }
        }

        public ICommand AddToMyAppsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    addToMyApps();
                });
            }
        }
        #endregion

        public bool CanAddToMyApps
        {
            get { return (bool)GetValue(CanAddToMyAppsProperty); }
            set { SetValue(CanAddToMyAppsProperty, value); }
        }

        public event PropertyChangedHandler CanAddToMyAppsChanged;

        public ExtAppModel ExtApp
        {
            get { return (ExtAppModel)GetValue(ExtAppProperty); }
            set { SetValue(ExtAppProperty, value); }
        }

        public event PropertyChangedHandler ExtAppChanged;

        /// <summary>
        /// CanAddToMyApps defaults to false, so the button reports nothing to add until a change
        /// recomputes it.
        /// </summary>
        public static readonly DependencyProperty
               CanAddToMyAppsProperty =
               DependencyProperty.Register("CanAddToMyApps", typeof(bool),
               typeof(ExtAppButton), new FrameworkPropertyMetadata(false,
                   FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                   ControlBase.DefaultPropertyChangedCallback));

        public static readonly DependencyProperty
                  ExtAppProperty =
                  DependencyProperty.Register("ExtApp", typeof(ExtAppModel),
                  typeof(ExtAppButton), new FrameworkPropertyMetadata(null,
                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                      ControlBase.DefaultPropertyChangedCallback));
    }
}
