/*
 * Shows a symbol's price, chosen by property name, as a themed label that opens an order window on
 * double-click. The static constructor registers the Symbol, PricePath and QtyPath properties, and
 * the instance constructor wires the Loaded, Unloaded and double-click handlers. On Loaded the
 * label works out its buy, sell or knock area from PricePath and applies the matching category
 * from the user's configuration. It then binds its content and up/down flag to the symbol through
 * converters. The configuration's change events keep the area flag current until Unloaded detaches
 * the handler.
 */
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interactivity;
using System.Reflection;
using Windows = System.Windows;
using System.Windows.Interop;
using Cubic.Business;
using Cubic.Wizard;
using Cubic.Quotation;
using Cubic.Config;
using Cubic.Config.User;
using Cubic.Business.Converters;
namespace Cubic.QuotationComponents
{
    public class PriceLabel : Label
    { 
        public static readonly DependencyProperty SymbolProperty;
        public static readonly DependencyProperty PricePathProperty;
        public static readonly DependencyProperty QtyPathProperty;
        static PriceLabel()
        {
            SymbolProperty = DependencyProperty.Register("Symbol", typeof(SymbolBase),typeof(PriceLabel),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
            PricePathProperty = DependencyProperty.Register("PricePath", typeof(string), typeof(PriceLabel),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
            QtyPathProperty = DependencyProperty.Register("QtyPath", typeof(string), typeof(PriceLabel),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
            // The default style is keyed by this type, but Loaded later replaces it with the
            // UDFlagClickLabel resource.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PriceLabel),
            new FrameworkPropertyMetadata(typeof(PriceLabel)));
        }


        public PriceLabel()
        {
            this.Loaded += new RoutedEventHandler(PriceLabel_Loaded);
            this.Unloaded += new RoutedEventHandler(PriceLabel_Unloaded);
            this.MouseDoubleClick += PriceLabel_MouseDoubleClick;
        }
        /// <summary>
        /// The value of the property named by PricePath is read by reflection and converted to a
        /// double through its string form. For example, with PricePath "BuyPrice1" and a value of
        /// 12.5, the order window opens at 12.5 for the buy area. If the text does not parse,
        /// nothing happens.
        /// </summary>
        void PriceLabel_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (Symbol!=null)
            {
                PropertyInfo pi = typeof(SymbolBase).GetProperty(PricePath);
                object cv = pi.GetValue(Symbol, null);
                Double v;
                if (Double.TryParse(cv.ToString(), out v))
                {
                    var win = ViewHelper.TryFindParentWPF<WindowBase>(this);
                    OrderWindow.Show(Symbol.ServerCode, v, false, BSArea, win);
                }
            }
        }
        /// <summary>
        /// The user's sale-category settings, read in Loaded; their changes re-run SetAreaCategory.
        /// </summary>
        SaleCategory MyConfig;

        /// <summary>
        /// PricePath must be set before loading, since the area and every binding path derive from
        /// it. SetBSArea has to run before SetAreaCategory, which reads BSArea.
        /// </summary>
        void PriceLabel_Loaded(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(PricePath))
            {
                throw new Exception("未设置绑定属性");
            }
            SetBSArea();
            ConfigTool.GetNodeInUserConfig<SaleCategory>(out MyConfig);
            MyConfig.PropertyChanged += new PropertyChangedEventHandler(MyConfig_PropertyChanged);
            SetAreaCategory();

            // Each binding uses this control as its source with a path through Symbol, so
            // assigning a new Symbol re-evaluates the content. The converter receives the values
            // in the order price, optional quantity, then Symbol.BindingSource.
            MultiBinding priceStringMB = new MultiBinding();
            priceStringMB.Mode = System.Windows.Data.BindingMode.OneWay;
            priceStringMB.Converter = new ConverterPrice();
            Binding priceBinding = new Binding("Symbol." + PricePath);
            priceBinding.Mode = System.Windows.Data.BindingMode.OneWay;
            priceBinding.Source = this;
            priceBinding.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            Binding bindingSource = new Binding("Symbol.BindingSource");
            bindingSource.Mode = System.Windows.Data.BindingMode.OneWay;
            bindingSource.Source = this;
            bindingSource.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            // With no QtyPath the converter gets two values; otherwise the quantity sits between
            // price and BindingSource, giving three.
            if (string.IsNullOrWhiteSpace(QtyPath))
            {
                priceStringMB.Bindings.Add(priceBinding);
                priceStringMB.Bindings.Add(bindingSource);
            }
            else
            {
                Binding qtyBinding = new Binding("Symbol." + QtyPath);
                qtyBinding.Mode = System.Windows.Data.BindingMode.OneWay;
                qtyBinding.Source = this;
                qtyBinding.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
                priceStringMB.Bindings.Add(priceBinding);
                priceStringMB.Bindings.Add(qtyBinding);
                priceStringMB.Bindings.Add(bindingSource);
            }
            this.SetBinding(ContentControl.ContentProperty, priceStringMB);

            // The same price, optional quantity and BindingSource inputs drive a second converter
            // whose result becomes the up/down flag through ThemeHelper.UDFlagProperty.
            MultiBinding pricebindingMB = new MultiBinding();
            pricebindingMB.Mode = System.Windows.Data.BindingMode.OneWay;
            pricebindingMB.Converter = new ConverterPriceToColorFlag();
            Binding priceBinding2 = new Binding("Symbol." + PricePath);
            priceBinding2.Mode = System.Windows.Data.BindingMode.OneWay;
            priceBinding2.Source = this;
            priceBinding2.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            Binding bindingSource2 = new Binding("Symbol.BindingSource");
            bindingSource2.Mode = System.Windows.Data.BindingMode.OneWay;
            bindingSource2.Source = this;
            bindingSource2.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            if (string.IsNullOrWhiteSpace(QtyPath))
            {
                pricebindingMB.Bindings.Add(priceBinding2);
                pricebindingMB.Bindings.Add(bindingSource2);
            }
            else
            {
                Binding qtyBinding = new Binding("Symbol." + QtyPath);
                qtyBinding.Mode = System.Windows.Data.BindingMode.OneWay;
                qtyBinding.Source = this;
                qtyBinding.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;

                pricebindingMB.Bindings.Add(priceBinding2);
                pricebindingMB.Bindings.Add(qtyBinding);
                pricebindingMB.Bindings.Add(bindingSource2);
            }

            // A resource reference is used, so the style follows later changes to the
            // UDFlagClickLabel resource.
            this.SetResourceReference(StyleProperty, "UDFlagClickLabel");
            this.SetBinding(ThemeHelper.UDFlagProperty, pricebindingMB);
        }
        void MyConfig_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetAreaCategory();
        }
        /// <summary>
        /// MyConfig can still be null if Loaded never ran or threw first. Removing a freshly
        /// created delegate works because delegates compare equal by target and method.
        /// </summary>
        void PriceLabel_Unloaded(object sender, RoutedEventArgs e)
        {
            if (MyConfig != null)
            {
                MyConfig.PropertyChanged -= new PropertyChangedEventHandler(MyConfig_PropertyChanged);
            }
        }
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
        public string PricePath
        {
            get
            {
                return (string)GetValue(PricePathProperty);
            }
            set
            {
                SetValue(PricePathProperty, value);
            }
        }
        public string QtyPath
        {
            get
            {
                return (string)GetValue(QtyPathProperty);
            }
            set
            {
                SetValue(QtyPathProperty, value);
            }
        }

