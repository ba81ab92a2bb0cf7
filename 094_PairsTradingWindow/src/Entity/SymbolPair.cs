/*
 * Models arbitrage combinations: each pair holds two groups of symbols with order quantities, buy
 * and sell price strategies, and separate forward and backward opportunity settings. A static
 * registry holds every pair. InitSymbolPair fills it from the trade service and subscribes each
 * pair to last-price quotes. Quote callbacks then drive CalcSpread and RefreshQuoutationInfo,
 * which publish spreads, alert flags and limit or suspension counts through property-change
 * notifications. AddOrUpdate and Delete send a settings request first and change the registry and
 * raise SymbolPairChanged only after a successful answer, while order-process events refresh each
 * pair's trade counts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using QuadeRia.Common.Helpers;
using Cubic.Connection;
using Cubic.Quotation;
using PairsMessages;
using PairsTradingWindow.Core;
using PairsTradingWindow.Trade;

namespace PairsTradingWindow.Entity
{
	/// <summary>
	/// 套利组合
	/// </summary>
    public sealed class SymbolPair : NotifyObject
	{
		#region 静态方法
		
        //套利组合集合
        static readonly List<SymbolPair> MySymbolPairs = new List<SymbolPair>();
		/// <summary>
		/// 获取套利组合集合
		/// </summary>
		public static ReadOnlyCollection<SymbolPair> SymbolPairs
		{
			// The lock is taken on the list's SyncRoot, and the result is a read-only wrapper over
			// the live list rather than a copy, so later adds and removes show through it.
			get
			{
				lock (((System.Collections.ICollection)MySymbolPairs).SyncRoot)
				{
					return MySymbolPairs.AsReadOnly();
				}
			}
		}


		/// <summary>
		/// 初始化套利组合
		/// </summary>
		internal static void InitSymbolPair()
		{

			// Asks the trade service for every stored pair setting with the short timeout; if any
			// check in the condition below fails, the registry stays empty and only the event
			// hookup at the end runs.
			var rsp = PairManagementCore.PlatformProxy.Request(NorraBex.Service.ConstService.Trade, new QRYPairsSettingREQ(), Timeout.Short);
			if (rsp != null
				&& rsp.IsSuccess
				&& rsp.Package != null
				&& rsp.Package.MsgCode == QRYPairsSettingANS.MSGCODE)
			{
				var ans = rsp.Package.Message as QRYPairsSettingANS;
				if (ans != null && ans.PairsSettingInfosGroup != null)
				{
					foreach (var item in ans.PairsSettingInfosGroup)
					{
						// The pair number from the server becomes the readonly PairCode; the
						// constructor has already hooked the quote callbacks and created both
						// opportunity settings, so they can be filled right after.
						var tmpPair = new SymbolPair(item.PairsNo)
						{
							PairName = item.PairsName,
							BPriceStrategy = item.BuyPriceStrategy,
							SPriceStrategy = item.SellPriceStrategy
						};

						tmpPair.ForwardOpportunitySetting.Multiplier1 = item.ForwardPara1;
						tmpPair.ForwardOpportunitySetting.Multiplier2 = item.ForwardPara2;
						tmpPair.ForwardOpportunitySetting.Multiplier3 = item.ForwardPara3;
						tmpPair.ForwardOpportunitySetting.OpenThreshold = item.ForwardOpenPara;
						tmpPair.ForwardOpportunitySetting.CloseThreshold = item.ForwardClosePara;
						// The wire flags are shorts: only the value 1 turns notification on, and
						// any other value leaves it off.
						tmpPair.ForwardOpportunitySetting.IsOpenNotify = item.ForwardOpenFlag == 1;
						tmpPair.ForwardOpportunitySetting.IsCloseNotify = item.ForwardCloseFlag == 1;

						tmpPair.BackwardOpportunitySetting.Multiplier1 = item.BackwardPara1;
						tmpPair.BackwardOpportunitySetting.Multiplier2 = item.BackwardPara2;
						tmpPair.BackwardOpportunitySetting.Multiplier3 = item.BackwardPara3;
						tmpPair.BackwardOpportunitySetting.OpenThreshold = item.BackwardOpenPara;
						tmpPair.BackwardOpportunitySetting.CloseThreshold = item.BackwardClosePara;
						tmpPair.BackwardOpportunitySetting.IsOpenNotify = item.BackwardOpenFlag == 1;
						tmpPair.BackwardOpportunitySetting.IsCloseNotify = item.BackwardCloseFlag == 1;

						// A set is used so that a symbol listed in both groups, or listed twice,
						// is subscribed only once.
						var symbols = new HashSet<SymbolBase>();
						if (item.QRYSettingDetailInfosGroup != null)
						{
							foreach (var info in item.QRYSettingDetailInfosGroup)
							{
								// The symbol key is the exchange id joined directly to the stock
								// code; a detail whose symbol the platform does not know is
								// skipped and appears in neither group.
								var symbol = PairManagementCore.PlatformProxy.GetSymbol(string.Concat(info.ExchID, (string)info.StkID));
								if (symbol != null)
								{
									symbols.Add(symbol);
									var tmpSGI = new SymbolGroupItem(symbol)
									{
										ExecuteQty = info.OrderQty
									};
									// Only PairsGroup 1 goes to the first group; every other
									// value, not just 2, lands in the second group.
									if (info.PairsGroup == 1)
									{
										tmpPair.group1.Add(tmpSGI);
									}
									else
									{
										tmpPair.group2.Add(tmpSGI);
									}
								}
							}
						}

						// Subscription errors are swallowed so the pair is still registered; its
						// spreads stay at zero until the proxy calls back.
						try
						{
							tmpPair.SubProxy.SubscribeAsync(symbols, null, 0);
						}
						catch
						{ }
						
                        MySymbolPairs.Add(tmpPair);
					}
				}
			}

		    // Hooked after loading, whether or not the request succeeded, so order-process changes
		    // from then on refresh the matching pair's trade counts.
		    PairOrderProcess.PairOrderProcessChanged += PairOrderProcess_PairOrderProcessChanged;
		}

	    private static void PairOrderProcess_PairOrderProcessChanged(object sender, PairOrderProcessChangedEventArgs e)
	    {
	        // Processes that belong to no pair are ignored.
	        if (e.Process.Pair != null)
	        {
	            e.Process.Pair.RefreshTradeInfo();
	        }
	    }

		/// <summary>
		/// 添加或修改套利组合
		/// </summary>
		/// <param name="spe"></param>
		internal static Tuple<bool, string> AddOrUpdate(SymbolPairEditor spe)
		{
			// Returns success plus a message for the user; every failure path returns false with
			// the reason text instead of throwing.
			string msg = null;
			if (spe == null)
			{
				msg = "修改的对象为空。";
				return new Tuple<bool, string>(false, msg);
			}

			var req = new QRYSetPairsSettingREQ();

			// An editor with a Parent edits an existing pair and sends its code with flag '2';
			// without one, the request carries flag '0' and no pair number, and the server assigns
			// the number returned in the answer.
			if (spe.Parent != null)
			{
				req.PairsNo = spe.Parent.PairCode;
				req.UpdateFlag = '2';
			}
			else
			{
				req.UpdateFlag = '0';
			}

			// Settings are copied field for field in the same layout that InitSymbolPair reads
			// back, with the notify flags sent as 1 or 0.
			req.PairsName = spe.PairName;
			req.BuyPriceStrategy = spe.BPriceStrategy;
			req.SellPriceStrategy = spe.SPriceStrategy; 
			req.ForwardPara1 = spe.ForwardOpportunitySetting.Multiplier1;
			req.ForwardPara2 = spe.ForwardOpportunitySetting.Multiplier2;
			req.ForwardPara3 = spe.ForwardOpportunitySetting.Multiplier3;
			req.ForwardOpenPara = spe.ForwardOpportunitySetting.OpenThreshold;
			req.ForwardClosePara = spe.ForwardOpportunitySetting.CloseThreshold;
			req.ForwardOpenFlag = spe.ForwardOpportunitySetting.IsOpenNotify ? (short)1 : (short)0;
			req.ForwardCloseFlag = spe.ForwardOpportunitySetting.IsCloseNotify ? (short)1 : (short)0;

			req.BackwardPara1 = spe.BackwardOpportunitySetting.Multiplier1;
			req.BackwardPara2 = spe.BackwardOpportunitySetting.Multiplier2;
			req.BackwardPara3 = spe.BackwardOpportunitySetting.Multiplier3;
			req.BackwardOpenPara = spe.BackwardOpportunitySetting.OpenThreshold;
			req.BackwardClosePara = spe.BackwardOpportunitySetting.CloseThreshold;
			req.BackwardOpenFlag = spe.BackwardOpportunitySetting.IsOpenNotify ? (short)1 : (short)0;
			req.BackwardCloseFlag = spe.BackwardOpportunitySetting.IsCloseNotify ? (short)1 : (short)0;

			req.SettingDetailInfosGroup = new QRYSetPairsSettingREQ.SettingDetailInfos();

			// Details of the first group go out with PairsGroup 1 and those of the second with 2,
			// each keyed by exchange id and code separately, unlike the joined key used when
			// loading.
			foreach (var info in spe.Group1)
			{
				req.SettingDetailInfosGroup.Items.Add(
					new QRYSetPairsSettingREQ.SettingDetailInfos.SettingDetailInfosItem
					{
						PairsGroup = 1,
						ExchID = info.Symbol.ExchID,
						StkID = info.Symbol.Code,
						OrderQty = info.ExecuteQty
					});
			}

			foreach (var info in spe.Group2)
			{
				req.SettingDetailInfosGroup.Items.Add(
					new QRYSetPairsSettingREQ.SettingDetailInfos.SettingDetailInfosItem
					{
						PairsGroup = 2,
						ExchID = info.Symbol.ExchID,
						StkID = info.Symbol.Code,
						OrderQty = info.ExecuteQty
					});
			}

			// Nothing local changes before this call; the registry and the pair are touched only
			// after the server confirms.
			var rsp = PairManagementCore.PlatformProxy.Request(NorraBex.Service.ConstService.Trade, req, Timeout.Short);		
			if (rsp != null
				&& rsp.IsSuccess
				&& rsp.Package != null
				 && rsp.Package.MsgCode == QRYSetPairsSettingANS.MSGCODE)
			{
				var ans = rsp.Package.Message as QRYSetPairsSettingANS;
				if (ans != null)
				{
					// A missing error block counts as success as well as an explicit SUCCESS code.
					if (ans.ErrorMessage == null || ans.ErrorMessage.ErrCode == Protocol.ErrorMessages.SUCCESS)
					{
                        
						SymbolPair pair = null;
						if (spe.Parent == null)
						{
							// A new pair is built from the server's number, filled and subscribed
							// by Update, and only then added to the registry, so listeners of the
							// 'A' event see a complete pair.
							pair = new SymbolPair(ans.PairsNo);
					        pair.Update(spe);
						    MySymbolPairs.Add(pair);
                            OnSymbolPairChanged(pair, 'A');
							msg = "添加成功！";
						}
						else
						{
							// The existing pair is changed in place, so views already bound to it
							// update through its property notifications before the 'U' event
							// fires.
							pair = spe.Parent;
							pair.Update(spe);
                            OnSymbolPairChanged(pair, 'U');
							msg = "修改成功！";
						}

						return new Tuple<bool, string>(true, msg);
					}
				}

				// Reaching here with a non-null answer means its error block is present and not
				// SUCCESS, so reading ErrMsg cannot hit a null block.
				if (ans == null)
				{
					msg = "收到的应答消息为空。";
				}
				else
				{
					msg = ans.ErrorMessage.ErrMsg;
				}
				return new Tuple<bool, string>(false, msg);
			}

			// Covers no response at all; otherwise the response's own error text is used,
			// including when IsSuccess is false or the answer has an unexpected message code.
			if (rsp == null)
			{
				msg = "没有收到应答消息。";
			}
			else
			{
				msg = rsp.ErrorMessage;
			}
			return new Tuple<bool, string>(false, msg);
		}
        
        /// <summary>
        /// 套利组合变动
        /// </summary>
        internal static event EventHandler<SymbolPairChangedEventArgs> SymbolPairChanged;

        /// <summary>
        /// The handler is copied to a local first so a listener removed between the null check and
        /// the call cannot cause a null invocation; the pair itself is passed as sender, with 'A',
        /// 'U' or 'D' for add, update and delete.
        /// </summary>
        static void OnSymbolPairChanged(SymbolPair pair, char changedtype)
        {
            var handler = SymbolPairChanged;
            if (handler != null)
            {
                handler(pair, new SymbolPairChangedEventArgs(pair, changedtype));
            }
        }
		#endregion

	    #region 属性

		/// <summary>
		/// 组合ID
		/// </summary>
		internal readonly Int32 PairCode;

		/// <summary>
		/// The plain property setters below raise PropertyChanged on every assignment, even when
		/// the value is unchanged; the boolean ones return early when nothing changes.
		/// </summary>
		private string pairName;
	    /// <summary>
	    /// 组合名称
	    /// </summary>
	    public string PairName
	    {
	        get { return pairName; }
	        private set { pairName = value; OnPropertyChanged("PairName"); }
	    }

		/// <summary>
		/// The private writable list behind Group1; only this class adds to it, and views see it
		/// through the read-only wrapper made in the constructor.
		/// </summary>
		readonly ObservableCollection<SymbolGroupItem> group1 = new ObservableCollection<SymbolGroupItem>();
		/// <summary>
		/// 第一分组
		/// </summary>
		public ReadOnlyObservableCollection<SymbolGroupItem> Group1 { get; private set; }

		/// <summary>
		/// The private writable list behind Group2, filled from group 2 details when loading and
		/// from the editor's second group in Update.
		/// </summary>
		readonly ObservableCollection<SymbolGroupItem> group2 = new ObservableCollection<SymbolGroupItem>();
		/// <summary>
		/// 第二分组
		/// </summary>
		public ReadOnlyObservableCollection<SymbolGroupItem> Group2 { get; private set; }

		
		/// <summary>
		/// Price strategies are kept as strings taken unchanged from the server or the editor and
		/// sent back unchanged in AddOrUpdate.
		/// </summary>
		private string _BPriceStrategy;
		/// <summary>
		/// 买入委托价格策略
		/// </summary>
		public string BPriceStrategy 
		{
			get { return _BPriceStrategy; }
		    private set { _BPriceStrategy = value; OnPropertyChanged("BPriceStrategy"); }
		}

		private string _SPriceStrategy;
		/// <summary>
		/// 卖出委托价格策略
		/// </summary>
		public string SPriceStrategy
		{
			get { return _SPriceStrategy; }
            private set { _SPriceStrategy = value; OnPropertyChanged("SPriceStrategy"); }
		}

		/// <summary>
		/// 获取正向机会
		/// </summary>
		public OpportunitySetting ForwardOpportunitySetting { get; private set; }

		/// <summary>
		/// 获取反向机会
		/// </summary>
		public OpportunitySetting BackwardOpportunitySetting { get; private set; }

        /// <summary>
        /// The three status counts are recomputed together by RefreshQuoutationInfo on each quote
        /// callback and after each edit.
        /// </summary>
        int declineLimitCount;
        /// <summary>
        /// 跌停数量
        /// </summary>
        public int DeclineLimitCount
        {
            get { return declineLimitCount; }
            private set { declineLimitCount = value; OnPropertyChanged("DeclineLimitCount"); }
        }

        int surgedLimitCount;
        /// <summary>
        /// 涨停数量
        /// </summary>
        public int SurgedLimitCount
        {
            get { return surgedLimitCount; }
            private set { surgedLimitCount = value; OnPropertyChanged("SurgedLimitCount"); }
        }

        int suspensionCount;
        /// <summary>
        /// 停牌数量
        /// </summary>
        public int SuspensionCount
        {
            get { return suspensionCount; }
            private set { suspensionCount = value; OnPropertyChanged("SuspensionCount"); }
        }

        /// <summary>
        /// The four chance flags are set only by CalcSpread and raise a notification only when they
        /// flip.
        /// </summary>
        private bool isForwardOpenChance;
        /// <summary>
        /// 正向是否已经达到开仓机会
        /// </summary>
        public bool IsForwardOpenChance
        {
            get { return isForwardOpenChance; }
            private set
            {
                if (isForwardOpenChance == value)
                    return;
                isForwardOpenChance = value;
                OnPropertyChanged("IsForwardOpenChance");
            }
        }

        private bool isForwardCloseChance;
        /// <summary>
        /// 正向是否已经达到了平仓机会
        /// </summary>
        public bool IsForwardCloseChance
        {
            get { return isForwardCloseChance; }
            private set
            {
                if (isForwardCloseChance == value)
                    return;
                isForwardCloseChance = value;
                OnPropertyChanged("IsForwardCloseChance");
            }
        }

        /// <summary>
        /// Ratio produced by CalcSpread; it stays zero while the first group's value or Multiplier3
        /// is zero.
        /// </summary>
        private double forwardSpread;
        /// <summary>
        /// 正向价差
        /// </summary>
        public double ForwardSpread
        {
            get { return forwardSpread; }
            private set { forwardSpread = value; OnPropertyChanged("ForwardSpread"); }
        }

        int forwardTodayOpenCount;
        /// <summary>
        /// 正向今日开仓数
        /// </summary>
        public int ForwardTodayOpenCount
        {
            get { return forwardTodayOpenCount; }
            // Setting the count also derives IsHasForwardOpenToday, so the flag is true exactly
            // when at least one forward process opened today.
            private set { forwardTodayOpenCount = value; OnPropertyChanged("ForwardTodayOpenCount"); IsHasForwardOpenToday = forwardTodayOpenCount > 0; }
        }

        int forwardTodayOpeningCount;
        /// <summary>
        /// 正向今日开仓中数
        /// </summary>
        public int ForwardTodayOpeningCount
        {
            get { return forwardTodayOpeningCount; }
            private set { forwardTodayOpeningCount = value; OnPropertyChanged("ForwardTodayOpeningCount"); }
        }

        bool isHasForwardOpenToday;
        /// <summary>
        /// 已经进行过正向开仓
        /// </summary>
        public bool IsHasForwardOpenToday
        {
            get { return isHasForwardOpenToday; }
            private set
            {
                if (isHasForwardOpenToday == value)
                    return;
                isHasForwardOpenToday = value;
                OnPropertyChanged("IsHasForwardOpenToday");
            }
        }

        int forwardTodayClosedCount;
        /// <summary>
        /// 正向今日平仓数
        /// </summary>
        public int ForwardTodayClosedCount
        {
            get { return forwardTodayClosedCount; }
            // The closed count likewise drives IsHasForwardCloseToday, which becomes true once any
            // count above zero is set.
            private set { forwardTodayClosedCount = value; OnPropertyChanged("ForwardTodayClosedCount"); IsHasForwardCloseToday = forwardTodayClosedCount > 0; }
        }


        int forwardTodayClosingCount;
        /// <summary>
        /// 正向今日平仓中数
        /// </summary>
        public int ForwardTodayClosingCount
        {
            get { return forwardTodayClosingCount; }
            private set { forwardTodayClosingCount = value; OnPropertyChanged("ForwardTodayClosingCount"); }
        }

        bool isHasForwardCloseToday;
        /// <summary>
        /// 已经进行过正向平仓
        /// </summary>
        public bool IsHasForwardCloseToday
        {
            get { return isHasForwardCloseToday; }
            private set
            {
                if (isHasForwardCloseToday == value)
                    return;
                isHasForwardCloseToday = value;
                OnPropertyChanged("IsHasForwardCloseToday");
            }
        }

        private bool isBackwardOpenChance;
        /// <summary>
        /// 反向是否已经达到开仓机会
        /// </summary>
        public bool IsBackwarOpenChance
        {
            get { return isBackwardOpenChance; }
            private set
            {
                if (isBackwardOpenChance == value)
                    return;
                isBackwardOpenChance = value;
                OnPropertyChanged("IsBackwarOpenChance");
            }
        }

        private bool isBackwarCloseChance;
        /// <summary>
        /// 反向是否已经达到了平仓机会
        /// </summary>
        public bool IsBackwarCloseChance
        {
            get { return isBackwarCloseChance; }
            private set
            {
                if (isBackwarCloseChance == value)
                    return;
                isBackwarCloseChance = value;
                OnPropertyChanged("IsBackwarCloseChance");
            }
        }


        /// <summary>
        /// Same formula as the forward spread with the groups swapped in the numerator; the divisor
        /// is still based on the first group's value.
        /// </summary>
        double backwardSpread;
        /// <summary>
        /// 反向价差
        /// </summary>
        public double BackwardSpread
        {
            get { return backwardSpread; }
            private set { backwardSpread = value; OnPropertyChanged("BackwardSpread"); }
        }

        int backwardTodayOpenCount;
        /// <summary>
        /// 反向今日开仓数
        /// </summary>
        public int BackwardTodayOpenCount
        {
            get { return backwardTodayOpenCount; }
            // Keeps IsHasBackwardOpenToday in step with the count each time RefreshTradeInfo runs.
            private set { backwardTodayOpenCount = value; OnPropertyChanged("BackwardTodayOpenCount"); IsHasBackwardOpenToday = backwardTodayOpenCount > 0; }
        }

        int backwardTodayOpeningCount;
        /// <summary>
        /// 反向今日开仓中数
        /// </summary>
        public int BackwardTodayOpeningCount
        {
            get { return backwardTodayOpeningCount; }
            private set { backwardTodayOpeningCount = value; OnPropertyChanged("BackwardTodayOpeningCount"); }
        }

        bool isHasBackwardOpenToday;
        /// <summary>
        /// 已经进行过反向开仓
        /// </summary>
        public bool IsHasBackwardOpenToday
        {
            get { return isHasBackwardOpenToday; }
            set
            {
                if (isHasBackwardOpenToday == value)
                    return;
                isHasBackwardOpenToday = value;
                OnPropertyChanged("IsHasBackwardOpenToday");
            }
        }

        int backwardTodayClosedCount;
        /// <summary>
        /// 反向今日平仓数
        /// </summary>
        public int BackwardTodayClosedCount
        {
            get { return backwardTodayClosedCount; }
            // Drives IsHasBackwardCloseToday in the same way as the forward closed count.
            private set { backwardTodayClosedCount = value; OnPropertyChanged("BackwardTodayClosedCount"); IsHasBackwardCloseToday = backwardTodayClosedCount > 0; }
        }

        int backwardTodayClosingCount;
        /// <summary>
        /// 反向今日平仓中数
        /// </summary>
        public int BackwardTodayClosingCount
        {
            get { return backwardTodayClosingCount; }
            private set { backwardTodayClosingCount = value; OnPropertyChanged("BackwardTodayClosingCount"); }
        }

        bool isHasBackwardCloseToday;
        /// <summary>
        /// 已经进行过反向平仓
        /// </summary>
        public bool IsHasBackwardCloseToday
        {
            get { return isHasBackwardCloseToday; }
            private set
            {
                if (isHasBackwardCloseToday == value)
                    return;
                isHasBackwardCloseToday = value;
                OnPropertyChanged("IsHasBackwardCloseToday");
            }
        }

        /// <summary>
        /// Pausing drops every quote subscription, so spreads and status counts freeze at their
        /// last values until the pair is resumed.
        /// </summary>
        bool isPause;
        /// <summary>
        /// 暂停
        /// </summary>
        internal bool IsPause
        {
            get { return isPause; }
            set
            {
                if (isPause == value)
                {
                    return;
                }
                // Resuming rebuilds the distinct symbol set from both groups, and an empty set
                // skips the subscribe call.
                if (!value)
                {
                    var hs = new HashSet<SymbolBase>();
                    foreach (var item in group1)
                    {
                        hs.Add(item.Symbol);
                    }
                    foreach (var item in group2)
                    {
                        hs.Add(item.Symbol);
                    }
                    if (hs.Count > 0)
                    {
                        SubProxy.SubscribeAsync(hs, null, 0);
                    }
                }
                else
                {
                    SubProxy.UnSubscribeAll();
                }
                // The field is stored only after the subscription change has been made.
                isPause = value;
            }
        }

        /// <summary>
        /// The proxy subscribes only to the last traded price field; every callback on it leads to
        /// a spread and status recalculation.
        /// </summary>
        SubscribeProxy SubProxy = new SubscribeProxy(new[] { SymbolField.KnockPrice });
        /// <summary>
        /// Guards the group collections and settings so a quote callback that sums the groups
        /// cannot run while Update is clearing and refilling them.
        /// </summary>
        readonly object UpdateObject = new object();

		
		#endregion

		#region 构造方法
		/// <summary>
		/// 构造方法
		/// </summary>
		internal SymbolPair(int pairCode)
		{
		    // Runs before PairCode is set, but it filters processes by object identity, so a
		    // freshly built pair simply counts none.
		    RefreshTradeInfo();

		    // Both the initial snapshot and later pushes go to the same handler, so the first
		    // quote after subscribing already fills the spreads.
		    SubProxy.Init = SubProxy_Update;
		    SubProxy.Update = SubProxy_Update;

			PairCode = pairCode;
			Group1 = new ReadOnlyObservableCollection<SymbolGroupItem>(group1);
			Group2 = new ReadOnlyObservableCollection<SymbolGroupItem>(group2);
			ForwardOpportunitySetting = new OpportunitySetting();
			BackwardOpportunitySetting = new OpportunitySetting();
		}
		#endregion

		#region 方法

		/// <summary>
		/// 单元格修改数据内容更新
		/// </summary>
		/// <param name="spe"></param>
		private void Update(SymbolPairEditor spe)
		{
			// Symbols are collected while copying so that resubscription, which happens outside
			// the lock, uses exactly the new group contents.
			var set = new HashSet<SymbolBase>();
			lock (UpdateObject)
			{
				PairName = spe.PairName;
				BPriceStrategy = spe.BPriceStrategy;
				SPriceStrategy = spe.SPriceStrategy;
				// Settings and group items are cloned so later edits in the editor do not reach
				// the live pair until it is submitted again.
				ForwardOpportunitySetting = spe.ForwardOpportunitySetting.Clone();
				BackwardOpportunitySetting = spe.BackwardOpportunitySetting.Clone();
				group1.Clear();
				foreach (var item in spe.Group1)
				{
					group1.Add(item.Clone());
					set.Add(item.Symbol);
				}
				group2.Clear();
				foreach (var item in spe.Group2)
				{
					group2.Add(item.Clone());
					set.Add(item.Symbol);
				}
			}

			// All old subscriptions are dropped before the new set is requested, so symbols
			// removed from the pair stop sending quotes.
			SubProxy.UnSubscribeAll();
			SubProxy.SubscribeAsync(set, null, 0);

			//做一个更新
			CalcSpread();
			// Recomputes at once from whatever prices the symbols already hold instead of waiting
			// for the next quote.
			RefreshQuoutationInfo();
		}

		/// <summary>
		/// Each group's value is the sum of quantity times last price plus accrued interest; for
		/// example 100 at 10.0 plus 0 interest gives 1000.
		/// </summary>
		private void CalcSpread()
		{
			//买入总价
			var group1Value = 0.0;
			//卖出总价
            var group2Value = 0.0;
			lock (UpdateObject)
			{
				//分组1
				group1Value = Group1.Sum(x => x.ExecuteQty * (x.Symbol.GetLastPrice() + x.Symbol.AccuredInterest));
				//分组2
				group2Value = Group2.Sum(x => x.ExecuteQty * (x.Symbol.GetLastPrice() + x.Symbol.AccuredInterest));
			}

			//计算正向价值
			var fc = group1Value * ForwardOpportunitySetting.Multiplier3;
			// Forward spread is (M1 × group2 − M2 × group1) / (group1 × M3); with group1 10000,
			// group2 10200 and all multipliers 1 it is (10200 − 10000) / 10000 = 0.02.
			ForwardSpread = fc == 0 ? 0 : (ForwardOpportunitySetting.Multiplier1 * group2Value - ForwardOpportunitySetting.Multiplier2 * group1Value) / fc;

			//计算反向价值
			var bfc = group1Value * BackwardOpportunitySetting.Multiplier3;
			// Backward spread is (M1 × group1 − M2 × group2) / (group1 × M3), so the same 10000
			// and 10200 with unit multipliers give −0.02.
			BackwardSpread = bfc == 0 ? 0 : (BackwardOpportunitySetting.Multiplier1 * group1Value - BackwardOpportunitySetting.Multiplier2 * group2Value) / bfc;

            //是否需要报警
            IsForwardOpenChance = ForwardOpportunitySetting.IsOpenNotify && ForwardSpread > ForwardOpportunitySetting.OpenThreshold / 100;
            // Open chances need the spread to exceed the threshold divided by 100, and close
            // chances need it below that value; with notification off, the flag is always false.
            IsForwardCloseChance = ForwardOpportunitySetting.IsCloseNotify && ForwardSpread < ForwardOpportunitySetting.CloseThreshold / 100;
            IsBackwarOpenChance = BackwardOpportunitySetting.IsOpenNotify && BackwardSpread > BackwardOpportunitySetting.OpenThreshold / 100;
            IsBackwarCloseChance = BackwardOpportunitySetting.IsCloseNotify && BackwardSpread < BackwardOpportunitySetting.CloseThreshold / 100;
		}

        /// <summary>
        /// Counts across both groups, so a symbol placed in both groups is counted twice.
        /// </summary>
        private void RefreshQuoutationInfo()
        {
            lock (UpdateObject)
            {
                //涨停数
                SurgedLimitCount = group1.Count(x => x.Symbol.Status == SymbolStatus.SurgedLimit) + group2.Count(x => x.Symbol.Status == SymbolStatus.SurgedLimit);

                //停牌数
                SuspensionCount = group1.Count(x => x.Symbol.Status == SymbolStatus.Suspension) + group2.Count(x => x.Symbol.Status == SymbolStatus.Suspension);

                //跌停数
                DeclineLimitCount = group1.Count(x => x.Symbol.Status == SymbolStatus.DeclineLimit) + group2.Count(x => x.Symbol.Status == SymbolStatus.DeclineLimit);
            }
        }

        private void RefreshTradeInfo()
        {
            // Each Count below runs the filtered query over the process list again.
            var ds = PairOrderProcess.PairOrderProcesses;
            var fs = ds.Where(x => x.Pair == this && x.Direction == OperateDirection.Forward);
            // Only the open count is limited to today's date through OpenTime; the opening, closed
            // and closing counts include processes of any date.
            ForwardTodayOpenCount = fs.Count(x => x.OpenTime.Date == DateTimeHelper.Now.Date);
            ForwardTodayOpeningCount = fs.Count(x => x.Status == ArbitrageStatus.Opening);
            // A process counts as closed when its status is Closed or a later value and it has at
            // least one order item.
            ForwardTodayClosedCount = fs.Count(x => x.Status >= ArbitrageStatus.Closed && x.IsHasOrderItem);
            ForwardTodayClosingCount = fs.Count(x => x.Status == ArbitrageStatus.Closing);

            var bs = ds.Where(x => x.Pair == this && x.Direction == OperateDirection.Backward);
            BackwardTodayOpenCount = bs.Count(x => x.OpenTime.Date == DateTimeHelper.Now.Date);
            BackwardTodayOpeningCount = bs.Count(x => x.Status == ArbitrageStatus.Opening);
            BackwardTodayClosedCount = bs.Count(x => x.Status >= ArbitrageStatus.Closed && x.IsHasOrderItem);
            BackwardTodayClosingCount = bs.Count(x => x.Status == ArbitrageStatus.Closing);
        }
		
		/// <summary>
		/// Called from the subscription proxy on each initial or updated quote; it does the same
		/// recalculation as the end of Update.
		/// </summary>
		private void SubProxy_Update(object sender, UpdateEventArgs e)
		{
            CalcSpread();
            RefreshQuoutationInfo();
		}

        /// <summary>
        /// 获取编辑器
        /// </summary>
        /// <returns></returns>
		internal SymbolPairEditor GetEditor()
		{
			// AddOrUpdate later reads the editor's Parent to decide between updating this pair and
			// creating a new one.
			return new SymbolPairEditor(this);
		}

		/// <summary>
		/// 删除套利组合
		/// </summary>
		/// <returns></returns>
        internal bool Delete()
        {
            var req = new QRYSetPairsSettingREQ();
            req.PairsNo = PairCode;
            // Only the pair code and flag '1' are sent; the server's answer decides whether the
            // local pair is removed.
            req.UpdateFlag = '1';

            var rsp = PairManagementCore.PlatformProxy.Request(NorraBex.Service.ConstService.Trade, req, Timeout.Short);
            if (rsp != null
                && rsp.IsSuccess
                && rsp.Package != null
                 && rsp.Package.MsgCode == QRYSetPairsSettingANS.MSGCODE)
            {
                var ans = rsp.Package.Message as QRYSetPairsSettingANS;
                if (ans != null  && (ans.ErrorMessage == null || ans.ErrorMessage.ErrCode == Protocol.ErrorMessages.SUCCESS))
                {
                    // After success the quote subscription is released first, then the pair leaves
                    // the registry, and listeners get 'D' with the removed pair.
                    Dispose();
                    MySymbolPairs.Remove(this);
                    OnSymbolPairChanged(this, 'D');
                    return true;
                }
            }
            // Any failed request or error answer leaves the pair registered and subscribed, and no
            // reason is returned to the caller.
            return false;
        }

        internal void Dispose()
        {
            // The IsDisposed check makes repeated calls harmless, and exceptions from disposing
            // are swallowed.
            if ((SubProxy != null && !SubProxy.IsDisposed))
            {
                try
                {
                    SubProxy.Dispose();
                }
                catch (Exception)
                {
                }
            }
        }
		#endregion
	}
}
