/*
 * Shows one symbol; the code only loads its XAML and exposes a bindable Symbol.
 */
using System;
using System.Windows;
using Cubic.Wizard;
using Cubic.Quotation;
using QuadeRia.Common.Helpers;

namespace Cubic.QuotationComponents
{
    /// <summary>
    /// SymbolCard.xaml 的交互逻辑
    /// </summary>
    public partial class SymbolCard : WindowBase
    {
        #region 构造函数

        /// <summary>
        /// Unlike SymbolBS5 there is no design-mode guard, subscription or disposal; the symbol
        /// must be supplied from outside.
        /// </summary>
        public SymbolCard()
        {
            //加载XAML相关的代码
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("SymbolCard.xaml", UriKind.Relative));
        }

        #endregion

        #region 成员 / Symbol

        public SymbolBase Symbol
        {
            get
            {
                return (SymbolBase)GetValue(SymbolProperty);
            }
            set
            {
                SetValue(SymbolProperty, value);
            }
        }

        /// <summary>
        /// Defaults to null and binds two-way unless a binding says otherwise.
        /// </summary>
        public static readonly DependencyProperty SymbolProperty = DependencyProperty.Register("Symbol", typeof(SymbolBase), typeof(SymbolCard), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public event PropertyChangedHandler SymbolChanged;

        #endregion
    }
}
