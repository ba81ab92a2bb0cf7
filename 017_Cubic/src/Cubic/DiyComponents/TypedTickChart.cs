using System;
using System.Windows;
using Cubic.Business;
using Cubic.Quotation;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace Cubic.DiyComponents
{
    /// <summary>
    /// 设计器的走势图组件（088 Component.cs）：StockTickChart 的视图，只让一种商品（指数、期货）的 SymbolID
    /// 触发通过，如 StockTickChart 只让股票通过。
    /// </summary>
    public abstract class TypedTickChart : WindowBase
    {
        public static readonly DependencyProperty SymbolIdProperty = DependencyProperty.Register(
            "SymbolId", typeof(String), typeof(TypedTickChart),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        private readonly SymbolType _symbolType;

        protected TypedTickChart(SymbolType symbolType)
        {
            _symbolType = symbolType;
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("StockTickChart.xaml", UriKind.Relative));
        }

        [AutoTrigger("SymbolID", AutoTriggerMode.OneWay)]
        public String SymbolId
        {
            get { return (string)GetValue(SymbolIdProperty); }
            set { SetValue(SymbolIdProperty, value); }
        }

        public event PropertyChangedHandler SymbolIdChanged;

        public override void OnTrigger(TriggerInfo source, string name, object value)
        {
            if (name == "SymbolID")
            {
                if (string.IsNullOrWhiteSpace(value as string))
                {
                    return;
                }
                var symbol = BusinessCenter.QuotationCenter.GetSymbol(value.ToString());
                if (symbol != null && symbol.SymbolType != _symbolType)
                {
                    return;
                }
            }
            base.OnTrigger(source, name, value);
        }
    }

    /// <summary>指数走势图。</summary>
    public class IndexTickChart : TypedTickChart
    {
        public IndexTickChart() : base(SymbolType.Index) { }
    }

    /// <summary>期货走势图。</summary>
    public class DiyFutureTickChart : TypedTickChart
    {
        public DiyFutureTickChart() : base(SymbolType.Future) { }
    }
}
