/*
 * Shows a WPF order window for one underlying code. It reports four counts: shares held in a
 * linked stock account, shares frozen for cover, the covered quantity used by option positions on
 * that underlying, and the difference between the last two. It can then send an order built from
 * the chosen direction and amount. On first activation it reads an account id and toolbar text
 * from Parameters, builds a product filter, subscribes to position changes on the option account
 * (AcctID) and its attached stock account (SAcctID), and fills the counts. The symbol handler,
 * account handler and position handler each recompute the same counts the same way. OrderCommand
 * validates input before SendOrder builds the order, and OnDispose drops both position
 * subscriptions.
 */
using Cubic.Account;
using Cubic.Account.Position;
using Cubic.Business;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.TradeComponents;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Animation;
namespace Cubic.OptionTradeWindow
{
	/// <summary>
	/// Inputs and computed counts are all dependency properties. The counts are recalculated from
	/// account positions whenever the symbol, the account or a position changes.
	/// </summary>
	public class FrozenOrder : WindowBase
	{
		/// <summary>
		/// Resolved from SymbolID in FrozenOrder_SymbolIDChanged. When the lookup fails it is null,
		/// the stock-side counts stay at zero, and illegal() refuses the order.
		/// </summary>
		private SymbolBase CurrentSymbol;

		/// <summary>
		/// The option account that holds the Position_PositionChanged subscription. It is kept so
		/// the handler can be detached from it when AcctID moves to another account.
		/// </summary>
		private AccountInfo Account;

		public static readonly DependencyProperty SymbolIDProperty;

		/// <summary>证券代码</summary>
		public string SymbolID
		{
			get {
				return (string)GetValue(FrozenOrder.SymbolIDProperty);
			}
			set {
				SetValue(FrozenOrder.SymbolIDProperty, value);
			}
		}

