/*
 * Shows the strategies of a strategy package as rows of a data grid, one row per basic strategy,
 * each holding an exercise P&L value for every price in the package's price list, with one grid
 * column built at run time per price. OnFirstActived wires the handlers and does the first build;
 * a package change rebuilds rows, subscriptions and price columns, while an account change
 * recomputes values in place. One proxy reports knock price updates for the option legs and
 * recomputes the affected rows; a second watches the underlying of the first row's first leg and
 * flags rows whose exercise price is nearest its knock price. Row changes run under the
 * StrategyItems SyncRoot lock, and price updates are marshalled through CommonDispatcher.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Cubic.Account;
using Cubic.Connection;
using Cubic.Wizard;
using Cubic.Quotation;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using DataGrid = System.Windows.Controls.DataGrid;

namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
	public class StrategyDetailComponent : WindowBase
	{
		/// <summary>
		/// Binds two-way by default and is journaled; every change goes through
		/// DefaultPropertyChangedCallback.
		/// </summary>
		public static readonly DependencyProperty StrategyPackageProperty = DependencyProperty.Register(
			"StrategyPackage",
			typeof (StrategyPackage),
			typeof (StrategyDetailComponent),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

		public StrategyPackage StrategyPackage
		{
			get { return (StrategyPackage) GetValue(StrategyPackageProperty); }
			set { SetValue(StrategyPackageProperty, value); }
		}

		/// <summary>
		/// OnFirstActived attaches OnStrategyPackageChanged to this event.
		/// </summary>
		public event PropertyChangedHandler StrategyPackageChanged;

		public static readonly DependencyProperty SelectedBasicStrategyBaseProperty = DependencyProperty.Register(
			"SelectedBasicStrategyBase",
			typeof (BasicStrategyBase),
			typeof (StrategyDetailComponent),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

		public BasicStrategyBase SelectedBasicStrategyBase
		{
			get { return (BasicStrategyBase) GetValue(SelectedBasicStrategyBaseProperty); }
			set { SetValue(SelectedBasicStrategyBaseProperty, value); }
		}

		public event PropertyChangedHandler SelectedBasicStrategyBaseChanged;
		private StrategyItemVM _selectedStrategyItemVM;

		/// <summary>
		/// Setting this also sets SelectedBasicStrategyBase to the row's BasicStrategy, or to null
		/// when the row is null, so the two stay in step.
		/// </summary>
		public StrategyItemVM SelectedStrategyItemVM
		{
			get { return _selectedStrategyItemVM; }
			set
			{
				if (_selectedStrategyItemVM != value)
				{
					_selectedStrategyItemVM = value;
					OnSelectedStrategyItemVMChanged();
					OnPropertyChanged("SelectedStrategyItemVM");
				}
			}
		}

		private void OnSelectedStrategyItemVMChanged()
		{
			if (SelectedStrategyItemVM != null)
				SelectedBasicStrategyBase = SelectedStrategyItemVM.BasicStrategy;
			else
				SelectedBasicStrategyBase = null;
		}

		public static readonly DependencyProperty AccountInfoProperty = DependencyProperty.Register(
			"AccountInfo",
			typeof (AccountInfo),
			typeof (StrategyDetailComponent),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

		public AccountInfo AccountInfo
		{
			get { return (AccountInfo) GetValue(AccountInfoProperty); }
			set { SetValue(AccountInfoProperty, value); }
		}

		public event PropertyChangedHandler AccountInfoChanged;

		/// <summary>
		/// OnFirstActived replaces this initial collection before any handler is attached.
		/// </summary>
		private ObservableCollection<StrategyItemVM> _strategyItems = new ObservableCollection<StrategyItemVM>();

		public ObservableCollection<StrategyItemVM> StrategyItems
		{
			get { return _strategyItems; }
			set
			{
				if (_strategyItems != value)
				{
					_strategyItems = value;
					OnPropertyChanged("StrategyItems");
				}
			}
		}

		/// <summary>
		/// Carries the knock prices of every option leg in the current rows; basicProxy carries
		/// only LastSymbol, the underlying used for the equal-price flag.
		/// </summary>
		private SubscribeProxy _subscribeProxy = new SubscribeProxy(new[] { SymbolField.KnockPrice });
		/// <summary>
		/// Gathers the leg symbols of all rows during a rebuild and is cleared at the start of each
		/// rebuild.
		/// </summary>
		private List<SymbolBase> _symbols = new List<SymbolBase>();
		private SubscribeProxy basicProxy = new SubscribeProxy(new[] { SymbolField.KnockPrice });

		public StrategyDetailComponent()
		{
			Application.LoadComponent(this, XamlHelper.GetRelativeUri("BasicOptionStrategyComponents\\StrategyDetailComponent.xaml", UriKind.Relative));
		}

		/// <summary>
		/// The grid lookup must come before OnStrategyPackageChanged, because that call removes and
		/// adds columns on _datagGrid.
		/// </summary>
		protected override void OnFirstActived()
		{
			base.OnFirstActived();
			StrategyItems = new ObservableCollection<StrategyItemVM>();
			StrategyPackageChanged += OnStrategyPackageChanged;
			_subscribeProxy.Update = KnockPriceUpdated;
			basicProxy.Update += DestPriceUpdated;
			_datagGrid = this.GetElementByName<DataGrid>("DgStrategyDetail");
			AccountInfoChanged += OnAccountInfoChanged;
			OnStrategyPackageChanged();
		}

		/// <summary>
		/// Handles three cases: with no package or no account the rows are cleared; with a package
		/// but no rows yet a full rebuild runs; otherwise each row gets the new account and its
		/// Prices entries are recomputed without rebuilding rows or columns.
		/// </summary>
		private void OnAccountInfoChanged()
		{
			lock (((ICollection) StrategyItems).SyncRoot)
			{
				if (StrategyPackage == null || AccountInfo == null)
				{
					StrategyItems.Clear();
					SelectedStrategyItemVM = null;
					return;
				}

				if (StrategyItems.Count == 0 && StrategyPackage != null)
				{
					OnStrategyPackageChanged();
					return;
				}

				foreach (var strategyItemVM in StrategyItems)
				{
					strategyItemVM.BasicStrategy.SetAccount(AccountInfo);
					// The query only yields each PriceList element as a double, which is the key
					// into Prices.
					foreach (
						var item in
							from double item in StrategyPackage.PriceList
							let item1 = item
							select item1)
					{
						strategyItemVM.Prices[item] = strategyItemVM.BasicStrategy.GetExercisePnl(item);
					}
				}
			}
		}

		/// <summary>
		/// Runs the recompute synchronously on the dispatcher. Only rows with a leg whose
		/// OptionSymbol is the updated symbol are touched: with two rows where only the second
		/// holds that symbol, just the second row's prices are recomputed.
		/// </summary>
		private void KnockPriceUpdated(object o, UpdateEventArgs updateEventArgs)
		{
			var symbol = o as SymbolBase;
			if (symbol == null)
				return;

			CommonDispatcher.Dispatcher.Invoke(new Action(
				delegate
				{
					List<StrategyItemVM> changedStrategyItemVMList;

					lock (((ICollection) StrategyItems).SyncRoot)
					{
						// ToList takes the matching rows before they are updated.
						changedStrategyItemVMList =
							StrategyItems.Where(x => x.BasicStrategy.StrategyItems.Any(y => y.OptionSymbol == symbol)).ToList();

						foreach (var strategyItemVM in changedStrategyItemVMList)
						{
							foreach (
								var item in
									from double item in StrategyPackage.PriceList
									let item1 = item
									select item1)
							{
								strategyItemVM.Prices[item] = strategyItemVM.BasicStrategy.GetExercisePnl(item);
							}
						}
					}
				}));
		}

		/// <summary>
		/// The underlying currently subscribed on basicProxy; it stays null until SetEqualprice
		/// finds one.
		/// </summary>
		SymbolBase LastSymbol { get; set; }

		/// <summary>
		/// Updates from any symbol other than LastSymbol are dropped, so an underlying that has
		/// just been replaced no longer moves the flags.
		/// </summary>
		private void DestPriceUpdated(object o, UpdateEventArgs updateEventArgs)
		{
			var dest = o as SymbolBase;
			if (dest == null || dest != LastSymbol) return;
			CommonDispatcher.Dispatcher.Invoke(new Action(
				delegate
				{
					lock (((ICollection) StrategyItems).SyncRoot)
					{
						SetEqualprice(dest.KnockPrice);
					}
				}));
		}

		/// <summary>
		/// Drops the previous underlying subscription, takes the underlying of the first row's
		/// first leg, subscribes to it and applies its current knock price at once, so flags are
		/// set before the first update arrives.
		/// </summary>
		private void SetEqualprice()
		{
			basicProxy.UnSubscribe(LastSymbol);
			if (StrategyItems != null && StrategyItems.Count > 0)
			{
				StrategyItemVM strategyItemVm = StrategyItems.FirstOrDefault();
				if (strategyItemVm.StrategyItem1 == null && strategyItemVm.StrategyItem2 == null) return;
				if (strategyItemVm.StrategyItem1.OptionSymbol.BasicStk == null) return;
				LastSymbol = strategyItemVm.StrategyItem1.OptionSymbol.BasicStk;
				basicProxy.Subscribe(LastSymbol, Timeout.Short);
				SetEqualprice(LastSymbol.KnockPrice);
			}
		}

		/// <summary>
		/// 设置等价位变色
		/// </summary>
		private void SetEqualprice(double knockPrice)
		{
			// The first pass clears every flag and finds the exercise price closest to knockPrice;
			// the strict comparison keeps the earliest row on ties. Example: exercise prices 2.5,
			// 2.6 and 2.7 with knock price 2.62 give distances 0.12, 0.02 and 0.08, so 2.6 is
			// chosen.
			double temValue = Double.MaxValue;
			double temExePrice = 0;
			foreach (var strategyItemVM in StrategyItems)
			{
				if (strategyItemVM != null)
				{
					strategyItemVM.IsEqualPrice = false;
					if (Math.Abs(strategyItemVM.StrategyItem1.OptionSymbol.ExecPrice - knockPrice) < temValue)
					{
						temValue = Math.Abs(strategyItemVM.StrategyItem1.OptionSymbol.ExecPrice - knockPrice);
						temExePrice = strategyItemVM.StrategyItem1.OptionSymbol.ExecPrice;
					}
				}
			}

			// Every row whose exercise price matches the chosen one by Functions.Equal is flagged,
			// so several rows sharing that price are all marked.
			foreach (var model in StrategyItems)
			{
				if (model.StrategyItem1 != null && model.StrategyItem1.OptionSymbol != null && model.StrategyItem1.OptionSymbol.BasicStk != null
				    && Functions.Equal(model.StrategyItem1.OptionSymbol.ExecPrice, temExePrice))
				{
					model.IsEqualPrice = true;
				}
			}
		}

		/// <summary>
		/// Subscriptions and the symbol list are reset before taking the lock; rows are then
		/// rebuilt, subscribed asynchronously, the first row is selected and the equal-price flags
		/// are set.
		/// </summary>
		private void OnStrategyPackageChanged()
		{
			_subscribeProxy.UnSubscribeAll();
			_symbols.Clear();
			//需要锁住已经ui线程中的集合
			lock (((ICollection) StrategyItems).SyncRoot)
			{
				StrategyItems.Clear();
				SelectedStrategyItemVM = null;
				if (StrategyPackage == null || AccountInfo == null)
					return;
				foreach (BasicStrategyBase basicStrategy in StrategyPackage.BasicStrategyItems)
				{
					var strategyItemVM = new StrategyItemVM();
					strategyItemVM.BasicStrategy = basicStrategy;
					strategyItemVM.StrategyItem1 = basicStrategy.StrategyItems.FirstOrDefault();
					// The second leg is stored only when the strategy has exactly two legs.
					if (basicStrategy.StrategyItems.Count == 2)
						strategyItemVM.StrategyItem2 = basicStrategy.StrategyItems.LastOrDefault();
					// The account is set before GetExercisePnl is called for each price.
					strategyItemVM.BasicStrategy.SetAccount(AccountInfo);
					foreach (
						var item in
							from double item in StrategyPackage.PriceList
							let item1 = item
							select item1)
					{
						strategyItemVM.Prices[item] = strategyItemVM.BasicStrategy.GetExercisePnl(item);
					}

					StrategyItems.Add(strategyItemVM);
					_symbols.AddRange(basicStrategy.StrategyItems.Select(x => x.OptionSymbol as SymbolBase));
				}
				_subscribeProxy.SubscribeAsync(_symbols.ToArray(), null, 0);
				if (StrategyItems.Any()) SelectedStrategyItemVM = StrategyItems.FirstOrDefault();
				SetEqualprice();
			}

			// Keeps the first five columns and removes all later ones, so price columns from an
			// earlier package do not pile up.
			while (_datagGrid.Columns.Count > 5)
			{
				_datagGrid.Columns.RemoveAt(5);
			}
			foreach (var item in from double item in this.StrategyPackage.PriceList
			                     let item1 = item
			                     select item1)
			{
				// Each column shows one price: the header is the price and the cell binds to
				// Prices at that price's text form.
				var pnlymnlColumn = new DataGridTemplateColumn();
				pnlymnlColumn.Header = item;
				pnlymnlColumn.MinWidth = 60;
				pnlymnlColumn.CellTemplate = GetPriceDt(item.ToString());
				_datagGrid.Columns.Add(pnlymnlColumn);
			}
		}

		/// <summary>
		/// Each proxy is unsubscribed before it is disposed, and its field is set to null so a
		/// later call skips it.
		/// </summary>
		public override void OnDispose()
		{
			base.OnDispose();
			if (_subscribeProxy != null && !_subscribeProxy.IsDisposed)
			{
				_subscribeProxy.UnSubscribeAll();
				_subscribeProxy.Dispose();
				_subscribeProxy = null;
			}
			if (basicProxy != null && !basicProxy.IsDisposed)
			{
				basicProxy.UnSubscribe(LastSymbol);
				basicProxy.Dispose();
				basicProxy = null;
			}
		}

		private DataGrid _datagGrid;

		/// <summary>
		/// Builds the XAML text of a cell template whose Label binds both its content, formatted
		/// with N0, and its up/down flag to Prices[bindingStr], then parses it with XamlReader into
		/// a DataTemplate.
		/// </summary>
		private DataTemplate GetPriceDt(string bindingStr)
		{
			string dataTemplateStr =
				"<DataTemplate " +
				" xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' " +
				" xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' " +
				" xmlns:commonComponents='http://www.torvalix.com/GUI/Components' " +
				" xmlns:common='http://www.torvalix.com/GUI/Common' " +
				" xmlns:Wizard='http://www.torvalix.com/GUI/Wizard' " +
				" xmlns:business='http://www.torvalix.com/GUI/Business' " +
				" DataType=\"{x:Type DataGridCell}\">" +
				"<Label Style=\"{DynamicResource UDFlagLabel}\" HorizontalContentAlignment=\"Right\" VerticalContentAlignment=\"Center\" Wizard:ThemeHelper.UDFlag=\"{Binding Prices[" + bindingStr + "],Mode=OneWay,Converter={business:ConverterUDFlag}}\" Content=\"{Binding Prices[" + bindingStr + "],Converter={common:ConverterAmountToString},ConverterParameter=N0}\"></Label>" +
				"</DataTemplate>";
			System.IO.StringReader stringReader = new System.IO.StringReader(dataTemplateStr);
			System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(stringReader);
			return (DataTemplate) System.Windows.Markup.XamlReader.Load(xmlReader);
		}
	}
}
