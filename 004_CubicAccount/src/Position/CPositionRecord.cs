/*
 * Holds one credit-account stock position for one side, keyed by exchange, stock, registration and
 * side. A record is built by CreateCPositionRecord from either a query answer item or a pushed
 * holding item, and is later refreshed by Update. Both paths first copy the raw server fields and
 * then call UpdateLocalInfo. UpdateLocalInfo derives real-time quantity, cost price, realized
 * income and average prices, then calls SetFloatPL for the price-driven values. SetFloatPL reads
 * the symbol's last price and also runs again for 'B' records whenever credit stock settings
 * change. Every setter raises OnPropertyChanged so bound views refresh.
 */
using System;
using System.Linq;
using Cubic.Quotation;
using QuadeRia.Common;
using System.Diagnostics.Contracts;

namespace Cubic.Account.Position
{
	/// <summary>
	/// 持仓类
	/// </summary>
	public class CPositionRecord : PositionRecordBase
	{
		#region 信赖相关
		/// <summary>
		/// The code only tests this value against 'B'. 'B' records get a credit assure rate, copy
		/// the day's open and close-frozen quantities, and use the long-side formulas; any other
		/// value takes the other branches.
		/// </summary>
		private Char _BSType = default(Char);
		//自构造
		private Double marketValue = default(Double);
		private Double floatPnl = default(Double);
		private Double floatPnlRate = default(Double);
		private Double tdTotalOpenAmt = default(Double);
		private Double openAvgPrice = default(Double);
		private Double tdTotalCloseAmt = default(Double);
		private Double closeAvgtPrice = default(Double);
		private Double tdTotalOpenFee = default(Double);
		private Double tdTotalCloseFee = default(Double);
		private Int64 unCirculatingShareQty = default(Int64);
		private Double realtimeCostPrice = default(Double);
		private Double realizedIncome = default(Double);

		/// <summary>
		/// Copied as-is from the server message and never recomputed locally, unlike RealizedIncome
		/// and FloatPnl.
		/// </summary>
		private Double totalPnl = default(Double);

		private Int64 previousQty = 0;
		private Int64 tdCloseFrozenQty = default(Int64);
		private Int64 tdOpenQty = default(Int64);
		private Int64 needSettleQty = default(Int64);
		private Int64 exceptFrozenQty = default(Int64);
		private Double previousCostAmt = default(Double);
		private Int64 tdOpeningQty = default(Int64);
		private Double creditAssureRate = default(Double);
		private Double creditAssureRateStkValue = default(Double);
		private Int64 currentCreditUsedQty = default(Int64);
		private Double currentCreditCostAmt = default(Double);
		private Double currentCreditCashAmt = default(Double);

		/// <summary>
		/// 买卖方向
		/// </summary>
		public Char BSType
		{
			get { return _BSType; }
			// Each setter passes its property name as a literal string to OnPropertyChanged, so
			// renaming a property means changing that string too, or listeners stop seeing the
			// change.
			private set
			{
				_BSType = value;
				OnPropertyChanged("BSType");
			}
		}

		/// <summary>
		/// 实时持仓市值
		/// </summary>
		public Double MarketValue
		{
			// Recomputed in SetFloatPL from RealTimePositionQty and the last price plus accrued
			// interest; it is never taken from a message.
			get { return marketValue; }
			private set
			{
				marketValue = value;
				OnPropertyChanged("MarketValue");
			}
		}

		/// <summary>
		/// 实时持仓浮动盈亏
		/// </summary>
		public Double FloatPnl
		{
			get { return floatPnl; }
			private set
			{
				floatPnl = value;
				OnPropertyChanged("FloatPnl");
			}
		}

		/// <summary>
		/// 实时浮动盈亏比例
		/// </summary>
		public Double FloatPnlRate
		{
			get { return floatPnlRate; }
			private set
			{
				floatPnlRate = value;
				OnPropertyChanged("FloatPnlRate");
			}
		}

		/// <summary>
		/// 总开仓成本
		/// </summary>
		public Double TdTotalOpenAmt
		{
			get { return tdTotalOpenAmt; }
			private set
			{
				tdTotalOpenAmt = value;
				OnPropertyChanged("TdTotalOpenAmt");
			}
		}

