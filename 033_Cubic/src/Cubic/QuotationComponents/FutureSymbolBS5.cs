/*
 * A WPF quotation view that loads its XAML, resolves SymbolID to a symbol and subscribes to its
 * close price, trading status and five levels of buy and sell prices and quantities through a
 * SubscribeProxy. On the first activation it starts listening for SymbolID changes, and each
 * switch to a different known symbol drops the old subscription and starts a new one. Market
 * status events from the quotation center set the four rate lengths to one star once the current
 * symbol's market opens. Triggers that would set SymbolID to a known non-future symbol are
 * dropped, and disposing releases the proxy and the market event handler.
 */
using Cubic.Business;
using Cubic.Quotation;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Cubic.QuotationComponents
{
	/// <summary>
	/// FutureSymbolBS5.xaml 的交互逻辑
	/// </summary>
	public class FutureSymbolBS5 : WindowBase
	{
		#region public DependencyProperty

		// 注册一个Dependency Property给外部调用
		public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID", typeof(string), typeof(FutureSymbolBS5), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
		[AutoTrigger("SymbolID")]
		public string SymbolID
		{
			get { return (string) GetValue(SymbolIDProperty); }
			set { SetValue(SymbolIDProperty, value); }
		}
		public event PropertyChangedHandler SymbolIDChanged;
		public static readonly DependencyProperty SymbolProperty = DependencyProperty.Register("Symbol", typeof(SymbolBase), typeof(FutureSymbolBS5), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
		public SymbolBase Symbol
		{
			get { return (SymbolBase) GetValue(SymbolProperty); }
			set { SetValue(SymbolProperty, value); }
		}
		public event PropertyChangedHandler SymbolChanged;

		/// <summary>
		/// The four rate lengths start at zero star and are set only by the market status handler,
		/// which never sets them back.
		/// </summary>
		public static readonly DependencyProperty OpenRateProperty = DependencyProperty.Register("OpenRate", typeof(GridLength), typeof(FutureSymbolBS5), new FrameworkPropertyMetadata(new GridLength(0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
		public GridLength OpenRate
		{
			get { return (GridLength) GetValue(OpenRateProperty); }
			set { SetValue(OpenRateProperty, value); }
		}
		public event PropertyChangedHandler OpenRateChanged;

		public static readonly DependencyProperty CloseRateProperty = DependencyProperty.Register("CloseRate", typeof(GridLength), typeof(FutureSymbolBS5), new FrameworkPropertyMetadata(new GridLength(0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
		public GridLength CloseRate
		{
			get { return (GridLength) GetValue(CloseRateProperty); }
			set { SetValue(CloseRateProperty, value); }
		}
		public event PropertyChangedHandler CloseRateChanged;

		public static readonly DependencyProperty InnerRateProperty = DependencyProperty.Register("InnerRate", typeof(GridLength), typeof(FutureSymbolBS5), new FrameworkPropertyMetadata(new GridLength(0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
		public GridLength InnerRate
		{
			get { return (GridLength) GetValue(InnerRateProperty); }
			set { SetValue(InnerRateProperty, value); }
		}
		public event PropertyChangedHandler InnerRateChanged;

		public static readonly DependencyProperty OuterRateProperty = DependencyProperty.Register("OuterRate", typeof(GridLength), typeof(FutureSymbolBS5), new FrameworkPropertyMetadata(new GridLength(0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
		public GridLength OuterRate
		{
			get { return (GridLength) GetValue(OuterRateProperty); }
			set { SetValue(OuterRateProperty, value); }
		}
		public event PropertyChangedHandler OuterRateChanged;
		#endregion

		#region private Field
		private static SymbolField[] SubscribeFields =
		{
			SymbolField.ClosePrice,
			SymbolField.TradingPhaseStatus,
			SymbolField.TradeStatus,
			SymbolField.AccountDate,
			SymbolField.AccountDate,
			SymbolField.BuyPrice1,
			SymbolField.BuyPrice2,
			SymbolField.BuyPrice3,
			SymbolField.BuyPrice4,
			SymbolField.BuyPrice5,
			SymbolField.BuyQty1,
			SymbolField.BuyQty2,
			SymbolField.BuyQty3,
			SymbolField.BuyQty4,
			SymbolField.BuyQty5,
			SymbolField.SellPrice1,
			SymbolField.SellPrice2,
			SymbolField.SellPrice3,
			SymbolField.SellPrice4,
			SymbolField.SellPrice5,
			SymbolField.SellQty1,
			SymbolField.SellQty2,
			SymbolField.SellQty3,
			SymbolField.SellQty4,
			SymbolField.SellQty5,
		};


		/// <summary>
		/// Each view instance gets its own proxy, built over the shared static field list.
		/// </summary>
		private SubscribeProxy SP = new SubscribeProxy(SubscribeFields);
		#endregion

		#region 构造函数

		public FutureSymbolBS5()
		{
			Application.LoadComponent(this, XamlHelper.GetRelativeUri("FutureSymbolBS5.xaml", UriKind.Relative));
			// This handler is attached to the quotation center for the view's whole life and is
			// removed only in OnDispose.
			QuotationCenter.QuotCenter.MarketStatusChangedEvent += Market_MarketStatusChangedEvent;
		}
		/// <summary>
		/// 当视图第一次被激活时调用
		/// </summary>
		protected override void OnFirstActived()
		{
			base.OnFirstActived();
			// The handler is attached first and then called once, so a SymbolID set before
			// activation is applied right away.
			SymbolIDChanged += FutureSymbolBS5_SymbolIDChanged;
			FutureSymbolBS5_SymbolIDChanged();

		}
		#endregion
		#region 合约切换的情况

		private void FutureSymbolBS5_SymbolIDChanged()
		{
			var symbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
			// If the ID does not resolve, or it names the symbol already shown, nothing changes
			// and the existing subscription is kept.
			if(symbol != null && symbol != Symbol)
			{
				// The old subscriptions are removed before Symbol is replaced, so updates for the
				// previous symbol stop.
				SP.UnSubscribeAll();
				Symbol = symbol;
				// Both callbacks are set before SubscribeAsync, so the first data and later pushes
				// all reach SP_Update.
				SP.Init = SP_Update;
				SP.Update = SP_Update;
				SP.SubscribeAsync(Symbol);
				// The view is refreshed at once from the symbol's current state, without waiting
				// for the async subscription.
				UpdateSymbolCallBack(Symbol);
			}
		}

		#endregion

		#region 触发事件

		void Market_MarketStatusChangedEvent(object sender, MarketStatusChangedArgs e)
		{
			// The event may arrive off the UI thread, and dependency properties have to be set on
			// the dispatcher thread; Invoke blocks until that is done.
			CommonDispatcher.Dispatcher.Invoke(new Action(() =>
			{
				// Only an Open status for the current symbol's own market changes the layout;
				// other markets and other statuses are ignored.
				if(Symbol != null && Symbol.Market == e.Market && e.Market.Status == MarketStatus.Open)
				{
						InnerRate = new GridLength(1, GridUnitType.Star);
						OuterRate = new GridLength(1, GridUnitType.Star);
						OpenRate = new GridLength(1, GridUnitType.Star); ;
						CloseRate = new GridLength(1, GridUnitType.Star); ;
				}
			}));
		}

		#endregion

		/// <summary>
		/// 初始化以及更新symbol行情时，刷新数据
		/// </summary>
		private void SP_Update(object sender, UpdateEventArgs e)
		{
			// If the sender is not a SymbolBase, the callback receives null.
			UpdateSymbolCallBack(sender as SymbolBase);
		}

		/// <summary>
		/// 订阅symbol的回调函数
		/// </summary>
		/// <param name="symbol">传入的symbol</param>
		private void UpdateSymbolCallBack(SymbolBase symbol)
		{

		}

		public override void OnTrigger(TriggerInfo source, string name, object value)
		{
			// Only non-null SymbolID triggers are checked; every other trigger goes straight to
			// the base.
			if(name == "SymbolID" && value != null)
			{
				var symbol = BusinessCenter.QuotationCenter.GetSymbol(value.ToString());
				// A known symbol that is not a future is dropped without calling the base, so
				// SymbolID keeps its value. An unknown ID still passes through.
				if(symbol != null && symbol.SymbolType != SymbolType.Future)
				{
					return;
				}
			}
			base.OnTrigger(source, name, value);
		}

		/// <summary>
		/// 释放资源
		/// </summary>
		public override void OnDispose()
		{
			base.OnDispose();
			// SP is set to null after disposal, so a second call to OnDispose skips it.
			if(SP != null && !SP.IsDisposed) { SP.Dispose(); SP = null; }
			// Detaching the handler stops the quotation center from keeping a reference to this
			// view and from calling into it.
			QuotationCenter.QuotCenter.MarketStatusChangedEvent -= Market_MarketStatusChangedEvent;
		}
	}
}
