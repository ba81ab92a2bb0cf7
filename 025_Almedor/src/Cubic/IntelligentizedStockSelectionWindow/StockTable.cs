/*
 * A WPF window for a table of stocks. Its constructor loads StockTable.xaml and then reads a
 * SaleCategory from the repository. The window exposes five command properties for callers or
 * bindings to fill, along with bindable data properties: the Stocks collection, three area flag
 * characters and an accuracy column label. The three flags are copied from the SaleCategory at
 * startup and copied again whenever that object raises PropertyChanged. OnDispose removes the
 * subscription.
 */
using QuadeRia.Common.Helpers;
using Cubic.Config.User;
using Cubic.IntelligentizedStockSelectionWindow.Repositories;
using Cubic.Wizard;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace Cubic.IntelligentizedStockSelectionWindow
{
    public class StockTable : WindowBase
    {
        #region Command
        #region Show Tech Analysis command
        /// <summary>
        /// Every command property here registers a null default and uses
        /// ControlBase.DefaultControlCommandChangedCallback as its change callback; the window
        /// creates none of the commands itself.
        /// </summary>
        public static readonly DependencyProperty ShowTechAnalysisCommandProperty = DependencyProperty.Register("ShowTechAnalysisCommand", typeof(ICommand), typeof(StockTable),
                                                                                                  new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public ICommand ShowTechAnalysisCommand
        {
            get { return (ICommand)GetValue(ShowTechAnalysisCommandProperty); }
            set { SetValue(ShowTechAnalysisCommandProperty, value); }
        }
        #endregion
        #region SimpleOrderUsingKnockPriceCommand
        /// <summary>
        /// This is the same pattern as the tech-analysis command; only the registered name and the
        /// owning wrapper differ.
        /// </summary>
        public static readonly DependencyProperty SimpleOrderUsingKnockPriceCommandProperty = DependencyProperty.Register("SimpleOrderUsingKnockPriceCommand", typeof(ICommand), typeof(StockTable),
                                                                                                  new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public ICommand SimpleOrderUsingKnockPriceCommand
        {
            get { return (ICommand)GetValue(SimpleOrderUsingKnockPriceCommandProperty); }
            set { SetValue(SimpleOrderUsingKnockPriceCommandProperty, value); }
        }
        #endregion
        #region Simple order using buy price command
        public static readonly DependencyProperty SimpleOrderUsingBuyPriceCommandProperty = DependencyProperty.Register("SimpleOrderUsingBuyPriceCommand", typeof(ICommand), typeof(StockTable),
                                                                                                  new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public ICommand SimpleOrderUsingBuyPriceCommand
        {
            get { return (ICommand)GetValue(SimpleOrderUsingBuyPriceCommandProperty); }
            set { SetValue(SimpleOrderUsingBuyPriceCommandProperty, value); }
        }
        #endregion
        #region Simple order using sell price command
        public static readonly DependencyProperty SimpleOrderUsingSellPriceCommandProperty = DependencyProperty.Register("SimpleOrderUsingSellPriceCommand", typeof(ICommand), typeof(StockTable),
                                                                                                  new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public ICommand SimpleOrderUsingSellPriceCommand
        {
            get { return (ICommand)GetValue(SimpleOrderUsingSellPriceCommandProperty); }
            set { SetValue(SimpleOrderUsingSellPriceCommandProperty, value); }
        }
        #endregion
        #region Export Simple Command
        /// <summary>
        /// The registered name "ExportSampleCommand" matches the CLR wrapper below, which bindings
        /// rely on when resolving the property.
        /// </summary>
        public static readonly DependencyProperty ExportSampleCommandProperty =
            DependencyProperty.Register("ExportSampleCommand", typeof(ICommand), typeof(StockTable)
            , new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public ICommand ExportSampleCommand
        {
            get { return (ICommand)GetValue(ExportSampleCommandProperty); }
            set { SetValue(ExportSampleCommandProperty, value); }
        }
        #endregion
        #endregion

        #region Data
        #region Stocks
        
        /// <summary>
        /// The default is null, so Stocks stays empty until it is bound or set. Bindings call
        /// SetValue directly and skip the wrapper, so any reaction to a change belongs in the
        /// metadata callback, not in the setter.
        /// </summary>
        public static readonly DependencyProperty StocksProperty = DependencyProperty.Register("Stocks", typeof(ObservableCollection<Models.Stock>), typeof(StockTable),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public ObservableCollection<Models.Stock> Stocks
        {
            get
            {
                return (ObservableCollection<Models.Stock>)GetValue(StocksProperty);
            }
            set
            {
                SetValue(StocksProperty, value);
            }
        }

        public event PropertyChangedHandler StocksChanged;
        #endregion
        #region BuyAreaFlag
        /// <summary>
        /// 买区指数
        /// </summary>
        public static readonly DependencyProperty BuyAreaFlagProperty = DependencyProperty.Register("BuyAreaFlag", typeof(char), typeof(StockTable),
            new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Holds the space character from its registration default until Init copies
        /// BuyAreaCategory from the sale category.
        /// </summary>
        public char BuyAreaFlag
        {
            get
            {
                return (char)GetValue(BuyAreaFlagProperty);
            }
            set
            {
                SetValue(BuyAreaFlagProperty, value);
            }
        }

        public event PropertyChangedHandler BuyAreaFlagChanged;
        #endregion
        #region SellAreaFlag
        /// <summary>
        /// 卖区指数
        /// </summary>
        public static readonly DependencyProperty SellAreaFlagProperty = DependencyProperty.Register("SellAreaFlag", typeof(char), typeof(StockTable),
            new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Like BuyAreaFlag, this stays a space until it is filled from SellAreaCategory.
        /// </summary>
        public char SellAreaFlag
        {
            get
            {
                return (char)GetValue(SellAreaFlagProperty);
            }
            set
            {
                SetValue(SellAreaFlagProperty, value);
            }
        }

        public event PropertyChangedHandler SellAreaFlagChanged;
        #endregion
        #region KnockAreaFlag
        /// <summary>
        /// 成区指数
        /// </summary>
        public static readonly DependencyProperty KnockAreaFlagProperty = DependencyProperty.Register("KnockAreaFlag", typeof(char), typeof(StockTable),
            new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Like BuyAreaFlag, this stays a space until it is filled from KnockAreaCategory.
        /// </summary>
        public char KnockAreaFlag
        {
            get
            {
                return (char)GetValue(KnockAreaFlagProperty);
            }
            set
            {
                SetValue(KnockAreaFlagProperty, value);
            }
        }

        public event PropertyChangedHandler KnockAreaFlagChanged;
        #endregion
        #region AccuracyPropertyName
        /// <summary>
        /// It defaults to the literal given in the registration and binds two-way, so the label can
        /// be replaced from markup or by its owner.
        /// </summary>
        public static readonly DependencyProperty AccuracyPropertyNameProperty = DependencyProperty.Register("AccuracyPropertyName", typeof(string), typeof(StockTable),
            new FrameworkPropertyMetadata("匹配度", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public string AccuracyPropertyName
        {
            get
            {
                return (string)GetValue(AccuracyPropertyNameProperty);
            }
            set
            {
                SetValue(AccuracyPropertyNameProperty, value);
            }
        }

        public event PropertyChangedHandler AccuracyPropertyNameChanged;
        #endregion
        #endregion
        #region SaleCategory
        
        /// <summary>
        /// This stays null when the repository returns no sale category. It is kept as a field so
        /// that OnDispose can detach the same handler it attached.
        /// </summary>
        private SaleCategory _saleCategory;

        #region Init
        /// <summary>
        /// The XAML is loaded before Init, so any values the markup sets on the flag properties
        /// cannot overwrite the ones Init assigns afterward.
        /// </summary>
        public StockTable()
        {
            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("StockTable.xaml", UriKind.Relative));
            Init();
        }

        private void Init()
        {
            // Every StockTable instance asks the factory for a repository and reads its own sale
            // category.
            var repository = RepositoryFactory.GetRepository();

            _saleCategory = repository.GetSaleCategory();

            // Without a sale category, the three flags keep their space defaults and no handler is
            // attached, so they never update.
            if (_saleCategory != null)
            {
                BuyAreaFlag = _saleCategory.BuyAreaCategory;
                SellAreaFlag = _saleCategory.SellAreaCategory;
                KnockAreaFlag = _saleCategory.KnockAreaCategory;

                // The handler holds a reference to this window, so the sale category keeps the
                // window reachable until OnDispose detaches it.
                _saleCategory.PropertyChanged += _saleCategory_PropertyChanged;
            }
        }
        #endregion
        #region Dispose
        /// <summary>
        /// The null check mirrors Init: a window that never subscribed has nothing to detach.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();

            if (_saleCategory != null)
            {
                _saleCategory.PropertyChanged -= _saleCategory_PropertyChanged;
            }
        }
        #endregion
        
        #region _saleCategory_PropertyChanged
        /// <summary>
        /// Ignores e.PropertyName and copies all three categories on any change. For example, if
        /// only SellAreaCategory changes, BuyAreaFlag and KnockAreaFlag get their current values
        /// again, and WPF raises no change for an equal value. Because it calls SetValue, the event
        /// must be raised on the window's UI thread.
        /// </summary>
        private void _saleCategory_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The field is set once in Init and is never cleared, so this check only repeats the
            // guard used there.
            if (_saleCategory != null)
            {
                BuyAreaFlag = _saleCategory.BuyAreaCategory;
                SellAreaFlag = _saleCategory.SellAreaCategory;
                KnockAreaFlag = _saleCategory.KnockAreaCategory;
            }
        }
        #endregion
        #endregion
    }
}
