/*
 * A WPF confirmation window for an algorithmic order that holds its fields (account, stock, start
 * and end time, quantity, price, buy/sell side and interval) as dependency properties. The
 * window's markup is loaded at runtime through Application.LoadComponent. Every property is
 * registered with the same metadata: it binds two-way by default, it is journaled, and its changes
 * go through ControlBase.DefaultPropertyChangedCallback. Bound controls in the markup and the
 * window's data source therefore update each other without extra code.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace Cubic.AlgoOrderProject
{
    /// <summary>
    /// AlgoStrategyConfirm.xaml 的互動邏輯
    /// </summary>
    public class AlgoStrategyConfirm : WindowBase
    {
        public AlgoStrategyConfirm()
        {
            // LoadComponent needs the markup to exist at the URI that XamlHelper resolves, and the
            // markup's root element must match this class, or loading fails. It runs first so that
            // the named elements and bindings exist before callers set any property.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("AlgoStrategyConfirm.xaml", UriKind.Relative));
        }

        /// <summary>
        /// 委託帳號
        /// </summary>
        public static readonly DependencyProperty AcctIDProperty =
            DependencyProperty.Register("AcctID", typeof(string), typeof(AlgoStrategyConfirm),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// These wrappers only forward to GetValue and SetValue. Bindings, styles and XAML write to
        /// the dependency property directly, so logic added to these accessors would not run for
        /// those updates.
        /// </summary>
        public string AcctID
        {
            // The cast from object cannot fail, because the registration fixes the type as string
            // and the default as null.
            get { return (string)GetValue(AcctIDProperty); }
            set { SetValue(AcctIDProperty, value); }
        }
        /// <summary>
        /// The event uses the project's PropertyChangedHandler delegate, so subscribers get that
        /// signature and not the standard .NET PropertyChangedEventHandler.
        /// </summary>
        public event PropertyChangedHandler AcctIDChanged;

        /// <summary>
        /// 股票代號
        /// </summary>
        public static readonly DependencyProperty StkIDProperty =
            DependencyProperty.Register("StkID", typeof(string), typeof(AlgoStrategyConfirm),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public string StkID
        {
            get { return (string)GetValue(StkIDProperty); }
            set { SetValue(StkIDProperty, value); }
        }
        public event PropertyChangedHandler StkIDChanged;

        /// <summary>
        /// 開始時間
        /// </summary>
        public static readonly DependencyProperty StartTimeProperty =
            DependencyProperty.Register("StartTime", typeof(string), typeof(AlgoStrategyConfirm),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Both times are kept as plain strings and are never parsed here, so their format is
        /// whatever the binding source supplies.
        /// </summary>
        public string StartTime
        {
            get { return (string)GetValue(StartTimeProperty); }
            set { SetValue(StartTimeProperty, value); }
        }
        public event PropertyChangedHandler StartTimeChanged;

        /// <summary>
        /// 結束時間
        /// </summary>
        public static readonly DependencyProperty EndTimeProperty =
            DependencyProperty.Register("EndTime", typeof(string), typeof(AlgoStrategyConfirm),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public string EndTime
        {
            get { return (string)GetValue(EndTimeProperty); }
            set { SetValue(EndTimeProperty, value); }
        }
        public event PropertyChangedHandler EndTimeChanged;

        /// <summary>
        /// 委託數量
        /// </summary>
        public static readonly DependencyProperty OrderQtyProperty =
            DependencyProperty.Register("OrderQty", typeof(long), typeof(AlgoStrategyConfirm),
            new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// The default must be written 0L. A plain 0 would be boxed as an int, and Register throws
        /// when the default value's type differs from the registered long.
        /// </summary>
        public long OrderQty
        {
            get { return (long)GetValue(OrderQtyProperty); }
            set { SetValue(OrderQtyProperty, value); }
        }
        public event PropertyChangedHandler OrderQtyChanged;

        /// <summary>
        /// 委託價格
        /// </summary>
        public static readonly DependencyProperty OrderPriceProperty =
            DependencyProperty.Register("OrderPrice", typeof(string), typeof(AlgoStrategyConfirm),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// The price is a string that defaults to null, so an unset price shows as empty rather
        /// than as 0.
        /// </summary>
        public string OrderPrice
        {
            get { return (string)GetValue(OrderPriceProperty); }
            set { SetValue(OrderPriceProperty, value); }
        }
        public event PropertyChangedHandler OrderPriceChanged;

        /// <summary>
        /// 買賣別
        /// </summary>
        public static readonly DependencyProperty BSTypeProperty =
            DependencyProperty.Register("BSType", typeof(char), typeof(AlgoStrategyConfirm),
            new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// The default ' ' is a char literal for the same type-matching reason as 0L. A blank side
        /// means no buy or sell value has been bound yet.
        /// </summary>
        public char BSType
        {
            get { return (char)GetValue(BSTypeProperty); }
            set { SetValue(BSTypeProperty, value); }
        }
        public event PropertyChangedHandler BSTypeChanged;

        /// <summary>
        /// 間隔時間
        /// </summary>
        public static readonly DependencyProperty IntervalProperty =
            DependencyProperty.Register("Interval", typeof(int), typeof(AlgoStrategyConfirm),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// The interval defaults to 0, and nothing in this class gives it a unit or a range.
        /// </summary>
        public int Interval
        {
            get { return (int)GetValue(IntervalProperty); }
            set { SetValue(IntervalProperty, value); }
        }
    }
}