		/// <summary>
		/// 开仓均价
		/// </summary>
		public Double OpenAvgPrice
		{
			get { return openAvgPrice; }
			private set
			{
				openAvgPrice = value;
				OnPropertyChanged("OpenAvgPrice");
			}
		}

		/// <summary>
		/// 当日总平仓收入
		/// </summary>
		public Double TdTotalCloseAmt
		{
			get { return tdTotalCloseAmt; }
			private set
			{
				tdTotalCloseAmt = value;
				OnPropertyChanged("TdTotalCloseAmt");
			}
		}

		/// <summary>
		/// 平仓均价
		/// </summary>
		public Double CloseAvgtPrice
		{
			get { return closeAvgtPrice; }
			private set
			{
				closeAvgtPrice = value;
				OnPropertyChanged("CloseAvgtPrice");
			}
		}

		/// <summary>
		/// 总开仓发生的费用
		/// </summary>
		public Double TdTotalOpenFee
		{
			get { return tdTotalOpenFee; }
			private set
			{
				tdTotalOpenFee = value;
				OnPropertyChanged("TdTotalOpenFee");
			}
		}

		/// <summary>
		/// 总平仓费用
		/// </summary>
		public Double TdTotalCloseFee
		{
			get { return tdTotalCloseFee; }
			private set
			{
				tdTotalCloseFee = value;
				OnPropertyChanged("TdTotalCloseFee");
			}
		}

		/// <summary>
		/// 非流通股
		/// </summary>
		public Int64 UnCirculatingShareQty
		{
			get { return unCirculatingShareQty; }
			private set
			{
				unCirculatingShareQty = value;
				OnPropertyChanged("UnCirculatingShareQty");
			}
		}

		/// <summary>
		/// 实时成本价
		/// </summary>
		public Double RealtimeCostPrice
		{
			// Derived in UpdateLocalInfo from today's open amount and fee plus the previous cost,
			// divided by today's open plus previous quantity; it is 0 when that quantity sum is 0.
			get { return realtimeCostPrice; }
			private set
			{
				realtimeCostPrice = value;
				OnPropertyChanged("RealtimeCostPrice");
			}
		}

		/// <summary>
		/// 实时实现盈亏
		/// </summary>
		public Double RealizedIncome
		{
			// Derived in UpdateLocalInfo from today's close amount, close fee and the real-time
			// cost price, with a sign that depends on BSType.
			get { return realizedIncome; }
			private set
			{
				realizedIncome = value;
				OnPropertyChanged("RealizedIncome");
			}
		}
		public Double TotalPnl
		{
			get { return totalPnl; }
			private set
			{
				totalPnl = value;
				OnPropertyChanged("TotalPnl");
			}
		}

		/// <summary>
		/// 昨持仓
		/// </summary>
		public Int64 PreviousQty
		{
			get { return previousQty; }
			private set
			{
				previousQty = value;
				OnPropertyChanged("PreviousQty");
			}
		}

		/// <summary>
		/// 当日平仓冻结
		/// </summary>
		public Int64 TdCloseFrozenQty
		{
			get { return tdCloseFrozenQty; }
			private set
			{
				tdCloseFrozenQty = value;
				OnPropertyChanged("TdCloseFrozenQty");
			}
		}

		/// <summary>
		/// 当日开仓
		/// </summary>
		public Int64 TdOpenQty
		{
			get { return tdOpenQty; }
			private set
			{
				tdOpenQty = value;
				OnPropertyChanged("TdOpenQty");
			}
		}

		/// <summary>
		/// 需要交收
		/// </summary>
		public Int64 NeedSettleQty
		{
			// For 'B' records this quantity is subtracted from RealTimePositionQty in FloatPnl and
			// in the FloatPnlRate guard.
			get { return needSettleQty; }
			private set
			{
				needSettleQty = value;
				OnPropertyChanged("NeedSettleQty");
			}
		}

		/// <summary>
		/// 待成交冻结
		/// </summary>
		public Int64 ExceptFrozenQty
		{
			get { return exceptFrozenQty; }
			private set
			{
				exceptFrozenQty = value;
				OnPropertyChanged("ExceptFrozenQty");
			}
		}

