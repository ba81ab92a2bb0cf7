/*
 * Tracks one symbol by its ID and keeps live quotation fields subscribed for it and, when it has
 * one, its BasicStk. On first activation the window hooks its own SymbolIDChanged event, resolves
 * the current ID once, and copies the display settings held by the quotation center. Each newly
 * resolved symbol replaces the whole subscription set. OnDispose releases the subscription proxy.
 */
using QuadeRia.Common.Helpers;
using Cubic.Connection;
using Cubic.Quotation;
using Cubic.Business;
using Cubic.Wizard;
using System;
using System.Collections.Generic;
using System.Windows;
using Cubic.CommonComponents;

namespace Cubic.QuotationComponents
{
    /// <summary>
    /// 配置权证列Component
    /// </summary>
    public class OptionComponent : WindowBase
    {
        /// <summary>
        /// Like Symbol and OptionSetting, this binds two-way by default, is journaled and uses
        /// DefaultPropertyChangedCallback.
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID", typeof(string), typeof(OptionComponent),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public string SymbolID
        {
            set { SetValue(SymbolIDProperty, value); }
            get { return (string)GetValue(SymbolIDProperty); }
        }
        public event PropertyChangedHandler SymbolIDChanged;

        public static readonly DependencyProperty SymbolProperty = DependencyProperty.Register("Symbol", typeof(SymbolBase), typeof(OptionComponent),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public SymbolBase Symbol
        {
            set { SetValue(SymbolProperty, value); }
            get { return (SymbolBase)GetValue(SymbolProperty); }
        }
        public event PropertyChangedHandler SymbolChanged;

        public static readonly DependencyProperty OptionSettingProperty = DependencyProperty.Register("OptionSetting", typeof(OptionSetting), typeof(OptionComponent),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// 配置权证列设置
        /// </summary>
        public OptionSetting OptionSetting
        {
            set { SetValue(OptionSettingProperty, value); }
            get { return (OptionSetting)GetValue(OptionSettingProperty); }
        }

        /// <summary>
        /// Static, so every instance requests the same fields for each symbol it subscribes.
        /// </summary>
        private static readonly SymbolField[] SubscribeFields = new SymbolField[] { SymbolField.KnockPrice, SymbolField.ClosePrice, SymbolField.PreOpenPosition, SymbolField.OpenPrice, SymbolField.Diff, SymbolField.DiffRate, SymbolField.TotalKnockQty, SymbolField.OpenPosition, SymbolField.KnockQty, SymbolField.BuyPrice1, SymbolField.BuyQty1 };
        /// <summary>
        /// Each instance has its own proxy, which OnDispose disposes and sets to null.
        /// </summary>
        private SubscribeProxy SP = new SubscribeProxy(SubscribeFields);

        public OptionComponent()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("OptionComponent.xaml", UriKind.Relative));
        }

        /// <summary>
        /// The lookup result is cast to CNOSymbol, so an ID that is unknown or names another symbol
        /// type takes the clearing branch. An ID that resolves to the symbol already held changes
        /// nothing.
        /// </summary>
        void OptionComponent_SymbolIDChanged()
        {
            var option = BusinessCenter.QuotationCenter.GetSymbol(SymbolID) as CNOSymbol;
            if (option != null && option != Symbol)
            {
                this.Symbol = option;  //不用赋值在PropertyChanged里，因为可能Subscribe不成功，则就一直不会有值
                // Old subscriptions are dropped first, so updates for the previous symbol stop
                // before the new set is requested.
                SP.UnSubscribeAll();
                // Capacity 2 covers the symbol plus its optional BasicStk.
                var symbols = new List<SymbolBase>(2) { option };
                if (option.BasicStk != null)
                    symbols.Add(option.BasicStk);
                SP.SubscribeAsync(symbols);
            }
            if (option == null)
            {
                SP.UnSubscribeAll();
                this.Symbol = null;
            }
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // The handler is attached before the direct call, so later ID changes are handled as
            // well as the ID already set.
            SymbolIDChanged += OptionComponent_SymbolIDChanged;
            OptionComponent_SymbolIDChanged();
            this.OptionSetting = QuotationCenter.QuotCenter.OptionSetting;
        }

        public override void OnDispose()
        {
            base.OnDispose();
            // The IsDisposed check and the null assignment keep a second OnDispose call from
            // disposing the proxy again.
            if (SP != null && !SP.IsDisposed)
            {
                SP.Dispose();
                SP = null;
            }
        }
    }
}
