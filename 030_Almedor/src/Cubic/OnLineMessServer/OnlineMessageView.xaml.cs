/*
 * Defines the order return query window, whose layout is loaded from a relative XAML path when it
 * is constructed. The file also defines an enum of message types.
 */
using System;
using System.Windows.Interop;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using System.Windows;
using System.Windows.Controls;


namespace Cubic.OnLineMessServer
{
    /// <summary>
    /// 查询委托回报界面
    /// </summary>
    public class OnlineMessageView :
       WindowBase
    {
       
        public OnlineMessageView()
            : base()
        {
            // The markup is loaded into this existing instance by path, which replaces a generated
            // InitializeComponent call.
            Application.LoadComponent(this, QuadeRia.Common.Helpers.XamlHelper.GetRelativeUri(@"\View\OnlineMessageView.xaml", UriKind.Relative));
        }

        /// <summary>
        /// 选项卡索引
        /// </summary>
        public int Index
        {
            // IndexProperty holds the value, which defaults to 0. It binds two-way by default, so
            // a bound tab selection writes back here, and it is journaled. Changes run through
            // ControlBase's shared callback.
            get { return (int)GetValue(IndexProperty); }
            set { SetValue(IndexProperty, value); }
        }

        /// <summary>
        /// Index
        /// </summary>
        public static readonly System.Windows.DependencyProperty IndexProperty =
            System.Windows.DependencyProperty.Register("Index", typeof(int), typeof(OnlineMessageView),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));
    }

    /// <summary>
    /// All is 0, the enum default, so an unset value means every message.
    /// </summary>
    public enum OnLineMessageType
    {
        //所有
        All=0,
        Error = 1,

    }

}
