/*
 * Shows the newest online messages as a short list. After first activation it subscribes to the
 * message service's receive event. Each incoming message is marshalled onto the common dispatcher,
 * where FontVisibility is collapsed and the message is pushed to the top of DataSource, which is
 * capped at three entries. OnDispose removes the subscription.
 */
using Cubic.Wizard;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using QuadeRia.Controls;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Cubic.OnLineMessServer;
namespace Cubic
{                                           
    /// <summary>
    /// 为客户端提供动态提示信息
    /// </summary>
    public class DynamicTrade : WindowBase
    {
        /// <summary>
        /// Binds two-way by default, so a bound target can replace the collection.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(ObservableCollection<OnLineMessage>), typeof(DynamicTrade), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public ObservableCollection<OnLineMessage> DataSource
        {
            get { return (ObservableCollection<OnLineMessage>)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }
        public event PropertyChangedHandler DataSourceChanged;

        public DynamicTrade()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("MainWindow\\DynamicTrade.xaml", UriKind.Relative));
            // Starts empty so the receive handler can read Count and insert without a null check.
            DataSource = new ObservableCollection<OnLineMessage>()
            {
            };
        }
        protected override void OnFirstActived()
        {
            // Subscribed on first activation and removed in OnDispose, so the handler stops once
            // this window is disposed.
            Cubic.OnLineMessServer.MessageBoss.Instance.OnReceiveMessageEvent += Instance_OnReceiveMessageEvent;
            base.OnFirstActived();
        }

        void Instance_OnReceiveMessageEvent(OnLineMessage obj)
        {
            //动态提示信息显示
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                // Collapses whatever is bound to FontVisibility as soon as a message arrives;
                // nothing here sets it back to Visible.
                this.FontVisibility = System.Windows.Visibility.Collapsed;
                // With 3 items, the oldest at index 2 is dropped and the new one goes to index 0,
                // so the count stays 3; with 0 to 2 items the list just grows.
                if (DataSource.Count > 2)
                {
                    DataSource.RemoveAt(DataSource.Count - 1);
                }
                DataSource.Insert(0, obj);
            }));

        }
        public override void OnDispose()
        {
            Cubic.OnLineMessServer.MessageBoss.Instance.OnReceiveMessageEvent -= Instance_OnReceiveMessageEvent;
            base.OnDispose();
        }

        public static readonly DependencyProperty FontVisibilityProperty =
            DependencyProperty.Register("FontVisibility", typeof(Visibility), typeof(DynamicTrade), new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler FontVisibilityChanged;

       
        public Visibility FontVisibility
        {
            get { return (Visibility)GetValue(FontVisibilityProperty); }
            set { SetValue(FontVisibilityProperty, value); }
        }

    }
}