		/// <summary>
		/// 昨持仓成本
		/// </summary>
		public Double PreviousCostAmt
		{
			get { return previousCostAmt; }
			private set
			{
				previousCostAmt = value;
				OnPropertyChanged("PreviousCostAmt");
			}
		}

		/// <summary>
		/// 当日买入在途
		/// </summary>
		public Int64 TdOpeningQty
		{
			get { return tdOpeningQty; }
			private set
			{
				tdOpeningQty = value;
				OnPropertyChanged("TdOpeningQty");
			}
		}

		/// <summary>
		/// 保证金比例
		/// </summary>
		public Double CreditAssureRate
		{
			// Set only in the constructor and in the credit-stock-change handler, and only for 'B'
			// records. It stays 0.0 when the credit stock has a nonzero CreditAssureFlag or is not
			// found.
			get { return creditAssureRate; }
			private set
			{
				creditAssureRate = value;
				OnPropertyChanged("CreditAssureRate");
			}
		}

		/// <summary>
		/// 保证金折算市值
		/// </summary>
		public Double CreditAssureRateStkValue
		{
			get { return creditAssureRateStkValue; }
			private set
			{
				creditAssureRateStkValue = value;
				OnPropertyChanged("CreditAssureRateStkValue");
			}
		}
		/// <summary>
		/// 当前使用信用数量
		/// </summary>
		public Int64 CurrentCreditUsedQty
		{
			// Subtracted, valued at the current price, from MarketValue before CreditAssureRate is
			// applied in SetFloatPL.
			get { return currentCreditUsedQty; }
			private set
			{
				currentCreditUsedQty = value;
				OnPropertyChanged("CurrentCreditUsedQty");
			}
		}

		/// <summary>
		/// 当前使用信用总成本
		/// </summary>
		public Double CurrentCreditCostAmt
		{
			get { return currentCreditCostAmt; }
			private set
			{
				currentCreditCostAmt = value;
				OnPropertyChanged("CurrentCreditCostAmt");
			}
		}

		/// <summary>
		/// 信用账户资金
		/// </summary>
		public Double CurrentCreditCashAmt
		{
			get { return currentCreditCashAmt; }
			private set
			{
				currentCreditCashAmt = value;
				OnPropertyChanged("CurrentCreditCashAmt");
			}
		}
		/// <summary>
		/// Built once in the constructor from the same exchange, stock, registration and side
		/// values, and returned unchanged by GetKey.
		/// </summary>
		private readonly CPositionKey Key;
		#endregion

		/// <summary>
		/// BSType is assigned before Key is built because the key takes its side from the property.
		/// </summary>
		private CPositionRecord(String StkID, Char ExchID, Char bstype, String RegID, AccountInfo acctid)
			: base(StkID, ExchID, RegID, acctid)
		{
			this.BSType = bstype;
			this.Key = new CPositionKey(ExchID, StkID, RegID, this.BSType);
			// For 'B' the credit stock is looked up by exchange, stock and the account's internal
			// and third-system ids. A CreditAssureFlag of 0 takes the stock's rate; any other flag
			// sets the rate to 0.0.
			if (this.BSType == 'B')
			{
				CreditStock creditStock = AccountCenter.Instance.GetCreditStock(ExchID, StkID, AcctID.InternalAcctId, AcctID.ThirdSystemId);
				if (creditStock != null)
				{
					if (creditStock.CreditAssureFlag == 0)
					{
						CreditAssureRate = creditStock.CreditAssureRate;
					}
					else
					{
						CreditAssureRate = 0.0;
					}
				}
				// The handler repeats the same lookup on every CreditStockChanged event and then
				// reruns SetFloatPL, so CreditAssureRateStkValue follows the new rate. When the
				// stock is not found, both the rate and the values are left as they were.
				AccountCenter.Instance.CreditStockChanged += (o, e) =>
				{
					CreditStock cs = AccountCenter.Instance.GetCreditStock(ExchID, StkID, AcctID.InternalAcctId, AcctID.ThirdSystemId);
					if (cs != null)
					{
						if (cs.CreditAssureFlag == 0)
						{
							CreditAssureRate = cs.CreditAssureRate;
						}
						else
						{
							CreditAssureRate = 0.0;
						}
						SetFloatPL();
					}
				};
			}
		}