        /// <summary>
        /// Derived from PricePath in Loaded; it keeps the enum's default value until then.
        /// </summary>
        public BSArea BSArea { get; private set; }

        /// <summary>
        /// Only the exact name "KnockPrice" maps to the knock area, and any name starting with
        /// "BuyPrice", such as "BuyPrice3", maps to buy. Every other name, for example
        /// "SellPrice1", falls through to sell.
        /// </summary>
        void SetBSArea()
        {

            if (PricePath == "KnockPrice")
            {
                BSArea = Cubic.Business.BSArea.KnockArea;
            }
            else if (PricePath.StartsWith("BuyPrice"))
            {
                BSArea = Cubic.Business.BSArea.BuyArea;
            }
            else
            {
                BSArea = Cubic.Business.BSArea.SellArea;
            }
        }

        /// <summary>
        /// The category matching the current area is sent as a string to ThemeHelper.SetBSFlag.
        /// Nothing is set when no configuration has been loaded.
        /// </summary>
        void SetAreaCategory()
        {
            if (MyConfig != null)
            {
                if (BSArea == BSArea.BuyArea)
                {
                    ThemeHelper.SetBSFlag(this, MyConfig.BuyAreaCategory.ToString());
                }
                else if (BSArea == BSArea.SellArea)
                {
                    ThemeHelper.SetBSFlag(this, MyConfig.SellAreaCategory.ToString());
                }
                else if (BSArea == BSArea.KnockArea)
                {
                    ThemeHelper.SetBSFlag(this, MyConfig.KnockAreaCategory.ToString());
                }
            }
        }
    }
}
