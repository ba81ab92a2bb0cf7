/*
 * Attached NavigationIndex property that registers a control with the navigation list of its
 * nearest ControlBase ancestor. When the index is set at run time on the main thread, the control
 * is added at once if that ancestor is found, and otherwise on its next Loaded event. The ancestor
 * is remembered in ParentControlBaseProperty so Unloaded can remove the control again, and
 * Unloaded re-arms Loaded so a reloaded control is registered again.
 */
using System.Windows;
using System.Windows.Controls;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;

namespace Cubic.Wizard.Helpers
{
    /// <summary>
    /// 控件导航行为的附加属性
    /// </summary>
    public class  ControlNavigationBehaviour : DependencyObject
    {
        /// <summary>
        /// 导航属性
        /// </summary>
        public static readonly DependencyProperty NavigationIndexProperty =
            DependencyProperty.RegisterAttached(
                "NavigationIndex",
                typeof(int),
                typeof(ControlNavigationBehaviour),
                // 最小int值表示未设置过
                new UIPropertyMetadata(int.MinValue, OnNavigationIndexPropertyChanged));
        
        /// <summary>
        /// 导航索引
        /// </summary>
        public int NavigationIndex
        {
            get { return (int)GetValue(NavigationIndexProperty); }
            set { SetValue(NavigationIndexProperty, value); }
        }
        
        /// <summary>
        /// 获取导航索引值
        /// </summary>
        /// <param name="cc">要进行导航设置的控件</param>
        /// <returns></returns>
        public static int GetNavigationIndex(DependencyObject cc)
        {
            return (int)cc.GetValue(NavigationIndexProperty);
        }

        /// <summary>
        /// 设置导航索引值
        /// </summary>
        /// <param name="cc">要进行导航设置的控件</param>
        /// <param name="value">索引值</param>
        public static void SetNavigationIndex(DependencyObject cc, int value)
        {
            cc.SetValue(NavigationIndexProperty, value);
        }

        /// <summary>
        /// 导航索引属性值变更处理器，当设计人员在设计期修改属性值，逻辑处理中修改时引发
        /// </summary>
        private static void OnNavigationIndexPropertyChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            //如果处于设计模式或不在主线程则不处理
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }

            // Only Control instances take part; on any other dependency object the value is stored
            // but has no effect.
            if (depObj is Control)
            {
                ControlBase parentCb = ViewHelper.TryFindParentWPF<ControlBase>(depObj);
                if (parentCb != null)
                {
                    parentCb.NavigationControlListAdd(depObj as Control, (int)e.NewValue);
                    // Stored so that Unloaded removes the control from the same ancestor it was
                    // added to.
                    depObj.SetValue(ParentControlBaseProperty, parentCb);
                }
                else
                {
                    (depObj as Control).Loaded += new RoutedEventHandler(ControlNavigationBehaviour_Loaded);
                }
                (depObj as Control).Unloaded += new RoutedEventHandler(ControlNavigationBehaviour_Unloaded);
            }
        }
        /// <summary>
        /// A plain dependency property owned by Control, used as per-control storage for the
        /// ancestor that holds the registration.
        /// </summary>
        public static readonly DependencyProperty ParentControlBaseProperty = DependencyProperty.Register("ParentControlBase", typeof(ControlBase), typeof(Control), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// 控件unload事件
        /// </summary>
        private static void ControlNavigationBehaviour_Unloaded(object sender, RoutedEventArgs e)
        {
            ControlBase parentCb = (sender as DependencyObject).GetValue(ParentControlBaseProperty) as ControlBase;
            // Null when the control was never registered, in which case nothing is removed, but
            // the Loaded handler is still armed.
            if (parentCb != null)
            {
                parentCb.NavigationControlListRemove(sender as Control);
            }
            (sender as Control).Unloaded -= new RoutedEventHandler(ControlNavigationBehaviour_Unloaded);
            (sender as Control).Loaded += new RoutedEventHandler(ControlNavigationBehaviour_Loaded);
        }

        /// <summary>
        /// Retries registration using the index current at load time, then detaches itself;
        /// removing Unloaded before adding it avoids adding a second copy each time loading
        /// repeats.
        /// </summary>
        private static void ControlNavigationBehaviour_Loaded(object sender, RoutedEventArgs e)
        {
                ControlBase parentCb = ViewHelper.TryFindParentWPF<ControlBase>(sender as DependencyObject);
                if (parentCb != null)
                {
                    // If no ancestor is found here either, the control stays unregistered until
                    // its next unload-and-load cycle.
                    parentCb.NavigationControlListAdd(sender as Control, GetNavigationIndex(sender as Control));
                    (sender as Control).SetValue(ParentControlBaseProperty, parentCb);
                }
                (sender as Control).Loaded -= new RoutedEventHandler(ControlNavigationBehaviour_Loaded);
                (sender as Control).Unloaded -= new RoutedEventHandler(ControlNavigationBehaviour_Unloaded);
                (sender as Control).Unloaded += new RoutedEventHandler(ControlNavigationBehaviour_Unloaded);
        }
    }
}
