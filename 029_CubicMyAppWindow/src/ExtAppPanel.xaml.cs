/*
 * Lists the extension apps the signed-in user has products for, wrapping each app with its product
 * in a model for binding. Each load asks the upgrade proxy for the extension app list. It then
 * rebuilds the collection in the order of the user's products, keeping only products whose ID
 * matches an app. The model supplies an icon path with a fallback.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.GlobalInfo;
using Cubic.Wizard;
using UpgradeUtilities;

namespace Cubic.MyAppWindow
{
    /// <summary>
    /// ExtAppPanel.xaml 的交互逻辑
    /// </summary>
    public class ExtAppPanel : WindowBase
    {
        public ExtAppPanel()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("ExtAppPanel.xaml", UriKind.Relative));
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            // Runs on every load, so each load replaces the collection with a new query result.
            loadExtApps();
        }

        void loadExtApps()
        {
            var proxy = UpgradeProxy.GetInstance();
            var apps = proxy.GetExtensionAppList();
            ExtApps = new ObservableCollection<ExtAppModel>();
            // A null list from the proxy leaves an empty collection rather than null.
            if (apps != null)
            {
                foreach (var item in GlobalContext.UserContext.Products)
                {
                    // Only the first app with the product's ID is used, and a product with no
                    // matching app is skipped.
                    var app = apps.FirstOrDefault(x => x.ID == item.ProductId);
                    if (app != null)
                    {
                        ExtApps.Add(new ExtAppModel(app, item));
                    }
                }
            }
        }

        public ObservableCollection<ExtAppModel> ExtApps
        {
            get { return (ObservableCollection<ExtAppModel>)GetValue(ExtAppsProperty); }
            set { SetValue(ExtAppsProperty, value); }
        }

        public static readonly DependencyProperty
               ExtAppsProperty =
               DependencyProperty.Register("ExtApps",
               typeof(ObservableCollection<ExtAppModel>),
               typeof(ExtAppPanel), new FrameworkPropertyMetadata(null,
                   FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
    }

    public class ExtAppModel : NotifyObjectBase
    {
        public ExtAppModel(UpgradeUtilities.AppInfo app, ProductInfo pruduct)
        {
            App = app;
            Product = pruduct;
        }

        public UpgradeUtilities.AppInfo App { get; private set; }
        public ProductInfo Product { get; private set; }
        /// <summary>
        /// Falls back to "DefaultAppIcon.png" when there is no app, no icon file name, or no file
        /// at IconFilePath.
        /// </summary>
        public string IconFile
        {
            get
            {
                if (App == null || App.IconFile == null || !System.IO.File.Exists(App.IconFilePath))
                {
                    return "DefaultAppIcon.png";
                }
                return App.IconFilePath;
            }
        }
    }
}