		/// <summary>
		/// Backing delegate for SymbolIDChanged. The other *Dynamic fields below back their events
		/// with the same add/remove pattern.
		/// </summary>
		private PropertyChangedHandler SymbolIDDynamic;
		/// <summary>证券代码</summary>
		public event PropertyChangedHandler SymbolIDChanged {
			add {
				PropertyChangedHandler current = this.SymbolIDDynamic;
				PropertyChangedHandler expected;
				// Retries when another thread replaced the delegate between the read and the
				// exchange. The loop ends once CompareExchange returns the value this pass started
				// from, meaning the combined delegate was stored and no concurrent subscription
				// was lost.
				do {
					expected = current;
					var updated = (PropertyChangedHandler)Delegate.Combine(expected, value);
					current = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref this.SymbolIDDynamic, updated, expected);
				} while (current != expected);
			}
			remove {
				PropertyChangedHandler current = this.SymbolIDDynamic;
				PropertyChangedHandler expected;
				do {
					expected = current;
					var updated = (PropertyChangedHandler)Delegate.Remove(expected, value);
					current = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref this.SymbolIDDynamic, updated, expected);
				} while (current != expected);
			}
		}
		/// <summary>
		/// Filled from the second '|' part of Parameters. SymbolID is taken from the same text,
		/// after its first '^'.
		/// </summary>
		public static readonly DependencyProperty UnderlyingSelectToolBarParametersProperty;

		public string UnderlyingSelectToolBarParameters
		{
			get {
				return (string)GetValue(FrozenOrder.UnderlyingSelectToolBarParametersProperty);
			}
			set {
				SetValue(FrozenOrder.UnderlyingSelectToolBarParametersProperty, value);
			}
		}

		private PropertyChangedHandler UnderlyingSelectToolBarParametersDynamic;

		public event PropertyChangedHandler UnderlyingSelectToolBarParametersChanged {
			add {
				PropertyChangedHandler current = this.UnderlyingSelectToolBarParametersDynamic;
				PropertyChangedHandler expected;
				do {
					expected = current;
					var updated = (PropertyChangedHandler)Delegate.Combine(expected, value);
					current = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref this.UnderlyingSelectToolBarParametersDynamic, updated, expected);
				} while (current != expected);
			}
			remove {
				PropertyChangedHandler current = this.UnderlyingSelectToolBarParametersDynamic;
				PropertyChangedHandler expected;
				do {
					expected = current;
					var updated = (PropertyChangedHandler)Delegate.Remove(expected, value);
					current = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref this.UnderlyingSelectToolBarParametersDynamic, updated, expected);
				} while (current != expected);
			}
		}

		/// <summary>
		/// Registered default is 'S'. SendOrder maps 'B' and 'S' to different detail flags, and for
		/// any other character it sets no detail flag.
		/// </summary>
		public static readonly DependencyProperty BSFlagProperty;

		/// <summary>委托方向</summary>
		public char BSFlag
		{
			get {
				return (char)GetValue(FrozenOrder.BSFlagProperty);
			}
			set {
				SetValue(FrozenOrder.BSFlagProperty, value);
			}
		}

		private PropertyChangedHandler BSFlagDynamic;

		public event PropertyChangedHandler BSFlagChanged {
			add {
				PropertyChangedHandler current = this.BSFlagDynamic;
				PropertyChangedHandler expected;
				do {
					expected = current;
					var updated = (PropertyChangedHandler)Delegate.Combine(expected, value);
					current = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref this.BSFlagDynamic, updated, expected);
				} while (current != expected);
			}
			remove {
				PropertyChangedHandler current = this.BSFlagDynamic;
				PropertyChangedHandler expected;
				do {
					expected = current;
					var updated = (PropertyChangedHandler)Delegate.Remove(expected, value);
					current = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref this.BSFlagDynamic, updated, expected);
				} while (current != expected);
			}
		}

		/// <summary>
		/// Registered default is 0, but the constructor replaces it with the user's default stock
		/// amount. illegal() rejects zero or negative values.
		/// </summary>
		public static readonly DependencyProperty AmountProperty;

		/// <summary>委托数量</summary>
		public long Amount
		{
			get {
				return (long)GetValue(FrozenOrder.AmountProperty);
			}
			set {
				SetValue(FrozenOrder.AmountProperty, value);
			}
		}

		private PropertyChangedHandler AmountDynamic;

		public event PropertyChangedHandler AmountChanged {
			add {
				PropertyChangedHandler current = this.AmountDynamic;
				PropertyChangedHandler expected;
				do {
					expected = current;
					var updated = (PropertyChangedHandler)Delegate.Combine(expected, value);
					current = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref this.AmountDynamic, updated, expected);
				} while (current != expected);
			}
			remove {
				PropertyChangedHandler current = this.AmountDynamic;
				PropertyChangedHandler expected;
				do {
					expected = current;
					var updated = (PropertyChangedHandler)Delegate.Remove(expected, value);
					current = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref this.AmountDynamic, updated, expected);
				} while (current != expected);
			}
		}

		/// <summary>
		/// The option account. Only an OAccountInfo supplies an attached stock account, and only an
		/// OAcctPosition contributes to AssureUsableQty.
		/// </summary>
		public static readonly DependencyProperty AcctIDProperty;

		/// <summary>资金账号</summary>
		public AccountInfo AcctID
		{
			get {
				return (AccountInfo)GetValue(FrozenOrder.AcctIDProperty);
			}
			set {
				SetValue(FrozenOrder.AcctIDProperty, value);
			}
		}

		private PropertyChangedHandler AcctIDDynamic;

		public event PropertyChangedHandler AcctIDChanged {
			add {
				PropertyChangedHandler current = this.AcctIDDynamic;
				PropertyChangedHandler expected;
				do {
					expected = current;
					var updated = (PropertyChangedHandler)Delegate.Combine(expected, value);
					current = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref this.AcctIDDynamic, updated, expected);
				} while (current != expected);
			}
			remove {
				PropertyChangedHandler current = this.AcctIDDynamic;
				PropertyChangedHandler expected;
				do {
					expected = current;
					var updated = (PropertyChangedHandler)Delegate.Remove(expected, value);
					current = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref this.AcctIDDynamic, updated, expected);
				} while (current != expected);
			}
		}

		/// <summary>
		/// Stock account whose position record gives CurrentQty and AssureFrozenQty; it is also the
		/// InternalAcctId of the sent order. It is filled from the option account's
		/// AttachInternalAcctId.
		/// </summary>
		public static readonly DependencyProperty SAcctIDProperty;

		/// <summary>关联正股账户</summary>
		public AccountInfo SAcctID
		{
			get {
				return (AccountInfo)GetValue(FrozenOrder.SAcctIDProperty);
			}
			set {
				SetValue(FrozenOrder.SAcctIDProperty, value);
			}
		}

		private PropertyChangedHandler SAcctIDDynamic;

		public event PropertyChangedHandler SAcctIDChanged {
			add {
				PropertyChangedHandler current = this.SAcctIDDynamic;
				PropertyChangedHandler expected;
				do {
					expected = current;
					var updated = (PropertyChangedHandler)Delegate.Combine(expected, value);
					current = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref this.SAcctIDDynamic, updated, expected);
				} while (current != expected);
			}
			remove {
				PropertyChangedHandler current = this.SAcctIDDynamic;
				PropertyChangedHandler expected;
				do {
					expected = current;
					var updated = (PropertyChangedHandler)Delegate.Remove(expected, value);
					current = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref this.SAcctIDDynamic, updated, expected);
				} while (current != expected);
			}
		}

		/// <summary>
		/// When true, SendOrder queues Close on the dispatcher after handing the order to
		/// FrozenConfirmation.
		/// </summary>
		public static readonly DependencyProperty IsCloseWindowAfterSentOrderProperty;

		/// <summary>下单后关闭窗口</summary>
		public bool IsCloseWindowAfterSentOrder
		{
			get {
				return (bool)GetValue(FrozenOrder.IsCloseWindowAfterSentOrderProperty);
			}
			set {
				SetValue(FrozenOrder.IsCloseWindowAfterSentOrderProperty, value);
			}
		}

		private PropertyChangedHandler IsCloseWindowAfterSentOrderDynamic;

		public event PropertyChangedHandler IsCloseWindowAfterSentOrderChanged {
			add {
				PropertyChangedHandler current = this.IsCloseWindowAfterSentOrderDynamic;
				PropertyChangedHandler expected;
				do {
					expected = current;
					var updated = (PropertyChangedHandler)Delegate.Combine(expected, value);
					current = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref this.IsCloseWindowAfterSentOrderDynamic, updated, expected);
				} while (current != expected);
			}
			remove {
				PropertyChangedHandler current = this.IsCloseWindowAfterSentOrderDynamic;
				PropertyChangedHandler expected;
				do {
					expected = current;
					var updated = (PropertyChangedHandler)Delegate.Remove(expected, value);
					current = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref this.IsCloseWindowAfterSentOrderDynamic, updated, expected);
				} while (current != expected);
			}
		}

		/// <summary>
		/// AssureFrozenQty minus AssureUsableQty, with no clamp, so it can go negative. For
		/// example, 1000 frozen against (1 used + 1 opening) × 1000 contract times gives 1000 -
		/// 2000 = -1000.
		/// </summary>
		public static readonly DependencyProperty UnFrozenQtyProperty;

		/// <summary>未备兑份数</summary>
		public long UnFrozenQty
		{
			get {
				return (long)GetValue(FrozenOrder.UnFrozenQtyProperty);
			}
			set {
				SetValue(FrozenOrder.UnFrozenQtyProperty, value);
			}
		}

		/// <summary>
		/// UsableQty plus TdOpenQty from the stock position record of CurrentSymbol.
		/// </summary>
		public static readonly DependencyProperty CurrentQtyProperty;

		/// <summary>最大份数</summary>
		public long CurrentQty
		{
			get {
				return (long)GetValue(FrozenOrder.CurrentQtyProperty);
			}
			set {
				SetValue(FrozenOrder.CurrentQtyProperty, value);
			}
		}

		/// <summary>
		/// TdFrozenAssureQty plus YdFrozenAssureQty from the same stock position record.
		/// </summary>
		public static readonly DependencyProperty AssureFrozenQtyProperty;

		/// <summary>备兑份数</summary>
		public long AssureFrozenQty
		{
			get {
				return (long)GetValue(FrozenOrder.AssureFrozenQtyProperty);
			}
			set {
				SetValue(FrozenOrder.AssureFrozenQtyProperty, value);
			}
		}

		/// <summary>
		/// Sum of (AssureUsedQty + AssureOpeningQty) × ContractTimes over option positions whose
		/// underlying equals SymbolID. For example, 3 used and 2 opening with ContractTimes 10000
		/// add 50000, on the same scale as the stock record counts.
		/// </summary>
		public static readonly DependencyProperty AssureUsableQtyProperty;

		/// <summary>已备兑份数</summary>
		public long AssureUsableQty
		{
			get {
				return (long)GetValue(FrozenOrder.AssureUsableQtyProperty);
			}
			set {
				SetValue(FrozenOrder.AssureUsableQtyProperty, value);
			}
		}

		/// <summary>
		/// '^'-joined InteriorId values of the Option_S_ProductId constants, built in
		/// OnFirstActived.
		/// </summary>
		public static readonly DependencyProperty ProductIdFilterProperty;

		public string ProductIdFilter
		{
			get {
				return (string)GetValue(FrozenOrder.ProductIdFilterProperty);
			}
			set {
				SetValue(FrozenOrder.ProductIdFilterProperty, value);
			}
		}

		private PropertyChangedHandler ProductIdFilterDynamic;

		public event PropertyChangedHandler ProductIdFilterChanged {
			add {
				PropertyChangedHandler current = this.ProductIdFilterDynamic;
				PropertyChangedHandler expected;
				do {
					expected = current;
					var updated = (PropertyChangedHandler)Delegate.Combine(expected, value);
					current = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref this.ProductIdFilterDynamic, updated, expected);
				} while (current != expected);
			}
			remove {
				PropertyChangedHandler current = this.ProductIdFilterDynamic;
				PropertyChangedHandler expected;
				do {
					expected = current;
					var updated = (PropertyChangedHandler)Delegate.Remove(expected, value);
					current = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref this.ProductIdFilterDynamic, updated, expected);
				} while (current != expected);
			}
		}

		/// <summary>
		/// Registers every property as two-way by default and journaled, with
		/// ControlBase.DefaultPropertyChangedCallback as the change callback. The registered names
		/// must match the CLR property names for XAML bindings to find them.
		/// </summary>
		static FrozenOrder()
		{
			FrozenOrder.SymbolIDProperty = DependencyProperty.Register("SymbolID", typeof(string), typeof(FrozenOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
			FrozenOrder.UnderlyingSelectToolBarParametersProperty = DependencyProperty.Register("UnderlyingSelectToolBarParameters", typeof(string), typeof(FrozenOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
			FrozenOrder.BSFlagProperty = DependencyProperty.Register("BSFlag", typeof(char), typeof(FrozenOrder), new FrameworkPropertyMetadata('S', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
			FrozenOrder.AmountProperty = DependencyProperty.Register("Amount", typeof(long), typeof(FrozenOrder), new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
			FrozenOrder.AcctIDProperty = DependencyProperty.Register("AcctID", typeof(AccountInfo), typeof(FrozenOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
			FrozenOrder.SAcctIDProperty = DependencyProperty.Register("SAcctID", typeof(AccountInfo), typeof(FrozenOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
			FrozenOrder.IsCloseWindowAfterSentOrderProperty = DependencyProperty.Register("IsCloseWindowAfterSentOrder", typeof(bool), typeof(FrozenOrder), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
			FrozenOrder.UnFrozenQtyProperty = DependencyProperty.Register("UnFrozenQty", typeof(long), typeof(FrozenOrder), new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
			FrozenOrder.CurrentQtyProperty = DependencyProperty.Register("CurrentQty", typeof(long), typeof(FrozenOrder), new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
			FrozenOrder.AssureFrozenQtyProperty = DependencyProperty.Register("AssureFrozenQty", typeof(long), typeof(FrozenOrder), new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
			FrozenOrder.AssureUsableQtyProperty = DependencyProperty.Register("AssureUsableQty", typeof(long), typeof(FrozenOrder), new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
			FrozenOrder.ProductIdFilterProperty = DependencyProperty.Register("ProductIdFilter", typeof(string), typeof(FrozenOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
		}

		/// <summary>
		/// Loads FrozenOrder.xaml into this instance, then seeds Amount from the user's common
		/// stock amount setting.
		/// </summary>
		public FrozenOrder()
		{
			Application.LoadComponent(this, XamlHelper.GetRelativeUri("FrozenOrder.xaml", UriKind.Relative));
			Amount = GlobalContext.UserContext.CommonAmountSetting.StockAmountSetting.DefaultAmount;
		}

		/// <summary>
		/// Copies the theme dictionary found under StockSimpleOrder's full type name plus "_" plus
		/// ResourceKey into both Resources and DynamicResource. ResourceDictionary.Add throws if a
		/// key is already present.
		/// </summary>
		protected override void OnResourceLoaded()
		{
			if (base.Resources != null)
			{
				string themeKey = typeof(StockSimpleOrder).FullName + "_" + ResourceKey;
				ResourceDictionary resourceDictionary = ThemeManager.FindResourceDictionaryByKey(themeKey);
				if (resourceDictionary != null)
				{
					foreach (object key in resourceDictionary.Keys)
					{
						base.Resources.Add(key, resourceDictionary[key]);
						DynamicResource.Add(key, resourceDictionary[key]);
					}
					// Merged dictionaries are added by reference to both collections rather than
					// copied key by key.
					foreach (ResourceDictionary mergedDictionary in resourceDictionary.MergedDictionaries)
					{
						base.Resources.MergedDictionaries.Add(mergedDictionary);
						DynamicResource.MergedDictionaries.Add(mergedDictionary);
					}
				}
			}
		}

		/// <summary>
		/// Each handler is subscribed and then called directly, so values set before activation are
		/// applied at once. The symbol handler runs first so CurrentSymbol is resolved before any
		/// stock-side lookup.
		/// </summary>
		protected override void OnFirstActived()
		{
			base.OnFirstActived();
			SymbolIDChanged += new PropertyChangedHandler(FrozenOrder_SymbolIDChanged);
			FrozenOrder_SymbolIDChanged();
			ParametersChanged += new PropertyChangedHandler(FrozenOrder_ParametersChanged);
			// Parses Parameters if present. The handler clears base.Parameters afterwards, so a
			// later call finds nothing unless Parameters was set again.
			FrozenOrder_ParametersChanged();
			// For example, constants with InteriorId A and B give "A^B^", trimmed to "A^B". An
			// empty list leaves the filter empty.
			List<GlobalConst> globalConstDataList = GlobalConst.GetGlobalConstDataList("Option_S_ProductId");
			string productIds = string.Empty;
			foreach (GlobalConst productConst in globalConstDataList)
			{
				productIds = productIds + productConst.InteriorId + "^";
			}
			ProductIdFilter = productIds.TrimEnd('^');
			// The account handler runs before the counts below, because it is what fills SAcctID
			// from the option account and puts the position handler on both accounts.
			AcctIDChanged += new PropertyChangedHandler(FrozenOrder_AcctIDChanged);
			FrozenOrder_AcctIDChanged();
			// Recomputes the option side for the current AcctID. AssureUsableQty is zeroed first
			// so this pass does not add to totals from the handlers that just ran.
			if (AcctID != null)
			{
				OAcctPosition oAcctPosition = AcctID.Position as OAcctPosition;
				if (oAcctPosition != null)
				{
					AssureUsableQty = 0L;
					foreach (PositionRecordBase position in oAcctPosition.Positions)
					{
						OPositionRecord oPositionRecord = position as OPositionRecord;
						if (oPositionRecord != null)
						{
							// The option symbol key is ExchID followed by StkID. Unknown symbols
							// and non-CNOSymbol results fail the cast and are skipped.
							CNOSymbol cNOSymbol = QuotationCenter.QuotCenter.GetSymbol(oPositionRecord.ExchID + oPositionRecord.StkID) as CNOSymbol;
							// Only options whose BasicStkId equals SymbolID count, so the sum
							// covers options on the code this window shows.
							if (cNOSymbol != null && cNOSymbol.BasicStkId.Equals(SymbolID))
							{
								AssureUsableQty += (oPositionRecord.AssureUsedQty + oPositionRecord.AssureOpeningQty) * cNOSymbol.ContractTimes;
							}
						}
					}
				}
			}
			// The stock account position is subscribed by the account handler as well, so a change
			// in held or locked shares refreshes the view.
			if (SAcctID != null)
			{
				SAcctPosition sAcctPosition = SAcctID.Position as SAcctPosition;
				if (sAcctPosition != null && CurrentSymbol != null)
				{
					// When no record is found, the three stock-side counts keep whatever the
					// handlers set just before.
					SPositionRecord record = sAcctPosition.GetRecord(CurrentSymbol.Code, CurrentSymbol.ExchID, null);
					if (record != null)
					{
						// For example, UsableQty 800 and TdOpenQty 200 give CurrentQty 1000.
						// Frozen 300 + 200 = 500 against AssureUsableQty 400 gives UnFrozenQty
						// 100.
						CurrentQty = record.UsableQty + record.TdOpenQty;
						AssureFrozenQty = record.TdFrozenAssureQty + record.YdFrozenAssureQty;
						UnFrozenQty = AssureFrozenQty - AssureUsableQty;
					}
				}
			}
			ParametersChanged += new PropertyChangedHandler(FrozenOrder_ParametersChanged);
			FrozenOrder_ParametersChanged();
		}

		/// <summary>
		/// Fired by either subscribed account's position. The recount goes through CommonDispatcher
		/// because it writes dependency properties, which WPF allows only on their owning thread.
		/// Unlike the two change handlers it does not zero the stock-side counts first.
		/// </summary>
		private void Position_PositionChanged(object sender, PositionChangeArgs e)
		{
			CommonDispatcher.Dispatcher.BeginInvoke(new Action(() => {
				// AcctID is read inside the queued action, so the recount uses the accounts
				// current when the dispatcher runs it, not when the event fired.
				OAcctPosition oAcctPosition = AcctID == null ? null : AcctID.Position as OAcctPosition;
				if (oAcctPosition != null)
				{
					AssureUsableQty = 0L;
					foreach (PositionRecordBase position in oAcctPosition.Positions)
					{
						OPositionRecord oPositionRecord = position as OPositionRecord;
						if (oPositionRecord != null)
						{
							CNOSymbol cNOSymbol = QuotationCenter.QuotCenter.GetSymbol(oPositionRecord.ExchID + oPositionRecord.StkID) as CNOSymbol;
							if (cNOSymbol != null && cNOSymbol.BasicStkId.Equals(SymbolID))
							{
								AssureUsableQty += (oPositionRecord.AssureUsedQty + oPositionRecord.AssureOpeningQty) * cNOSymbol.ContractTimes;
							}
						}
					}
				}
				if (SAcctID != null)
				{
					SAcctPosition sAcctPosition = SAcctID.Position as SAcctPosition;
					if (sAcctPosition != null && CurrentSymbol != null)
					{
						SPositionRecord record = sAcctPosition.GetRecord(CurrentSymbol.Code, CurrentSymbol.ExchID, null);
						if (record != null)
						{
							CurrentQty = record.UsableQty + record.TdOpenQty;
							AssureFrozenQty = record.TdFrozenAssureQty + record.YdFrozenAssureQty;
							UnFrozenQty = AssureFrozenQty - AssureUsableQty;
						}
					}
				}
			}), new object[0]);
		}

		/// <summary>
		/// Zeroes all four counts before resolving the symbol, so an unknown SymbolID leaves zeros
		/// and a null CurrentSymbol. Otherwise it recounts against the current AcctID and SAcctID.
		/// </summary>
		private void FrozenOrder_SymbolIDChanged()
		{
			AssureUsableQty = 0L;
			CurrentQty = 0L;
			AssureFrozenQty = 0L;
			UnFrozenQty = 0L;
			// Looked up by SymbolID alone; the exchange is taken from the resolved symbol for the
			// stock record lookup.
			CurrentSymbol = QuotationCenter.QuotCenter.GetSymbol(SymbolID);
			if (CurrentSymbol == null)
			{
				return;
			}
			if (AcctID != null)
			{
				OAcctPosition oAcctPosition = AcctID.Position as OAcctPosition;
				if (oAcctPosition != null)
				{
					foreach (PositionRecordBase position in oAcctPosition.Positions)
					{
						OPositionRecord oPositionRecord = position as OPositionRecord;
						if (oPositionRecord != null)
						{
							CNOSymbol cNOSymbol = QuotationCenter.QuotCenter.GetSymbol(oPositionRecord.ExchID + oPositionRecord.StkID) as CNOSymbol;
							if (cNOSymbol != null && cNOSymbol.BasicStkId.Equals(SymbolID))
							{
								AssureUsableQty += (oPositionRecord.AssureUsedQty + oPositionRecord.AssureOpeningQty) * cNOSymbol.ContractTimes;
							}
						}
					}
				}
			}
			if (SAcctID != null)
			{
				SAcctPosition sAcctPosition = SAcctID.Position as SAcctPosition;
				if (sAcctPosition != null && CurrentSymbol != null)
				{
					SPositionRecord record = sAcctPosition.GetRecord(CurrentSymbol.Code, CurrentSymbol.ExchID, null);
					if (record != null)
					{
						CurrentQty = record.UsableQty + record.TdOpenQty;
						AssureFrozenQty = record.TdFrozenAssureQty + record.YdFrozenAssureQty;
						UnFrozenQty = AssureFrozenQty - AssureUsableQty;
					}
				}
			}
		}

		/// <summary>
		/// Moves the position subscription to the new option account and its attached stock
		/// account, then recounts. When AcctID is null, subscriptions are left unchanged and only
		/// the stock-side part below runs.
		/// </summary>
		private void FrozenOrder_AcctIDChanged()
		{
			AssureUsableQty = 0L;
			CurrentQty = 0L;
			AssureFrozenQty = 0L;
			UnFrozenQty = 0L;
			if (AcctID != null)
			{
				if (Account != null)
				{
					// Detaching before Account is reassigned stops the previous option account
					// from driving this window's recount.
					Account.Position.PositionChanged -= Position_PositionChanged;
				}
				Account = AcctID;
				Account.Position.PositionChanged += Position_PositionChanged;
				// The handler is detached from the current stock account because it may be
				// replaced by the account attached to the new option account; it is put back on the
				// stock account in force below.
				if (SAcctID != null)
				{
					SAcctID.Position.PositionChanged -= Position_PositionChanged;
				}
				OAccountInfo oAccountInfo = AcctID as OAccountInfo;
				// SAcctID is replaced only for an OAccountInfo with AttachInternalAcctId set.
				// Otherwise the previous stock account is kept and subscribed again below.
				if (oAccountInfo != null && oAccountInfo.AttachInternalAcctId.HasValue)
				{
					SAcctID = AccountCenter.Instance.GetAccount<SAccountInfo>(oAccountInfo.AttachInternalAcctId.Value);
				}
				if (SAcctID != null)
				{
					SAcctID.Position.PositionChanged += Position_PositionChanged;
				}
				// Same option-side sum as elsewhere; the counts were zeroed at the top of this
				// handler.
				OAcctPosition oAcctPosition = AcctID.Position as OAcctPosition;
				if (oAcctPosition != null)
				{
					foreach (PositionRecordBase position in oAcctPosition.Positions)
					{
						OPositionRecord oPositionRecord = position as OPositionRecord;
						if (oPositionRecord != null)
						{
							CNOSymbol cNOSymbol = QuotationCenter.QuotCenter.GetSymbol(oPositionRecord.ExchID + oPositionRecord.StkID) as CNOSymbol;
							if (cNOSymbol != null && cNOSymbol.BasicStkId.Equals(SymbolID))
							{
								AssureUsableQty += (oPositionRecord.AssureUsedQty + oPositionRecord.AssureOpeningQty) * cNOSymbol.ContractTimes;
							}
						}
					}
				}
			}
			if (SAcctID != null)
			{
				SAcctPosition sAcctPosition = SAcctID.Position as SAcctPosition;
				if (sAcctPosition != null && CurrentSymbol != null)
				{
					SPositionRecord record = sAcctPosition.GetRecord(CurrentSymbol.Code, CurrentSymbol.ExchID, null);
					if (record != null)
					{
						CurrentQty = record.UsableQty + record.TdOpenQty;
						AssureFrozenQty = record.TdFrozenAssureQty + record.YdFrozenAssureQty;
						UnFrozenQty = AssureFrozenQty - AssureUsableQty;
					}
				}
			}
		}

		/// <summary>
		/// Removes the handler from the current AcctID and SAcctID, the accounts the account
		/// handler last subscribed when AcctID was non-null, before base disposal.
		/// </summary>
		public override void OnDispose()
		{
			if (SAcctID != null)
			{
				SAcctID.Position.PositionChanged -= Position_PositionChanged;
			}
			if (AcctID != null)
			{
				AcctID.Position.PositionChanged -= Position_PositionChanged;
			}
			base.OnDispose();
		}

		/// <summary>
		/// Drops a SymbolID trigger whose value resolves to a known non-option symbol. Null values,
		/// unresolved codes and other trigger names go on to the base.
		/// </summary>
		public override void OnTrigger(TriggerInfo source, string name, object value)
		{
			if (name == "SymbolID" && value != null)
			{
				SymbolBase symbol = BusinessCenter.QuotationCenter.GetSymbol(value.ToString());
				if (symbol != null && symbol.SymbolType != SymbolType.Option)
				{
					return;
				}
			}
			base.OnTrigger(source, name, value);
		}

		/// <summary>
		/// Expects exactly two '|' parts: an option account id and toolbar text. For example,
		/// "12|X^Y" sets AcctID to option account 12, UnderlyingSelectToolBarParameters to "X^Y"
		/// and SymbolID to "Y". Any other part count applies nothing, yet Parameters is still
		/// cleared.
		/// </summary>
		private void FrozenOrder_ParametersChanged()
		{
			if (!string.IsNullOrWhiteSpace(base.Parameters))
			{
				string[] array = base.Parameters.Split(new char[]
				{
					'|'
				});
				if (array != null && array.Length == 2)
				{
					long acctid;
					// A non-numeric id leaves AcctID as it was while the symbol part is still
					// applied.
					if (long.TryParse(array[0], out acctid))
					{
						AcctID = AccountCenter.Instance.GetAccount<OAccountInfo>(acctid);
					}
					// Without a '^' in this part, IndexOf returns -1 and Substring(0) makes
					// SymbolID the whole text.
					UnderlyingSelectToolBarParameters = array[1];
					// The toolbar parameters are "product^underlying": the underlying becomes the
					// window's code.
					SymbolID = array[1].Substring(array[1].IndexOf('^') + 1);
				}
				// Cleared so the second call in OnFirstActived, or any later change, does not
				// apply the same values again.
				base.Parameters = null;
			}
		}

		/// <summary>
		/// Setting empty before null makes the property's change callback fire even when SymbolID
		/// was already null. BSFlag becomes 'B' rather than the registered 'S', and Amount becomes
		/// 0, which illegal() rejects until a new amount is entered.
		/// </summary>
		private void ClearView()
		{
			SymbolID = string.Empty;
			SymbolID = null;
			BSFlag = 'B';
			Amount = 0L;
		}

		/// <summary>
		/// Returns a new command on each get. It calls SendOrder only when illegal() returns true,
		/// that is, when every input check passed.
		/// </summary>
		public IControlCommand OrderCommand
		{
			get {
				return new ControlCommand(delegate(ControlCommand cc)
				{
					if (illegal())
					{
						SendOrder();
					}
				}, null, false, "");
			}
		}

		/// <summary>
		/// Returns true when the order may be sent. It needs a resolved symbol, an option account
		/// and a positive Amount, and at the first failure it shows a warning box and returns
		/// false.
		/// </summary>
		private bool illegal()
		{
			if (CurrentSymbol == null)
			{
				MessageBox.Show("期权代码不存在！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return false;
			}
			if (AcctID == null)
			{
				MessageBox.Show("资金账号不存在,无法下单！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return false;
			}
			if (Amount <= 0L)
			{
				MessageBox.Show("请填写委托数量！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Repeats the symbol check and also requires SAcctID, which illegal() does not test. It
		/// builds one OptionTransferOrderItem in normal mode and passes it to FrozenConfirmation
		/// with 'F'.
		/// </summary>
		private void SendOrder()
		{
			if (CurrentSymbol == null)
			{
				MessageBox.Show("商品不存在,无法下单！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return;
			}
			if (SAcctID == null)
			{
				MessageBox.Show("不存在关联现货账号,无法下单！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return;
			}
			OrderInput orderInput = new OrderInput();
			orderInput.OrderMode = (int)OrderMode.Normal;
			OptionTransferOrderItem optionTransferOrderItem = new OptionTransferOrderItem();
			optionTransferOrderItem.OrderTypeFlag = "2";
			// 'B' and 'S' choose different OrderTypeDetailFlag values, while BSType carries the
			// flag character itself.
			if (BSFlag.Equals('B'))
			{
				optionTransferOrderItem.OrderTypeDetailFlag = "22";
			}
			else if (BSFlag.Equals('S'))
			{
				optionTransferOrderItem.OrderTypeDetailFlag = "21";
			}
			// The stock account is the order's own InternalAcctId and the option account its
			// AttachInternalAcctId, the reverse of the link used to find SAcctID.
			optionTransferOrderItem.InternalAcctId = SAcctID.InternalAcctId;
			optionTransferOrderItem.AttachInternalAcctId = AcctID.InternalAcctId;
			optionTransferOrderItem.BSType = BSFlag;
			// RegID is the stock account's main one for the symbol's exchange.
			optionTransferOrderItem.RegID = SAcctID.GetMainRegIDByExchID(CurrentSymbol.ExchID, null);
			optionTransferOrderItem.ExchID = CurrentSymbol.ExchID;
			optionTransferOrderItem.OrderQty = Amount;
			// TradeCode is sent as StkID, while the position lookups use Code.
			optionTransferOrderItem.StkID = CurrentSymbol.TradeCode;
			orderInput.OrderList.Add(optionTransferOrderItem.ToRealPriceItem());
			FrozenConfirmation.SentOrder(orderInput, 'F', this, null, null);
			// Close is queued with BeginInvoke rather than called inline, so it runs after the
			// command handler and SentOrder have returned.
			if (IsCloseWindowAfterSentOrder)
			{
				base.Dispatcher.BeginInvoke(new Action(() => {
					Close();
				}), new object[0]);
			}
		}

		/// <summary>
		/// Returns a new command on each get. It only resets inputs through ClearView and leaves
		/// AcctID and SAcctID as they are.
		/// </summary>
		public IControlCommand ClearCommand
		{
			get {
				return new ControlCommand(delegate(ControlCommand cc)
				{
					ClearView();
				}, null, false, "");
			}
		}
	}
}
