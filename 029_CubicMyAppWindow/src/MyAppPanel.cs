/*
 * A window that shows the manager's apps as AutoArrangeItem tiles in DataSource and keeps the two
 * in step both ways. Tiles are built in manager order. Later manager adds are appended and manager
 * removes delete the matching tile. A tile removed from DataSource is removed from the manager.
 * Closing saves the DataSource keys in their current order and unsubscribes.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Cubic.GlobalInfo;
using Cubic.Wizard;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Linq;
using QuadeRia.Common.Helpers;
using Cubic.CommonComponents;


namespace Cubic.MyAppWindow
{
    public class MyAppPanel : WindowBase
    {
        private AutoArrangePanel MyPanel { get; set; }

        public MyAppPanel()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("MyAppPanel.xaml", UriKind.Relative));

            this.MyPanel = this.GetElementByName<AutoArrangePanel>("ArrangePanel");

            // DataSource must exist before AddToDataSource runs. CollectionChanged is hooked only
            // after the initial fill.
            this.DataSource = new ObservableCollection<AutoArrangeItem>();

            int sec = 0;
            foreach (var app in MyAppManager.MyAppMgr.MyApps)
            {
                // Keys without a menu entry are skipped but still use up a number, so keys A, B, C
                // with B unknown get Sequence 0 and 2.
                AddToDataSource(app,sec++);
            }           

            MyAppManager.MyAppMgr.MyAppChangedEvent += MyAppMgr_MyAppChangedEvent;

            this.DataSource.CollectionChanged += DataSource_CollectionChanged;
        }

        void DataSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null && e.OldItems.Count > 0)
            {
                AutoArrangeItem item = e.OldItems[0] as AutoArrangeItem;
                // A tile removed by the user removes its key from the manager. The manager's
                // Remove event then finds no matching tile and stops.
                MyAppManager.MyAppMgr.Remove(item.AppKey);
            }
        }


        public override void OnDispose()
        {
            base.OnDispose();
            // Only keys present as tiles are saved, in DataSource order; keys skipped for lacking
            // a menu entry are not written.
            MyAppManager.MyAppMgr.SaveMyApp(this.DataSource.Select(x => x.AppKey));
            MyAppManager.MyAppMgr.MyAppChangedEvent -= MyAppMgr_MyAppChangedEvent;
        }

        void MyAppMgr_MyAppChangedEvent(object sender, MyAppChangedArgs e)
        {
            if (e.ChangedType == MyAppChangedType.Add)
            {
                // New tiles go to the end, numbered with the current count.
                AddToDataSource(e.AppKey, this.DataSource.Count);
            }
            else
            {
                if (this.DataSource != null)
                {
                    var item = this.DataSource.FirstOrDefault(x => x.AppKey == e.AppKey);
                    if (item != null)
                    {
                        // This removal raises CollectionChanged, which calls the manager's Remove
                        // again. That call finds the key already gone, returns false and raises
                        // nothing.
                        this.DataSource.Remove(item);
                    }
                }
            }
        }

        protected override void OnWindowDeactivated()
        {
            base.OnWindowDeactivated();
        }

        #region DataSource
        public ObservableCollection<AutoArrangeItem> DataSource
        {
            get { return (ObservableCollection<AutoArrangeItem>)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public event PropertyChangedHandler DataSourceChanged;

        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(ObservableCollection<AutoArrangeItem>), typeof(MyAppPanel),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                DefaultPropertyChangedCallback));
        #endregion

        #region item添加  
        private void AddToDataSource(string appkey, int secquence)
        {
            var menu = GlobalContext.UserContext.MenuInfos.FirstOrDefault(x => x.CubicRelation == appkey);
            if (menu != null)
            {
                AutoArrangeItem item = new AutoArrangeItem(menu.CubicRelation, menu.FuncName);
                // Deletability comes from the config flags via IsCanDelete.
                item.IsCanDelete = MyAppManager.MyAppMgr.IsCanDelete(appkey);

                item.MouseDoubleClick += item_MouseDoubleClick;
                item.Sequence = secquence;
                this.DataSource.Add(item);
            }
        }


        void item_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            AutoArrangeItem item = sender as AutoArrangeItem;
            if (item == null)
            {
                return;
            }

            var itemInfo = GlobalContext.UserContext.MenuInfos.FirstOrDefault(x => x.CubicRelation == item.AppKey);
            WindowBase window = null;
            if (itemInfo != null)
            {
                // Read-only entries warn and open nothing. A missing menu entry or a null window
                // also opens nothing, and a created window is shown via Show with this panel.
                if (itemInfo.IsReadOnly == 'Y')
                {
                    MessageBox.Show("您没有该功能的授权，如需使用请联系客服！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }

                window = WindowManager.WindowCreator.CreateWindowByKey(item.AppKey);
            }

            if (window != null)
            {
                window.Show(this, false);
            }
        }
        #endregion       
    }
}