		/// <summary>
		/// Rebuilds a record from an existing key, for example an empty placeholder with no
		/// quantities yet.
		/// </summary>
		internal CPositionRecord(CPositionKey key, AccountInfo acctid)
			: this(key.StkID, key.ExchID, key.BSType, key.RegID, acctid)
		{ }

		/// <summary>
		/// Returns null unless StkID and RegID are non-blank and ExchID and BSType are non-default
		/// chars. Any exception thrown during construction or computation is swallowed and also
		/// yields null, so callers must check the result.
		/// </summary>
		internal static CPositionRecord CreateCPositionRecord(Protocol.QRYCreditPositionANS.CreditPositionGroup.CreditPositionGroupItem item, AccountInfo acctid)
		{
			if (!String.IsNullOrWhiteSpace(item.StkID) &&
				item.ExchID != default(Char) &&
				!String.IsNullOrWhiteSpace(item.RegID) &&
				item.BSType != default(Char))
			{
				try
				{
					// The object initializer assigns through the private setters, so each field
					// raises its change notification before the derived values exist.
					CPositionRecord cPosition = new CPositionRecord(item.StkID, item.ExchID, item.BSType, item.RegID, acctid)
					{
						LastModifyTime = item.LastModifyTime,
						StkName = item.StkName,
						PreviousCostAmt = item.PreviousCostAmt,
						PreviousQty = item.PreviousQty,
						CurrentQty = item.CurrentQty,
						UsableQty = item.UsableQty,
						TdOpeningQty = item.TdOpeningQty,
						TdTotalCloseAmt = item.TDTotalCloseAmt,
						TdTotalCloseFee = item.TDTotalCloseFee,
						TdTotalCloseQty = item.TDTotalCloseQty,
						TdTotalOpenAmt = item.TDTotalOpenAmt,
						TdTotalOpenFee = item.TDTotalOpenFee,
						TdTotalOpenQty = item.TDTotalOpenQty,
						TotalPnl = item.TotalPnL,
						UnCirculatingShareQty = item.UnCirculatingShareQty,
						ExceptFrozenQty = item.ExceptFrozenQty,
						NeedSettleQty = item.NeedSettleQty,
						CurrentCreditCashAmt = item.CurrentCreditCashAmt,
						CurrentCreditCostAmt = item.CurrentCreditCostAmt,
						CurrentCreditUsedQty = item.CurrentCreditUsedQty
					};
					// Only 'B' records copy these two quantities; for other sides they stay 0 and
					// add nothing to RealTimePositionQty.
					if (cPosition.BSType == 'B')
					{
						cPosition.TdOpenQty = item.TDOpenQty;
						cPosition.TdCloseFrozenQty = item.TDCloseFrozenQty;
					}
					// Must run after every raw field is set, because all derived values read those
					// fields.
					cPosition.UpdateLocalInfo();
					return cPosition;
				}
				catch (System.Exception)
				{ }
			}
			return null;
		}

		 
		/// <summary>
		/// Builds a record from a pushed holding item. The item must be non-null with non-blank
		/// StkID and RegID; BSType is not checked here. Exceptions yield null, as in the other
		/// factory.
		/// </summary>
		internal static CPositionRecord CreateCPositionRecord(Protocol.ShareHoldingDetail.GroupShareHoldingDetails.GroupShareHoldingDetailsItem rts, AccountInfo acctid)
		{
			if (rts != null &&
				!String.IsNullOrWhiteSpace(rts.StkID) &&
				rts.ExchID != null &&
				!String.IsNullOrWhiteSpace(rts.RegID))
			{
				try
				{

					CPositionRecord cPosition = new CPositionRecord(rts.StkID, rts.ExchID, rts.BSType, rts.RegID, acctid)
					{
						LastModifyTime = rts.LastModifyTime,
						StkName = rts.StkName,
						CurrentQty = rts.CurrentQty,
						PreviousCostAmt = rts.PreviousCostAmt,
						PreviousQty = rts.PreviousQty,
						UsableQty = rts.UsableQty,
						TdOpeningQty = rts.TdOpeningQty,
						TdTotalCloseAmt = rts.TDTotalCloseAmt,
						TdTotalCloseFee = rts.TDTotalCloseFee,
						TdTotalCloseQty = rts.TDTotalCloseQty,
						TdTotalOpenAmt = rts.TDTotalOpenAmt,
						TdTotalOpenFee = rts.TDTotalOpenFee,
						TdTotalOpenQty = rts.TDTotalOpenQty,
						TotalPnl = rts.TotalPnL,
						UnCirculatingShareQty = rts.UnCirculatingShareQty,
						ExceptFrozenQty = rts.ExceptFrozenQty,
						NeedSettleQty = rts.NeedSettleQty,
						CurrentCreditCashAmt = rts.CurrentCreditCashAmt,
						CurrentCreditCostAmt = rts.CurrentCreditCostAmt,
						CurrentCreditUsedQty = rts.CurrentCreditUsedQty
					};
					if (cPosition.BSType == 'B')
					{
						cPosition.TdOpenQty = rts.TDOpenQty;
						cPosition.TdCloseFrozenQty = rts.TDCloseFrozenQty;
					}
					cPosition.UpdateLocalInfo();
					return cPosition;
				}
				catch (System.Exception)
				{ }
			}
			return null;
		}


