/*
 * Keeps the funds picture of a credit (margin) trading account. Credit figures are copied in from
 * gateway pushes and multi-account query replies. Derived figures are then recomputed locally from
 * the position records: market value, total assets, credit usable funds, short liability and
 * margin-used funds. A per-account commission table is fetched once from the trade service and
 * cached, and GetCreditEstimateQty uses it with the derived figures to estimate the largest order
 * quantity for each order-type flag. The estimates read fields that the update methods and
 * UpdateAccountLocalInfo write, so they only reflect whatever was last copied in and recomputed.
 * CCustTradingFee is the plain rate record the table holds, with a zero-rate default for missing
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CN = Cubic.Connection;
using Q = Cubic.Quotation;
using QUABETRO;
using NorraBex;

namespace Cubic.Account
{
    /// <summary>
    /// 计算账户资金状况信息
    /// </summary>
    public class CAccountInfo: AccountInfo 
    {
        /// <summary>
        /// Passes the attribute and internal account id to the base class, then builds the position
        /// container for this account.
        /// </summary>
        internal CAccountInfo(char attribute, long internalAcctId)
            :base(attribute, internalAcctId)
        {
            // The container is given this account as owner. UpdateAccountLocalInfo iterates its
            // Positions, and GetCreditEstimateQty casts it to CAcctPosition, so both rely on it
            // being set here.
            this.Position = new Position.CAcctPosition(this);
        }

        #region 属性

        /// <summary>
        /// 转换后账户
        /// </summary>
        private long? attachInternalAcctId;
        /// <summary>
        /// 获取信用账户对应的现货账户
        /// 注：成组的账户只有信用账户，则现货账户编号为信用账户编号，后同
        /// </summary>
        public long? AttachInternalAcctId { get { return attachInternalAcctId; } private set { attachInternalAcctId = value; this.OnPropertyChanged("AttachInternalAcctId"); } }
        /// <summary>
        /// 是否存在关联股东账户
        /// </summary>
        public bool HasAttachInternalAcctId { get { return attachInternalAcctId != null && attachInternalAcctId != 0; } }
        /// <summary>
        /// 股票市值
        /// </summary>
        private double stkValue;
        /// <summary>
        /// 股票市值
        /// </summary>
        public double StkValue { get { return stkValue; } private set { stkValue = value; this.OnPropertyChanged("StkValue"); } }
        /// <summary>
        /// 总资产
        /// </summary>
        private double totalAssets;
        /// <summary>
        /// 总资产
        /// </summary>
        public double TotalAssets { get { return totalAssets; } private set { totalAssets = value; this.OnPropertyChanged("TotalAssets"); } }
        /// <summary>
        /// 信用总额度
        /// </summary>
        private double maxTotalCreditAmt;
        /// <summary>
        /// 信用总额度
        /// </summary>
        public double MaxTotalCreditAmt { get { return maxTotalCreditAmt; } private set { maxTotalCreditAmt = value; this.OnPropertyChanged("MaxTotalCreditAmt"); } }
        /// <summary>
        /// 限制的融资负债总额
        /// </summary>
        private double maxCreditCashAmt;
        /// <summary>
        /// 限制的融资负债总额
        /// </summary>      
        public double MaxCreditCashAmt { get { return maxCreditCashAmt; } private set { maxCreditCashAmt = value; this.OnPropertyChanged("MaxCreditCashAmt"); } }
        /// <summary>
        /// 限制的融券负债总额
        /// </summary>
        private double maxCreditShareAmt;
        /// <summary>
        /// 限制的融券负债总额
        /// </summary>
        public double MaxCreditShareAmt { get { return maxCreditShareAmt; } private set { maxCreditShareAmt = value; this.OnPropertyChanged("MaxCreditShareAmt"); } }
        /// <summary>
        /// 昨日负债总额
        /// </summary>
        private double previousCreditCashAmt;
        /// <summary>
        /// 昨日负债总额
        /// </summary>
        public double PreviousCreditCashAmt { get { return previousCreditCashAmt; } private set { previousCreditCashAmt = value; this.OnPropertyChanged("PreviousCreditCashAmt"); } }
        /// <summary>
        /// 当前融资负债总额
        /// </summary>
        private double currentCreditCashAmt;
        /// <summary>
        /// 当前融资负债总额
        /// </summary>
        public double CurrentCreditCashAmt { get { return currentCreditCashAmt; } private set { currentCreditCashAmt = value; this.OnPropertyChanged("CurrentCreditCashAmt"); } }
        /// <summary>
        /// 当前融资买入冻结仓位总额
        /// </summary>
        private double currentCreditFrozenAmt;
        /// <summary>
        /// 当前融资买入冻结仓位总额
        /// </summary>
        public double CurrentCreditFrozenAmt { get { return currentCreditFrozenAmt; } private set { currentCreditFrozenAmt = value; this.OnPropertyChanged("CurrentCreditFrozenAmt"); } }
        /// <summary>
        /// 融资利息欠费
        /// </summary>
        private double creditCashInterest;
        /// <summary>
        /// 融资利息欠费
        /// </summary>
        public double CreditCashInterest { get { return creditCashInterest; } private set { creditCashInterest = value; this.OnPropertyChanged("CreditCashInterest"); } }
        /// <summary>
        /// 融资费用欠费
        /// </summary>
        private double creditCashFee;
        /// <summary>
        /// 融资费用欠费
        /// </summary>
        public double CreditCashFee { get { return creditCashFee; } private set { creditCashFee = value; this.OnPropertyChanged("CreditCashFee"); } }
        /// <summary>
        /// 融券利息欠费
        /// </summary>
        private double creditShareInterest;
        /// <summary>
        /// 融券利息欠费
        /// </summary>
        public double CreditShareInterest { get { return creditShareInterest; } private set { creditShareInterest = value; this.OnPropertyChanged("CreditShareInterest"); } }
        /// <summary>
        /// 融券费用欠费
        /// </summary>
        private double creditShareFee;
        /// <summary>
        /// 融券费用欠费
        /// </summary>
        public double CreditShareFee { get { return creditShareFee; } private set { creditShareFee = value; this.OnPropertyChanged("CreditShareFee"); } }
        /// <summary>
        /// 信用保证金股票市值
        /// </summary>
        private double creditAssureRateStkValue;
        /// <summary>
        /// 信用保证金股票市值
        /// </summary>
        public double CreditAssureRateStkValue { get { return creditAssureRateStkValue; } private set { creditAssureRateStkValue = value; this.OnPropertyChanged("CreditAssureRateStkValue"); } }
        /// <summary>
        /// 待清算金额
        /// </summary>
        private double needSettleAmt;
        /// <summary>
        /// 待清算金额
        /// </summary>
        public double NeedSettleAmt { get { return needSettleAmt; } private set { needSettleAmt = value; this.OnPropertyChanged("NeedSettleAmt"); } }
        /// <summary>
        /// 今日融资买入金额
        /// </summary>
        private double tdCreditCashAmt;
        /// <summary>
        /// 今日融资买入金额
        /// </summary>
        public double TdCreditCashAmt { get { return tdCreditCashAmt; } private set { tdCreditCashAmt = value; this.OnPropertyChanged("TdCreditCashAmt"); } }
        /// <summary>
        /// 今日融资卖出返款金额
        /// </summary>
        private double tdReturnCreditCashAmt;
        /// <summary>
        /// 今日融资卖出返款金额
        /// </summary>
        public double TdReturnCreditCashAmt { get { return tdReturnCreditCashAmt; } private set { tdReturnCreditCashAmt = value; this.OnPropertyChanged("TdReturnCreditCashAmt"); } }

        /// <summary>
        /// 信用账户可用资金（通过BSService2050接口获取的信用账户可用资金，需要加上融资额度）
        /// </summary>
        private double creditShareAmt;
        /// <summary>
        /// 信用账户可用资金（通过BSService2050接口获取的信用账户可用资金，需要加上融资额度）
        /// </summary>
        public double CreditShareAmt
        {
            // Written by Update from the credit block of each push or query reply;
            // UpdateAccountLocalInfo only counts it when it is positive.
            get { return creditShareAmt; }
            internal set
            {
                // Unlike the private setters, which notify on every write, this one compares first
                // and raises the change notification only when the value really differs.
                if (creditShareAmt != value)
                {
                    creditShareAmt = value;
                    this.OnPropertyChanged("CreditShareAmt");
                }
            }

        }

        /// <summary>
        /// 维持担保比例使用资金
        /// </summary>
        private double marginUsedAmt;
        /// <summary>
        /// 维持担保比例使用资金
        /// </summary>
        public double MarginUsedAmt { get { return marginUsedAmt; } private set { marginUsedAmt = value; this.OnPropertyChanged("MarginUsedAmt"); } }
        /// <summary>
        /// 融券当前市值成本
        /// </summary>
        private double creditShareOpeningAmt;
        /// <summary>
        /// 融券当前市值成本
        /// </summary>
        public double CreditShareOpeningAmt { get { return creditShareOpeningAmt; } private set { creditShareOpeningAmt = value; this.OnPropertyChanged("CreditShareOpeningAmt"); } }
        /// <summary>
        /// 融券负债总额
        /// </summary>
        private double creditShareStkValue;
        /// <summary>
        /// 融券负债总额
        /// </summary>
        public double CreditShareStkValue { get { return creditShareStkValue; } private set { creditShareStkValue = value; this.OnPropertyChanged("CreditShareStkValue"); } }

        /// <summary>
        /// 信用账户可用资金(包括现金账户可用+融券的金额（可能为负数）)
        /// </summary>
        private double cUsableAmt;
        /// <summary>
        /// 信用账户可用资金(包括现金账户可用+融券的金额（可能为负数）)
        /// </summary>
        public double CUsableAmt
        {
            // Recomputed on every UpdateAccountLocalInfo as UsableAmt plus CreditShareAmt clamped
            // at zero.
            get { return cUsableAmt; }
            internal set
            {
                // Same compare-before-notify guard, so recomputing an unchanged figure raises no
                // change event.
                if (cUsableAmt != value)
                {
                    cUsableAmt = value;
                    this.OnPropertyChanged("CUsableAmt");
                }
            }
        }

        /// <summary>
        /// Becomes true only after a non-null reply. A failed or timed-out query leaves it false,
        /// so the next GetCustTradingFee call sends the request again.
        /// </summary>
        private bool IsCustTradingFeeInitialized;
        /// <summary>
        /// 股东佣金费率
        /// </summary>
        private readonly List<CCustTradingFee> CustTradingFee = new List<CCustTradingFee>();

        /// <summary>
        /// 获取股东费率
        /// </summary>
        /// <param name="exchId"></param>
        /// <param name="stkType"></param>
        /// <param name="tradeType"></param>
        /// <param name="bsType"></param>
        /// <returns></returns>
        public CCustTradingFee GetCustTradingFee(char exchId, string stkType, string tradeType, char bsType)
        {

            // Double-checked pattern: the outer test skips the lock once the table is loaded. The
            // inner test under the lock stops two threads from both requesting and both adding the
            // same rows.
            if (!IsCustTradingFeeInitialized)
            {
                // Locks on the list's SyncRoot, the same object the lookup below locks. A reader
                // therefore never scans the list while rows are being added.
                lock (((System.Collections.ICollection)CustTradingFee).SyncRoot)
                {
                    if (!IsCustTradingFeeInitialized)
                    {
                        Protocol.QRYStockCustTradingFeeANS ans = null;
                        try
                        {
                            // Queries the trade service with the short timeout. Any exception is
                            // swallowed and leaves ans null, which means the table is not marked
                            // loaded.
                            ans = CN.ConnectionHelper.Request<Protocol.QRYStockCustTradingFeeANS>(CN.ConnectionCenter.ConnCenter, Service.ConstService.Trade_CNS, new Protocol.QRYStockCustTradingFeeREQ(), CN.Timeout.Short);
                        }
                        catch { }
                        if (ans != null)
                        {
                            // A reply with a null group still sets the flag below. An empty table
                            // is then cached, and every lookup falls through to the zero-rate
                            // default.
                            if (ans.AcctStockStdTradingFeeInfoGroup != null)
                            {
                                foreach (Protocol.QRYStockCustTradingFeeANS.AcctStockStdTradingFeeInfo.AcctStockStdTradingFeeInfoItem item in ans.AcctStockStdTradingFeeInfoGroup)
                                {
                                    this.CustTradingFee.Add(new CCustTradingFee
                                    {
                                        ExchID = item.ExchID,
                                        BSType = item.BSType,
                                        StkType = item.StkType,
                                        TradeType = item.TradeType,
                                        CommisionRate = item.CommisionRate,
                                        ValueType = item.ValueType,
                                    });
                                }
                            }
                            // Set inside the lock after all rows are added, so a thread passing
                            // the outer check only sees a complete list.
                            this.IsCustTradingFeeInitialized = true;
                        }
                    }
                }
            }
            CCustTradingFee custTradingFee = null;
            if (this.IsCustTradingFeeInitialized)
            {
                lock (((System.Collections.ICollection)CustTradingFee).SyncRoot)
                {
                    // Tries an exact match on exchange, security type, trade type and side first.
                    // If nothing matches, it retries with BSType 'O' on the same three keys.
                    // Example: a lookup for side 'B' with no 'B' row takes the matching 'O' row.
                    custTradingFee = this.CustTradingFee.FirstOrDefault(x => x.ExchID == exchId && x.StkType == stkType && x.TradeType == tradeType && x.BSType == bsType);
                    if (custTradingFee == null)
                        custTradingFee = this.CustTradingFee.FirstOrDefault(x => x.ExchID == exchId && x.StkType == stkType && x.TradeType == tradeType && x.BSType == 'O');
                }
            }
            // Callers always get a non-null fee. If the table never loaded or no row matched, a
            // zero-commission default is built from the arguments, and estimates then ignore
            // commission.
            return custTradingFee == null ? CCustTradingFee.GetDefaultTradingFee(exchId, stkType, tradeType, bsType) : custTradingFee;
        }

        /// <summary>
        /// 查询当前账户根据不同业务类型、委托类型估算的最大可买可卖数量，如果为零则表示不支持此业务类型
        /// </summary>
        /// <param name="bstype"></param>
        /// <param name="symbol"></param>
        /// <param name="ordertypedetailflag"></param>
        /// <param name="orderprice"></param>
        /// <returns></returns>
        public long GetCreditEstimateQty(char bstype, Q.SymbolBase symbol, string ordertypedetailflag, double orderprice)
        {
            // A null or non-stock symbol yields 0, which the summary treats as "business type not
            // supported".
            if (symbol == null || symbol.SymbolType != Q.SymbolType.Stock)
                return 0;

            // Only sides 'B' and 'S' are handled; any other character falls to default and returns
            // 0.
            switch (bstype)
            {
                case 'B':
                case 'S':
                            // The account must have a RegList entry for the symbol's exchange;
                            // otherwise no quantity is offered.
                            if (!RegList.Any(x => x.ExchID == symbol.ExchID))
                                return 0;

                            // Without an order-type flag none of the branches below applies, so
                            // the method returns early with 0.
                            if (string.IsNullOrWhiteSpace(ordertypedetailflag))
                                return 0;

                            long qty = 0;
                            // Fetched with the caller's side. This may trigger the one-time fee
                            // table load and its network request.
                            CCustTradingFee cCustTradingFee = this.GetCustTradingFee(symbol.ExchID, symbol.Type, symbol.TradeType, bstype);

                            // The flag picks the formula. A flag other than 10–14 leaves qty at 0,
                            // which is still returned below.
                            if (ordertypedetailflag == "10")// 一般买入 10
                            {
                                              
                                if (bstype == 'B')
                                {
                                    // Cost of one lot is lot size × (price + accrued interest) ×
                                    // (1 + commission). Example: lot 100, price 9.9, interest 0.1,
                                    // rate 0.0003 gives 100 × 10 × 1.0003 = 1000.3.
                                    double amt = symbol.LowBuyQtyLimit * (orderprice + symbol.AccuredInterest) * (1 + cCustTradingFee.CommisionRate);
                                    // A zero lot cost (zero lot or zero price with no interest)
                                    // gives 0 lots instead of dividing by zero. The cast truncates
                                    // toward zero, dropping partial lots: usable 5000 / 1000.3 =
                                    // 4.998 becomes 4, so qty is 400.
                                    long n = amt != 0 ? (long)(this.UsableAmt / amt) : 0;
                                    qty = n * symbol.LowBuyQtyLimit;
                                }
                                else if (bstype == 'S')
                                {
                                    // Selling reads the long record keyed by side 'B', not 'S'.
                                    // Its usable quantity is returned as is, without rounding to
                                    // lot size.
                                    var position = this.Position as Cubic.Account.Position.CAcctPosition;
                                    qty = position.GetRecord(symbol.Code, symbol.ExchID, null, 'B').UsableQty;//可卖数量
                                }
                            }
                            else if (ordertypedetailflag == "11")// 融资买入 11
                            {
                                // Margin rate defaults to 0.5. The stock's own financing margin
                                // rate replaces it only when a credit-stock entry exists and its
                                // CreditCashFlag is 0.
                                var creditStock = AccountCenter.Instance.GetCreditStock(symbol.ExchID, symbol.Code, this.InternalAcctId, this.ThirdSystemId);
                                double creditCashMarginRate = 0.5;
                                if (creditStock != null && creditStock.CreditCashFlag == 0)
                                    creditCashMarginRate = creditStock.CreditCashMarginRate;

                                // Available financing is the smaller of the remaining quota and
                                // margin-used funds divided by the margin rate, floored at 0.
                                // Example: max 100000, debt 30000, frozen 10000 gives 60000;
                                // MarginUsedAmt 20000 at 0.5 gives 40000; result 40000. A rate of
                                // 0 or a negative MarginUsedAmt yields 0.
                                double tempCreditAmt = Math.Max(0, Math.Min(this.MaxCreditCashAmt - this.CurrentCreditCashAmt - this.CurrentCreditFrozenAmt, creditCashMarginRate != 0 ? this.MarginUsedAmt / creditCashMarginRate : 0));

                                // Lot cost is computed the same way as for an ordinary buy,
                                // commission included.
                                double amt = symbol.LowBuyQtyLimit * (orderprice + symbol.AccuredInterest) * (1 + cCustTradingFee.CommisionRate);
                                // The same zero guard and truncation as the ordinary buy turn the
                                // financing amount into whole lots.
                                long n = amt != 0 ? (long)(tempCreditAmt / amt) : 0;
                                qty = n * symbol.LowBuyQtyLimit;
                            }
                            else if (ordertypedetailflag == "12")// 融券类型 12
                            {
                                // Same lookup pattern as financing, but it reads the short-sale
                                // flag and margin rate, again defaulting to 0.5.
                                var creditStock = AccountCenter.Instance.GetCreditStock(symbol.ExchID, symbol.Code, this.InternalAcctId, this.ThirdSystemId);
                                double creditShareMarginRate = 0.5;
                                if (creditStock != null && creditStock.CreditShareFlag == 0)
                                    creditShareMarginRate = creditStock.CreditShareMarginRate;

                                // Remaining short quota is the maximum minus the current short
                                // liability minus the value of today's opened shorts. Both are
                                // revalued at last price in UpdateAccountLocalInfo, so a stale
                                // recompute makes this stale too.
                                double tempCreditAmt = Math.Max(0, Math.Min(this.MaxCreditShareAmt - this.CreditShareStkValue - this.CreditShareOpeningAmt, creditShareMarginRate != 0 ? this.MarginUsedAmt / creditShareMarginRate : 0));

                                // The short lot value leaves out the commission factor, unlike the
                                // two buy formulas above.
                                double amt = symbol.LowBuyQtyLimit * (orderprice + symbol.AccuredInterest);
                                long n = amt != 0 ? (long)(tempCreditAmt / amt) : 0;
                                qty = n * symbol.LowBuyQtyLimit;
                            }
                            else if (ordertypedetailflag == "13")// 一般卖出 13
                            {
                                var position = this.Position as Cubic.Account.Position.CAcctPosition;
                                // This branch reads the long ('B') position record, as flag 10
                                // with side 'S' does.
                                qty = position.GetRecord(symbol.Code, symbol.ExchID, null, 'B').UsableQty;//可卖数量
                            }
                            else if (ordertypedetailflag == "14")// 直接还款 14
                            {
                                // Direct repayment also reports the usable quantity of the long
                                // ('B') record, unrounded.
                                var position = this.Position as Cubic.Account.Position.CAcctPosition;
                                qty = position.GetRecord(symbol.Code, symbol.ExchID, null, 'B').UsableQty;//可用数量
                            }

                            // Reached for both sides whatever the flag; an unmatched flag returns
                            // the initial 0.
                            return qty;
                // Any side other than 'B' or 'S' breaks out here.
                default:
                            break;
            }

            // Only reached through the default branch.
            return 0;

        }

        #endregion

        #region 实现抽象方法

        /// <summary>
        /// 使用网关推送更新账户实时信息(注：部分字段不会更新，比如风险度/可取/总资产等)
        /// </summary>
        /// <param name="realtimeinfo"></param>
        /// <returns></returns>
        internal override bool UpdataAccountRealTimeInfo(Protocol.AccountRealTimeInfo realtimeinfo)
        {
            // Stays false when the push is not newer than the stored modify time, and is returned
            // to tell the caller whether anything changed.
            bool isUpdate = false;
            // Takes the instance lock so the time check and every field write below, including the
            // credit block copy in Update, happen as one step.
            lock (this)
            {
                // Pushes no newer than the stored modify time are ignored, so an out-of-order
                // gateway message cannot roll figures back. The lock covers the time check and
                // the field writes below.
                if (realtimeinfo.LastModifyTime > this.LastModifyTime)
                {
                    // Stores the push time first, so any later push must carry a strictly greater
                    // time to be applied.
                    this.LastModifyTime = realtimeinfo.LastModifyTime;
                    isUpdate = true;
                }

                // Only the cash fields and the credit block carry over from a push. Total assets
                // and the other derived figures are left for UpdateAccountLocalInfo to recompute.
                if (isUpdate)
                {
                this.CurrentAmt = realtimeinfo.CurrentAmt;
                this.UsableAmt = realtimeinfo.UsableAmt;
                this.TradeFrozenAmt = realtimeinfo.TradeFrozenAmt;
                this.NeedSettleAmt = realtimeinfo.NeedSettleAmt;
                // The credit sub-block is cast with 'as'. If it is missing or of another type,
                // null is passed and Update leaves every credit field unchanged.
                this.Update(realtimeinfo.GetField(Protocol.AccountCreditInfo.TAGNUM) as Protocol.AccountCreditInfo);
                }
            }
            // True only when the push was newer and its fields were copied.
            return isUpdate;
        }

        /// <summary>
        /// 统一在本地计算账户信息
        /// </summary>
        protected override void UpdateAccountLocalInfo()
        {
            //股票市值
            var stkValue = 0d;
            //信用保证金股票市值
            var creditAssureRateStkValue = 0d;

            //浮动盈亏
            var floatPnl = 0d;
            //持仓盈亏
            var realizedIncome = 0d;
            // The first pass sums market value, collateral market value, float P&L and realized
            // income over every record, long and short. The totals then give total assets = usable
            // + stock value + trade-frozen + pending settlement + CreditShareAmt only when
            // positive; for example, CreditShareAmt −2000 adds 0. CUsableAmt applies the same
            // clamp.
            foreach (Position.CPositionRecord acctRecord in this.Position.Positions)
            {
                //重新统计市值            
                stkValue += acctRecord.MarketValue;
                //信用保证金股票市值
                creditAssureRateStkValue += acctRecord.CreditAssureRateStkValue;
                //重新统计盈亏
                floatPnl += acctRecord.FloatPnl;
                realizedIncome += acctRecord.RealizedIncome;
            }
            //股票市值
            this.StkValue = stkValue;
            //信用保证金股票市值
            this.CreditAssureRateStkValue = creditAssureRateStkValue;
            //浮动盈亏
            this.FloatPnl = floatPnl;
            //持仓盈亏
            this.RealizedIncome = realizedIncome;
            //重新统计总资产
            this.TotalAssets = this.UsableAmt + this.StkValue + this.TradeFrozenAmt + this.NeedSettleAmt + Math.Max(this.CreditShareAmt, 0);
            //总盈亏
            this.TotalPnl = this.ClosePnl + this.RealizedIncome + this.FloatPnl;

            //信用账户可用资金
            this.CUsableAmt = UsableAmt + Math.Max(0, CreditShareAmt);

            #region 计算融券当前市值成本和融券负债
            // Short liability: for each 'S' record, currently borrowed quantity × (last price +
            // accrued interest). Example: 1000 shares at 12.5 with no interest gives 12500.
            double currentCreditShareAmt = 0;
            foreach (Position.CPositionRecord item in this.Position.Positions)
            {
                if (item != null && item.BSType == 'S' && item.Symbol != null)
                    currentCreditShareAmt += item.CurrentCreditUsedQty * (item.Symbol.GetLastPrice() + item.Symbol.AccuredInterest);
            }
            this.CreditShareStkValue = currentCreditShareAmt;
            // The second pass values today's opened short quantity the same way. Together with the
            // figure above, it shrinks the short quota used by flag 12 in GetCreditEstimateQty.
            double creditShareOpeningAmt = 0;
            foreach (Position.CPositionRecord item in this.Position.Positions)
            {
                if (item != null && item.BSType == 'S' && item.Symbol != null)
                    creditShareOpeningAmt += item.TdOpeningQty * (item.Symbol.GetLastPrice() + item.Symbol.AccuredInterest);
            }
            this.CreditShareOpeningAmt = creditShareOpeningAmt;
            #endregion
            // Margin-used funds start from cash. Example: usable 50000, pending settlement 0,
            // financing-frozen 10000, interest arrears 200 gives 50000 − 5000 − 200 = 44800. Fee
            // arrears are not subtracted.
            double tempMarginUsedAmt = 0;//维持担保使用资金
            tempMarginUsedAmt += UsableAmt + NeedSettleAmt;//加上可用资金和待清算资金
            tempMarginUsedAmt -= CurrentCreditFrozenAmt * 0.5;//减去融资买入冻结金额的50%
            tempMarginUsedAmt -= CreditCashInterest + CreditShareInterest;//减去融资利息欠费和融券利息欠费
            foreach (Position.CPositionRecord item in this.Position.Positions)
            {
                if (item != null && item.Symbol != null)
                {
                    double creditAssureRate = 0;
                    // With no credit-stock entry the assure rate stays 0, so the position adds no
                    // collateral, and both margin rates default to 0.5. When an entry exists, all
                    // three rates are taken without checking the flags that the estimate branches
                    // check.
                    double creditCashMarginRate = 0.5;
                    double creditShareMarginRate = 0.5;
                    // Looked up for every position on each recompute, using the account's id and
                    // third-system id.
                    var creditStock = AccountCenter.Instance.GetCreditStock(item.ExchID, item.StkID, this.InternalAcctId, this.ThirdSystemId);
                    if (creditStock != null)
                    {
                        creditAssureRate = creditStock.CreditAssureRate;
                        creditCashMarginRate = creditStock.CreditCashMarginRate;
                        creditShareMarginRate = creditStock.CreditShareMarginRate;
                    }
                    if (item.BSType == 'B')
                    {
                        // The two assure-rate terms add up to assure rate × (MarketValue −
                        // CurrentCreditCostAmt). Financed cash × margin rate is then taken off.
                        // Example: value 20000, cost 8000, rate 0.7 adds 8400; financed cash 8000
                        // at 0.5 removes 4000, a net gain of 4400.
                        tempMarginUsedAmt += creditAssureRate * (item.MarketValue - item.CurrentCreditUsedQty * (item.Symbol.GetLastPrice() + item.Symbol.AccuredInterest));
                        tempMarginUsedAmt += creditAssureRate * (item.CurrentCreditUsedQty * (item.Symbol.GetLastPrice() + item.Symbol.AccuredInterest) - item.CurrentCreditCostAmt);
                        tempMarginUsedAmt -= item.CurrentCreditCashAmt * creditCashMarginRate;
                    }
                    else if (item.BSType == 'S')
                    {
                        // Short side: assure rate × (cost − current value) counts the gain or
                        // loss. Then the full cost is removed, along with margin rate × the
                        // current value of the borrowed quantity and of today's opened quantity.
                        tempMarginUsedAmt += creditAssureRate * (item.CurrentCreditCostAmt - item.CurrentCreditUsedQty * (item.Symbol.GetLastPrice() + item.Symbol.AccuredInterest));
                        tempMarginUsedAmt -= item.CurrentCreditCostAmt;
                        tempMarginUsedAmt -= creditShareMarginRate * item.CurrentCreditUsedQty * (item.Symbol.GetLastPrice() + item.Symbol.AccuredInterest);
                        tempMarginUsedAmt -= creditShareMarginRate * item.TdOpeningQty * (item.Symbol.GetLastPrice() + item.Symbol.AccuredInterest);
                    }
                }
            }
            // Published once after all positions are summed. The setter raises a change
            // notification even when the value is unchanged.
            this.MarginUsedAmt = tempMarginUsedAmt;//更新维持担保比例使用资金
        }

        /// <summary>
        /// Full refresh from a multi-account query reply. The base copies the common fields;
        /// pending settlement and the credit block are copied here without the modify-time check
        /// the push path uses.
        /// </summary>
        internal override void UpdataInfo(Protocol.QRYMultiAccountANS.MultiAccount.MultiAccountItem item)
        {
            base.UpdataInfo(item);
            this.NeedSettleAmt = item.NeedSettleAmt;
            this.Update(item.GetField(Protocol.AccountCreditInfo.TAGNUM) as Protocol.AccountCreditInfo);
        }

        /// <summary>
        /// A null block changes nothing. Otherwise each private setter raises a notification on
        /// every call, even for an unchanged value, while CreditShareAmt notifies only on a real
        /// change.
        /// </summary>
        private void Update(Protocol.AccountCreditInfo aci)
        {
            /*
             * 信用比例计算
             * a.信用保证金合计=账户维持担保比例使用资金
             * b.信用负债总额=融资负债总额+融券负债总额
             * c.总负债=信用保证金合计+信用负债总额+融资利息欠费+融券利息欠费+融资费用欠费+融券费用欠费（逐渐改变）
             * d.信用资产合计=可用资金+股票市值+配股待领取金额＋融资货款余额+融资质押资产＋（融券保证金余额－融券配股待领取金额)+待入账(无需包括)（后续改进）
             * e.信用比例：比值足够大，如大于100，则显示为N/A
             */
            if (aci != null)
            {
                //改变属性==》考虑绑定到界面的情况
                AttachInternalAcctId = aci.AttachInternalAcctId;
                MaxCreditCashAmt = aci.MaxCreditCashAmt;
                CreditCashInterest = aci.CreditCashInterest;
                CreditCashFee = aci.CreditCashFee;
                MaxCreditShareAmt = aci.MaxCreditShareAmt;
                CreditShareInterest = aci.CreditShareInterest;
                CreditShareFee = aci.CreditShareFee;
                CurrentCreditCashAmt = aci.CurrentCreditCashAmt;
                CurrentCreditFrozenAmt = aci.CurrentCreditFrozenAmt;
                MaxTotalCreditAmt = aci.MaxTotalCreditAmt;
                PreviousCreditCashAmt = aci.PreviousCreditCashAmt;
                TdCreditCashAmt = aci.TdCreditCashAmt;
                TdReturnCreditCashAmt = aci.TdReturnCreditCashAmt;
                // Stored as received, even when negative; UpdateAccountLocalInfo clamps it at zero
                // when adding it to total assets and credit usable funds.
                CreditShareAmt = aci.CreditShareAmt;
            }
        }

        #region RTS消息处理

        /// <summary>
        /// 处理RTS消息
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        protected override bool HandleRTSMessage(Protocol.IBusinessMessage message)
        {
            // Only the credit-stock diff message is handled. It updates the shared credit-stock
            // data that the GetCreditStock lookups in this class read; every other message returns
            // false.
            if (message.Code == Protocol.QryCreditStksDiffANS.MSGCODE)
            {
                AccountCenter.Instance.UpdateCreditStock(message as Protocol.QryCreditStksDiffANS);
                return true;
            }
            return false;
        }

        #endregion

        #endregion


    }

    /// <summary>
    /// 佣金费率实体类
    /// </summary>
    public sealed class CCustTradingFee
    {
        #region 内部方法

        /// <summary>
        /// 取得默认佣金费率
        /// </summary>
        /// <param name="exchId"></param>
        /// <param name="stkType"></param>
        /// <param name="tradeType"></param>
        /// <param name="bsType"></param>
        /// <returns></returns>
        internal static CCustTradingFee GetDefaultTradingFee(char exchId, string stkType, string tradeType, char bsType)
        {
            // Built fresh on each call and never added to the cached table. It carries the
            // caller's keys, a zero commission rate and ValueType 0.
            return new CCustTradingFee
            {
                ExchID = exchId,
                StkType = stkType,
                TradeType = tradeType,
                BSType = bsType,
                CommisionRate = 0.00000,
                ValueType = 0,
            };
        }

        #endregion

        /// <summary>
        /// Instances are created only in this assembly, by GetDefaultTradingFee or when the fee
        /// table is loaded.
        /// </summary>
        internal CCustTradingFee()
        {
        }

        #region 属性

        /// <summary>
        /// 交易所
        /// </summary>
        public char ExchID { get; internal set; }
        /// <summary>
        /// 证券类型
        /// </summary>
        public string StkType { get; internal set; }
        /// <summary>
        /// 交易类型
        /// </summary>
        public string TradeType { get; internal set; }
        /// <summary>
        /// 业务类型
        /// </summary>
        public char BSType { get; internal set; }
        /// <summary>
        /// 佣金费率
        /// </summary>
        public double CommisionRate { get; internal set; }
        /// <summary>
        /// 值类型
        /// </summary>
        public short ValueType { get; internal set; }

        #endregion
    }
}
