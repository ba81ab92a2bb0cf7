/*
 * A chart window whose SymbolId is tied to the shared "SymbolID" trigger. It filters incoming
 * SymbolID triggers so that only usable option symbols reach the base handling. Other trigger
 * names pass through unchanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using Cubic.Wizard;
using Cubic.Quotation;
using QuadeRia.Common.Helpers;
using QuadeRia.Common;
using Cubic.Business;
using QuadeRia.Controls;

namespace Cubic.DiyComponents
{
    /// <summary>
    /// OptionTickChart.xaml 的交互逻辑
    /// </summary>
    public partial class OptionTickChart : WindowBase
    {
      
        public static readonly DependencyProperty SymbolIdProperty = DependencyProperty.Register("SymbolId", typeof(string), typeof(OptionTickChart),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// Linked two-way to the "SymbolID" trigger, whose incoming values are screened in
        /// OnTrigger.
        /// </summary>
        [AutoTrigger("SymbolID", AutoTriggerMode.TwoWay)]
        public string SymbolId
        {
            get { return (string)GetValue(SymbolIdProperty); }
            set { this.SetValue(SymbolIdProperty, value); }
        }
        public event PropertyChangedHandler SymbolIdChanged;

        public static readonly DependencyProperty SymbolsSourceProperty = DependencyProperty.Register("SymbolsSource", typeof(IEnumerable<SymbolBase>), typeof(OptionTickChart),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public IEnumerable<SymbolBase> SymbolsSource
        {
          get { return (IEnumerable<SymbolBase>)this.GetValue(SymbolsSourceProperty); }
          set { this.SetValue(SymbolsSourceProperty, value); }
        }

        public event PropertyChangedHandler SymbolsSourceChanged;


        public OptionTickChart()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("OptionTickChart.xaml", UriKind.Relative));

            // In the designer or off the main thread, construction stops after loading the XAML.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }
        }

        public override void OnTrigger(TriggerInfo source, string name, object value)
        {
            // Blank or null symbol IDs are dropped, so a cleared selection elsewhere does not
            // clear this chart.
            if (name == "SymbolID" && string.IsNullOrWhiteSpace(value as string))
            {
                return;
            }
            if (name == "SymbolID")
            {
                if (value != null)
                {
                    // Only a symbol that resolves and is not an option is rejected. An ID that
                    // GetSymbol cannot resolve still reaches base.OnTrigger. For example, a stock
                    // code is ignored, while an unknown code is passed on.
                    SymbolBase symbol = BusinessCenter.QuotationCenter.GetSymbol(value.ToString());
                    if (symbol != null)
                    {
                        if (symbol.SymbolType != SymbolType.Option)
                        {
                            return;
                        }
                    }
                }
            
            }
            base.OnTrigger(source, name, value);
        }
    }
}