		/// <summary>
		/// Does nothing while Symbol is null, so price-driven values keep their last results until
		/// a quote source is attached.
		/// </summary>
		protected override void SetFloatPL()
		{
			if (Symbol != null)
			{
				base.NewPrice = this.Symbol.GetLastPrice();
				if (this.BSType == 'B')
				{
					// Example: a quantity of 1000, price 10 and no accrued interest give a
					// MarketValue of 10000. With a cost of 9 and 200 needing settlement, FloatPnl
					// = (10-9)*800 = 800 and FloatPnlRate = (10-9)/9 ≈ 0.111. The rate is 0 when
					// the cost is not positive or the quantity less NeedSettleQty is 0.
					this.MarketValue = RealTimePositionQty * (NewPrice + Symbol.AccuredInterest);
					this.FloatPnl = ((NewPrice - RealtimeCostPrice) * (this.RealTimePositionQty - this.NeedSettleQty));
					this.FloatPnlRate = RealtimeCostPrice > 0 && ((RealTimePositionQty - NeedSettleQty) != 0) ?
						(NewPrice + Symbol.AccuredInterest - this.RealtimeCostPrice) / RealtimeCostPrice : 0.0;
					// Continuing the example, with 300 credit-used shares and a rate of 0.5:
					// (10000 - 300*10) * 0.5 = 3500.
					this.CreditAssureRateStkValue = (MarketValue - CurrentCreditUsedQty * (NewPrice + Symbol.AccuredInterest)) * this.CreditAssureRate;
				}
				else
				{
					// On this side MarketValue counts only a negative quantity: -500 at 10 gives
					// 5000, and any positive quantity gives 0. FloatPnl uses only the non-negative
					// part, so -500 gives 0 and 400 with a cost of 12 gives (12-10)*400 = 800.
					this.MarketValue = (Math.Abs(Math.Min(RealTimePositionQty, 0)) * (NewPrice + Symbol.AccuredInterest));
					this.FloatPnl = (RealtimeCostPrice - NewPrice) * (Math.Max(RealTimePositionQty, 0));
					this.FloatPnlRate = RealtimeCostPrice > 0 && ((RealTimePositionQty - NeedSettleQty) != 0) ?
						(RealtimeCostPrice - (NewPrice + Symbol.AccuredInterest)) / RealtimeCostPrice : 0.0;
				}
			}
		}

		public override PositionKeyBase GetKey()
		{
			return Key;
		}

