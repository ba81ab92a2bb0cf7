/*
 * Provides a tick chart window whose own code only screens incoming triggers before the WindowBase
 * handling. SymbolId is tied to the "SymbolID" trigger name by its AutoTrigger attribute, and
 * OnTrigger decides which values of that trigger reach the base class. The decision uses the
 * virtual ChartSymbolType, so a subclass can accept another symbol kind while keeping the
 * blank-value rule. SymbolsSource is declared for binding but is not read anywhere in this class.
 */
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using Cubic.Account;
using Cubic.Account.Position;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.Wizard;
using Cubic.Connection;
using QUABETRO;
using Protocol;
using System;
using System.Collections.Generic;
using System.Windows;
using QuadeRia.Common.Config;
using QuadeRia.Common.Controls;
using System.Windows.Threading;
using Cubic.Business;
using System.Windows.Controls;

namespace Cubic.DiyComponents
{
    /// <summary>
    /// Tick chart panel. OnTrigger lets a SymbolID trigger through only for equity symbols (for
    /// IndexTickChart and DiyFutureTickChart, their ChartSymbolType) and ignores blank ones.
    /// </summary>
    public class StockTickChart : WindowBase
    {

        public static readonly DependencyProperty SymbolIdProperty = DependencyProperty.Register(
            "SymbolId", typeof(String), typeof(StockTickChart),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// The attribute names the same "SymbolID" trigger that OnTrigger screens, in OneWay mode.
        /// </summary>
        [AutoTrigger("SymbolID", AutoTriggerMode.OneWay)]
        public String SymbolId
        {
            get { return (string)GetValue(SymbolIdProperty); }
            set { SetValue(SymbolIdProperty, value); }
        }
        private PropertyChangedHandler m_propertyChangedHandlerSymbolId;
        public event Wizard.PropertyChangedHandler SymbolIdChanged
        {
            add
            {
                // Subscribing reads the current delegate, builds the combined one, and swaps it in
                // only if the field still holds what was read, retrying otherwise, so concurrent
                // add calls never lose a handler.
                Wizard.PropertyChangedHandler propertyChangedHandler = this.m_propertyChangedHandlerSymbolId;
                Wizard.PropertyChangedHandler comparand;
                do
                {
                    comparand = propertyChangedHandler;
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange<Wizard.PropertyChangedHandler>(ref this.m_propertyChangedHandlerSymbolId, (Wizard.PropertyChangedHandler)Delegate.Combine(comparand, value), comparand);
                }
                while (propertyChangedHandler != comparand);
            }
            remove
            {
                // Mirror of add using Delegate.Remove; removing a handler that is not in the list
                // leaves the delegate unchanged and the loop ends after one pass.
                Wizard.PropertyChangedHandler propertyChangedHandler = this.m_propertyChangedHandlerSymbolId;
                Wizard.PropertyChangedHandler comparand;
                do
                {
                    comparand = propertyChangedHandler;
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange<Wizard.PropertyChangedHandler>(ref this.m_propertyChangedHandlerSymbolId, (Wizard.PropertyChangedHandler)Delegate.Remove(comparand, value), comparand);
                }
                while (propertyChangedHandler != comparand);
            }
        }

        /// <summary>
        /// Sequence of symbols exposed for binding; this class neither reads nor writes it beyond
        /// its accessors.
        /// </summary>
        public static readonly DependencyProperty SymbolsSourceProperty = DependencyProperty.Register(
            "SymbolsSource", typeof(IEnumerable<SymbolBase>), typeof(StockTickChart),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public IEnumerable<SymbolBase> SymbolsSource
        {
            get { return (IEnumerable<SymbolBase>)GetValue(SymbolsSourceProperty); }
            set { SetValue(SymbolsSourceProperty, value); }
        }
        private PropertyChangedHandler m_propertyChangedHandlerSymbolsSource;
        public event Wizard.PropertyChangedHandler SymbolsSourceChanged
        {
            add
            {
                // Same compare-exchange subscription pattern as SymbolIdChanged.
                Wizard.PropertyChangedHandler propertyChangedHandler = this.m_propertyChangedHandlerSymbolsSource;
                Wizard.PropertyChangedHandler comparand;
                do
                {
                    comparand = propertyChangedHandler;
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange<Wizard.PropertyChangedHandler>(ref this.m_propertyChangedHandlerSymbolsSource, (Wizard.PropertyChangedHandler)Delegate.Combine(comparand, value), comparand);
                }
                while (propertyChangedHandler != comparand);
            }
            remove
            {
                Wizard.PropertyChangedHandler propertyChangedHandler = this.m_propertyChangedHandlerSymbolsSource;
                Wizard.PropertyChangedHandler comparand;
                do
                {
                    comparand = propertyChangedHandler;
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange<Wizard.PropertyChangedHandler>(ref this.m_propertyChangedHandlerSymbolsSource, (Wizard.PropertyChangedHandler)Delegate.Remove(comparand, value), comparand);
                }
                while (propertyChangedHandler != comparand);
            }
        }
       

        public StockTickChart()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("StockTickChart.xaml", UriKind.Relative));
            // Both checks end the constructor early, but nothing follows them, so loading the XAML
            // is the constructor's whole effect in every case.
            if (ViewHelper.IsInDesignMode)
            {
                return;
            }
            if (!ApplicaionHelper.IsInMainThread)
            {
                return;
            }
        }
        /// <summary>
        /// The kind of symbol whose SymbolID triggers pass.
        /// </summary>
        protected virtual SymbolType ChartSymbolType
        {
            // Overriding this changes only the type comparison in OnTrigger; the blank-value rule
            // stays the same.
            get { return SymbolType.Stock; }
        }
        /// <summary>
        /// Filters SymbolID triggers before the base handling. A blank value is dropped, and so is
        /// a symbol that resolves to another type than ChartSymbolType. A code that resolves to no symbol still passes.
        /// Other trigger names pass unchanged.
        /// </summary>
        public override void OnTrigger(TriggerInfo source, string name, object value)
        {
            if (name == "SymbolID")
            {
                // The "as string" cast turns a non-string value into null, so any non-string
                // SymbolID value is dropped here along with null, empty and whitespace values.
                if (string.IsNullOrWhiteSpace(value as string))
                {
                    //过滤触发只有录入版本录入前缀时传入空值请求固定显示栏位
                    return;
                }
            }
            // For SymbolID the value is by now a non-blank string, so this branch always runs for
            // that name.
            if (name == "SymbolID" && value != null)
            {
                // The lookup runs on every SymbolID trigger that reaches this point, before the
                // base class sees the value.
                var symbol = BusinessCenter.QuotationCenter.GetSymbol(value.ToString());
                if (symbol != null && symbol.SymbolType != ChartSymbolType)
                {
                    //过滤只有股票行情显示,股票以外的触发停止
                    return;
                }
       
            }
            base.OnTrigger(source, name, value);
        }
    }

}
