/*
 * General test window with a bound Output text property and a symbol filter delegate that accepts
 * only symbols of type "A3". TestCommand calls the private test method.
 */
using System;
using System.Collections.Generic;

using System.Windows.Controls;
using QuadeRia.Common;
using System.Windows;
using Cubic.Wizard;
using System.Threading;
using Cubic.GlobalInfo;
using Cubic.Business;
using Cubic.Quotation;
using QuadeRia.Common.Helpers;

namespace Cubic.TestWindow
{
    /// <summary>
    /// 通用测试namespace
    /// </summary>
    public class CommonTest : WindowBase
    {
        #region 成员

        /// <summary>
        /// 测试结果的定义
        /// </summary>
        public static readonly DependencyProperty OutputProperty =
           DependencyProperty.Register("Output", typeof(string), typeof(CommonTest),
                                       new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                        ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 测试结果
        /// </summary>
        public string Output
        {
            // Binds two-way by default and starts as null.
            get { return (string)GetValue(OutputProperty); }
            set { this.SetValue(OutputProperty, value); }
        }
        private PropertyChangedHandler mOutputChanged;
        /// <summary>
        /// OutputChanged
        /// </summary>
        public event PropertyChangedHandler OutputChanged
        {
            // Same compare-and-swap loop as the other events: the new list is stored only if no
            // other thread changed the field in between.
            add
            {
                PropertyChangedHandler h, nh;
                h = mOutputChanged;
                do
                {
                    nh = h;
                    PropertyChangedHandler eh = (PropertyChangedHandler)Delegate.Combine(nh, value);
                    h = System.Threading.Interlocked.CompareExchange(ref mOutputChanged, eh, nh);
                } while (h != nh);
            }
            remove
            {
                PropertyChangedHandler h, nh;
                h = mOutputChanged;
                do
                {
                    nh = h;
                    PropertyChangedHandler eh = (PropertyChangedHandler)Delegate.Remove(nh, value);
                    h = System.Threading.Interlocked.CompareExchange(ref mOutputChanged, eh, nh);
                } while (h != nh);
            }
        }
        /// <summary>
        /// Exposed as a delegate so the XAML can pass the filter to a control; the private setter
        /// raises no change notification.
        /// </summary>
        public Func<SymbolBase, bool> SymbolFilter
        {
            get;private set;
        }
        #endregion

        #region 构造函数和析构函数
        public CommonTest()
        {
            // Assigned before LoadComponent, so bindings evaluated while the XAML loads already
            // see the filter rather than null.
            this.SymbolFilter = this.Filter;
            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("CommonTest.xaml", UriKind.Relative));
        }
        #endregion


        private bool Filter(SymbolBase sb)
        {
            // Null symbols are rejected first, so sb.Type is never read on a null reference.
            return sb != null && sb.Type == "A3";
        }

        #region 函数

        private void test()
        {
            return;
        }



        #endregion

        #region 命令

        public IControlCommand TestCommand
        {
            get
            {
                // Each read of the property returns a new command that ignores its argument and
                // calls test.
                return new ControlCommand((cc) =>
                {
                    test();
                    return;
                });
            }
        }


        #endregion

    }
}