		/// <summary>
		/// Applies the snapshot only if it is newer than the current LastModifyTime. That
		/// check, the field copies and the recompute all run under syncRoot.
		/// </summary>
		internal override bool Update(Protocol.ShareHoldingDetail.GroupShareHoldingDetails.GroupShareHoldingDetailsItem RTS)
		{
			if (RTS != null)
			{
				lock (syncRoot)
				{
					// An equal or older timestamp is rejected. The same snapshot replayed returns
					// false and raises no PositionChanged.
					if (RTS.LastModifyTime > LastModifyTime)
					{
						LastModifyTime = RTS.LastModifyTime;
					}
					else
					{
						return false;
					}
				#region  T

				// As in the factory methods, TdOpenQty and TdCloseFrozenQty are copied only for
				// 'B' records.
				CurrentQty = RTS.CurrentQty;
				PreviousCostAmt = RTS.PreviousCostAmt;
				PreviousQty = RTS.PreviousQty;
				UsableQty = RTS.UsableQty;
				TdOpeningQty = RTS.TdOpeningQty;
				if (BSType == 'B')
					TdOpenQty = RTS.TDOpenQty;
				TotalPnl = RTS.TotalPnL;
				TdTotalCloseAmt = RTS.TDTotalCloseAmt;
				TdTotalCloseQty = RTS.TDTotalCloseQty;
				TdTotalCloseFee = RTS.TDTotalCloseFee;
				TdTotalOpenAmt = RTS.TDTotalOpenAmt;
				TdTotalOpenFee = RTS.TDTotalOpenFee;
				TdTotalOpenQty = RTS.TDTotalOpenQty;
				if (BSType == 'B')
					TdCloseFrozenQty = RTS.TDCloseFrozenQty;
				ExceptFrozenQty = RTS.ExceptFrozenQty;
				UnCirculatingShareQty = RTS.UnCirculatingShareQty;
				NeedSettleQty = RTS.NeedSettleQty;
				CurrentCreditCashAmt = RTS.CurrentCreditCashAmt;
				CurrentCreditCostAmt = RTS.CurrentCreditCostAmt;
				CurrentCreditUsedQty = RTS.CurrentCreditUsedQty;
				#endregion
				// Runs inside the lock so that the derived values match the fields just copied.
				UpdateLocalInfo();
				}
				// Raised after the lock is released, and only when the snapshot was applied.
				OnPositionChanged(false);
				return true;
			}
			return false;

		}

		private void UpdateLocalInfo()
		{
			// Sums usable, close-frozen, opened-today, pending-fill-frozen and to-settle
			// quantities. In this class only 'B' records set TdCloseFrozenQty and TdOpenQty.
			RealTimePositionQty = (UsableQty + TdCloseFrozenQty + TdOpenQty + ExceptFrozenQty + NeedSettleQty);
			// Example: 1000 previous shares costing 9000 plus 500 opened today for 5000 and a fee
			// of 10 give (5000+10+9000)/1500 ≈ 9.34.
			RealtimeCostPrice = TdTotalOpenQty + PreviousQty == 0 ? 0 : (TdTotalOpenAmt + TdTotalOpenFee + PreviousCostAmt) / (TdTotalOpenQty + PreviousQty);
			// For 'B' the close fee lowers income. Example: closing 300 for 3000 with a fee of 5
			// at a cost of 9.34 gives 3000-5-2802 = 193. The other side negates close amount plus
			// fee minus cost.
			if (BSType == 'B')
			{
				RealizedIncome = (TdTotalCloseAmt - TdTotalCloseFee - RealtimeCostPrice * TdTotalCloseQty);
			}
			else
				RealizedIncome = -(TdTotalCloseAmt + TdTotalCloseFee - RealtimeCostPrice * TdTotalCloseQty);
			// Called after RealtimeCostPrice is updated, because SetFloatPL reads it.
			SetFloatPL();
			// Both averages leave fees out and are 0 when their quantity is 0. Example: 5000 over
			// 500 shares opened gives 10.
			OpenAvgPrice = (TdTotalOpenQty) == 0 ? 0 : TdTotalOpenAmt / (TdTotalOpenQty);
			CloseAvgtPrice = (TdTotalCloseQty) == 0 ? 0 : TdTotalCloseAmt / (TdTotalCloseQty);
		}
	}
}
