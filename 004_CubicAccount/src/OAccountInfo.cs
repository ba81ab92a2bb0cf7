/*
 * Models an option account whose money figures come from two sources. A timer polls a server asset
 * query during set trading hours, and pushed real-time values are written under a lock when newer.
 * For every asset field the server answer leaves empty, a flag makes UpdateAccountLocalInfo write
 * a value summed from the positions instead. Customer margin and commission tables are loaded on
 * first use and drive both the margin estimate and the openable-quantity estimate. IsLoginCheck
 * becomes true only once both the validity flag and the settlement-check flag are set, and the
 * timer polls only while it is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

using Protocol;
using QUABETRO;

using Cubic.Quotation;
using Cubic.Account.Position;
using Cubic.Account;



using static NorraBex.Service;

using static Cubic.GlobalInfo.RequestCenter;
using Cubic.GlobalInfo;

using QuadeRia.Common.Helpers;

namespace Cubic.Account
{
    public class OAccountInfo : AccountInfo, Cubic.Account.IOptionMargin
    {
        /// <summary>
        /// Created and started in the constructor, and closed and set to null in Dispose.
        /// </summary>
        private Timer timer;
        /// <summary>
        /// Each refresh flag turns true when the last asset answer left its field null, and false
        /// when it carried a value. The flags start false, so no local value is written for a field
        /// until an answer leaves it empty.
        /// </summary>
        bool refreshUsableAmtFlag = false;
        bool refreshMarginUsedAmtFlag = false;
        bool refreshFloatPnlFlag = false;
        bool refreshTotalEquityFlag = false;
        /// <summary>
        /// 理财账户ID
        /// </summary>
        long? attachInternalAcctId = null;
        double yDMarginUsedAmt;
        double marginUsedAmt;
        double exercisePnl;
        double tdTotalFee;
        double totalEquity;
        double premiumAmt;

        /// <summary>
        /// 多头市值
        /// </summary>
        double optionLongMarketValue;

        /// <summary>
        /// Filled once from the trade service. Readers and the loader both lock on the list's
        /// SyncRoot.
        /// </summary>
        readonly List<OCustMargin> OptionCustMargin = new List<OCustMargin>();
        readonly List<OCustCommision> OptionCustCommision = new List<OCustCommision>();
        /// <summary>
        /// Set only after a non-null answer, so a request that fails is tried again on the next
        /// lookup.
        /// </summary>
        bool IsOptionCustMarginInitialized = false;
        bool IsOptionCustCommisionInitialized = false;

        bool isCheckSettleInfo;
        bool isValidFlag;

        double currentStkValue;

        /// <summary>
        /// Builds an OAcctPosition for the account and starts polling at once.
        /// </summary>
        internal OAccountInfo(char attribute, long internalAcctId)
            : base(attribute, internalAcctId)
        {
            Position = new OAcctPosition(this);
            // The interval is read only here, so later changes reach only accounts built
            // afterwards. A setting of 3 becomes 5 and then 5000 ms; a setting of 10 gives 10000
            // ms.
            int queryInterval = AccountCenter.OptionAccountQueryInterval;
            if (queryInterval < 5)
            {
                queryInterval = 5;
            }
            queryInterval *= 1000;
            // System.Timers raises Elapsed on a thread-pool thread, so polls can run alongside
            // pushes and UI reads.
            timer = new Timer(queryInterval);
            timer.Elapsed += this.timer_Elapsed;
            timer.Start();
        }
        /// <summary>
        /// Each setter stores the server value when there is one. When there is none, it only
        /// raises the flag and keeps the current figure until a local recalculation writes it.
        /// </summary>
        private void SetUsableAmtField(DoubleField usableAmtField)
        {
            if (usableAmtField == null)
            {
                refreshUsableAmtFlag = true;
                return;
            }
            refreshUsableAmtFlag = false;
            this.UsableAmt = usableAmtField;
        }
        private void SetMarginUsedAmtField(DoubleField marginUsedAmtField)
        {
            if (marginUsedAmtField == null)
            {
                refreshMarginUsedAmtFlag = true;
                return;
            }
            refreshMarginUsedAmtFlag = false;
            this.MarginUsedAmt = marginUsedAmtField;
        }
        private void SetFloatPnlField(DoubleField floatPnlField)
        {
            if (floatPnlField == null)
            {
                refreshFloatPnlFlag = true;
                return;
            }
            refreshFloatPnlFlag = false;
            this.FloatPnl = floatPnlField;
        }
        private void SetTotalEquityField(DoubleField totalEquityField)
        {
            if (totalEquityField == null)
            {
                refreshTotalEquityFlag = true;
                return;
            }
            refreshTotalEquityFlag = false;
            this.TotalEquity = totalEquityField;
        }
        /// <summary>
        /// Polls the synchronous asset query and routes its four money fields through the setters.
        /// </summary>
        private void QRYAccountAsset()
        {
            try
            {
                Protocol.QrySyncAccountAssetANS qrySyncAccountAssetANS = ReqCenter.Request<Protocol.QrySyncAccountAssetANS>(new Protocol.QrySyncAccountAssetREQ
                {
                    InternalAcctId = this.InternalAcctId
                });

                SetUsableAmtField(qrySyncAccountAssetANS.UsableAmt);
                SetMarginUsedAmtField(qrySyncAccountAssetANS.MarginUsedAmt);
                SetFloatPnlField(qrySyncAccountAssetANS.ProfitAndLoss);
                SetTotalEquityField(qrySyncAccountAssetANS.AssetsTotalValue);

                // Risk degree and stock value are taken as given, without the null routing used
                // for the four fields above.
                this.Real_risk_degree = qrySyncAccountAssetANS.RealRiskDegree;
                this.CurrentStkValue = qrySyncAccountAssetANS.CurrentStkValue;
            }
            catch (Exception ex)
            {
                // On failure, the flags and figures keep their previous values.
                LogHelper.LogErrMsg("查询期权资金异常 {0}", ex.Message);
            }
        }
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // No polling while the login check is false.
                if (!IsLoginCheck)
                {
                    return;
                }
                // DateTime.Parse with only a time gives that time on today's date. Polls therefore
                // run strictly between 9:15 and 11:32, and between 12:58 and 15:02, local time.
                if ((DateTimeHelper.Now > DateTime.Parse("9:15") && DateTimeHelper.Now < DateTime.Parse("11:32"))
                    || (DateTimeHelper.Now > DateTime.Parse("12:58") && DateTimeHelper.Now < DateTime.Parse("15:02")))
                {
                    QRYAccountAsset();
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("查询QrySyncAccountAssetANS异常 {0}", ex.Message);
            }
        }

        #region Public Methods

        /// <summary>
        /// The timer is stopped and released before base disposal, so no poll starts while the
        /// account is torn down.
        /// </summary>
        internal override void Dispose()
        {
            timer.Close();
            timer.Dispose();
            timer = null;
            base.Dispose();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// 理财账户ID
        /// </summary>
        public long? AttachInternalAcctId
        {
            get
            {
                return attachInternalAcctId;
            }
            private set
            {
                this.attachInternalAcctId = value;
                this.OnPropertyChanged("AttachInternalAcctId");
            }
        }
        public bool HasAttachInternalAcctId
        {
            get
            {
                // False both when there is no id and when the id is 0.
                return attachInternalAcctId.HasValue && attachInternalAcctId.Value != 0;
            }
        }
        /// <summary>
        /// 昨日权利仓已占用保证金
        /// </summary>
        public double YDMarginUsedAmt
        {
            get
            {
                return yDMarginUsedAmt;
            }
            protected set
            {
                this.yDMarginUsedAmt = value;
                this.OnPropertyChanged("YDMarginUsedAmt");
            }
        }

        /// <summary>
        /// 权利仓已占用的保证金的总额
        /// </summary>
        public double MarginUsedAmt
        {
            get
            {
                return marginUsedAmt;
            }
            private set
            {
                this.marginUsedAmt = value;
                this.OnPropertyChanged("MarginUsedAmt");
            }
        }

        /// <summary>
        /// 期权行权盈亏
        /// </summary>
        public double ExercisePnl
        {
            get
            {
                return exercisePnl;
            }
            private set
            {
                this.exercisePnl = value;
                this.OnPropertyChanged("ExercisePnl");
            }
        }

        /// <summary>
        /// 当日费用
        /// </summary>
        public double TdTotalFee
        {
            get
            {
                return tdTotalFee;
            }
            private set
            {
                this.tdTotalFee = value;
                this.OnPropertyChanged("TdTotalFee");
            }
        }

        /// <summary>
        /// 总权益
        /// </summary>
        public double TotalEquity
        {
            get
            {
                return totalEquity;
            }
            private set
            {
                this.totalEquity = value;
                this.OnPropertyChanged("TotalEquity");
            }
        }
        /// <summary>
        /// Risk degree: margin in use over total equity (0 while there is no equity), as 006's option asset shows it.
        /// </summary>
        public double Risk_degree { get { return TotalEquity > 0 ? MarginUsedAmt / TotalEquity : 0; } }
        /// <summary>
        /// 当日权利金支出总额
        /// </summary>
        public double PremiumAmt
        {
            get
            {
                return premiumAmt;
            }
            private set
            {
                this.premiumAmt = value;
                this.OnPropertyChanged("PremiumAmt");
            }
        }

        /// <summary>
        /// 期权多头市值
        /// </summary>
        public double OptionLongMarketValue
        {
            get
            {
                return optionLongMarketValue;
            }
            private set
            {
                this.optionLongMarketValue = value;
                this.OnPropertyChanged("OptionLongMarketValue");
            }
        }
        /// <summary>
        /// 获取客户保证金
        /// </summary>
        /// <param name="exchId"></param>
        /// <param name="productId"></param>
        /// <param name="contractSerialNo"></param>
        /// <returns></returns>
        public OCustMargin GetCustMargin(char exchId, string productId, int contractSerialNo)
        {
            // Double-checked loading: the outer check skips the lock once loaded, and the inner
            // check stops a second thread from loading again.
            if (!IsOptionCustMarginInitialized)
            {
                lock (((System.Collections.ICollection)OptionCustMargin).SyncRoot)
                {
                    if (!IsOptionCustMarginInitialized)
                    {
                        Protocol.QRYOptionStockCustMarginANS qryOptionStockCustMarginANS = null;
                        try
                        {
                            // Any exception leaves the answer null, so the table stays unloaded
                            // and the next call requests it again.
                            qryOptionStockCustMarginANS = Cubic.Connection.ConnectionHelper.Request<Protocol.QRYOptionStockCustMarginANS>(Cubic.Connection.ConnectionCenter.ConnCenter, ConstService.Trade_CNS, new Protocol.QRYOptionStockCustMarginREQ { InternalAcctId = InternalAcctId });
                        }
                        catch
                        {

                        }
                        if (qryOptionStockCustMarginANS != null)
                        {
                            if (qryOptionStockCustMarginANS.AcctOptionStockMarginInfoGroup != null)
                            {
                                foreach (QRYOptionStockCustMarginANS.AcctOptionStockMarginInfo.AcctOptionStockMarginInfoItem stockMarginInfo in qryOptionStockCustMarginANS.AcctOptionStockMarginInfoGroup)
                                {
                                    OptionCustMargin.Add(new OCustMargin()
                                    {
                                        ExchID = stockMarginInfo.ExchID,
                                        ContractSerialNo = stockMarginInfo.sortSerial,
                                        F_productId = stockMarginInfo.F_productId,
                                        FeeType = stockMarginInfo.FeeType,
                                        MarginRate1 = stockMarginInfo.MarginRate1,
                                        MarginRate2 = stockMarginInfo.MarginRate2,
                                        MarginAmt = stockMarginInfo.MarginAmt,
                                        ValueType = stockMarginInfo.ValueType,
                                    });
                                }
                            }
                            // A non-null answer with no group still counts as loaded, with an
                            // empty table.
                            this.IsOptionCustMarginInitialized = true;
                        }
                    }
                }
            }
            OCustMargin custMargin = null;
            if (IsOptionCustMarginInitialized)
            {
                lock (((System.Collections.ICollection)OptionCustMargin).SyncRoot)
                {
                    // A row for the exact contract wins. Otherwise the product-wide row with
                    // serial 0 is used. Example: product P, serial 3, with only a serial-0 row,
                    // gives that product row.
                    custMargin = OptionCustMargin.FirstOrDefault(x => x.ExchID == exchId && x.F_productId == productId && x.ContractSerialNo == contractSerialNo);
                    if (custMargin == null)
                    {
                        custMargin = OptionCustMargin.FirstOrDefault(x => x.ExchID == exchId && x.F_productId == productId && x.ContractSerialNo == 0);
                    }
                }
            }
            // With no row at all, or before loading succeeds, a default row is built for the
            // caller and is not stored.
            return custMargin ?? OCustMargin.GetDefaultCustMargin(exchId, productId, contractSerialNo);
        }
        public OCustCommision GetCustCommision(char exchId, string productId, int contractSerialNo)
        {
            if (!IsOptionCustCommisionInitialized)
            {
                lock (((System.Collections.ICollection)OptionCustCommision).SyncRoot)
                {
                    if (!IsOptionCustCommisionInitialized)
                    {
                        QRYOptionStockCustTradingFeeANS qryOptionStockCustTradingFeeANS = null;
                        try
                        {
                            qryOptionStockCustTradingFeeANS = Cubic.Connection.ConnectionHelper.Request<QRYOptionStockCustTradingFeeANS>(Cubic.Connection.ConnectionCenter.ConnCenter, ConstService.Trade_CNS, new QRYOptionStockCustTradingFeeREQ { InternalAcctId = InternalAcctId });
                        }
                        catch
                        {

                        }
                        if (qryOptionStockCustTradingFeeANS != null)
                        {
                            if (qryOptionStockCustTradingFeeANS.AcctOptionStockCustTradingFeeInfoGroup != null)
                            {
                                foreach (QRYOptionStockCustTradingFeeANS.AcctOptionStockCustTradingFeeInfo.AcctOptionStockCustTradingFeeInfoItem stockCustTradingFeeInfo in qryOptionStockCustTradingFeeANS.AcctOptionStockCustTradingFeeInfoGroup)
                                {
                                    OptionCustCommision.Add(new OCustCommision()
                                    {
                                        ExchID = stockCustTradingFeeInfo.ExchID,
                                        ContractSerialNo = stockCustTradingFeeInfo.sortSerial,
                                        F_productId = stockCustTradingFeeInfo.F_productId,
                                        FeeType = stockCustTradingFeeInfo.FeeType,
                                        OpenCloseFee = stockCustTradingFeeInfo.OpenCloseFee,
                                        OpenCloseRate = stockCustTradingFeeInfo.OpenCloseRate,
                                        ExecuteFee = stockCustTradingFeeInfo.ExecuteFee,
                                        ExecuteRate = stockCustTradingFeeInfo.ExecuteRate,
                                        ValueType = stockCustTradingFeeInfo.ValueType,
                                    });
                                }
                            }
                            this.IsOptionCustCommisionInitialized = true;
                        }
                    }
                }
            }
            OCustCommision custCommision = null;
            if (IsOptionCustCommisionInitialized)
            {
                lock (((System.Collections.ICollection)OptionCustCommision).SyncRoot)
                {
                    custCommision = OptionCustCommision.FirstOrDefault(x => x.ExchID == exchId && x.F_productId == productId && x.ContractSerialNo == contractSerialNo);
                    if (custCommision == null)
                    {
                        custCommision = OptionCustCommision.FirstOrDefault(x => x.ExchID == exchId && x.F_productId == productId && x.ContractSerialNo == 0);
                    }
                }
            }
            return custCommision ?? OCustCommision.GetDefaultCustCommision(exchId, productId, contractSerialNo);
        }

        /// <summary>
        /// 根据期权合约信息和该合约买入的数量计算该合约所需的保证金
        /// </summary>
        /// <param name="symbol">期权合约产品代码对象信息,数据来源于合约服务资料库,请注意产品代码的类型</param>
        /// <param name="qty">数额</param>
        /// <returns>返回保证金数值</returns>
        public double GetOptionMarginUsedAmt(CNOSymbol symbol, long qty)
        {
            // Returns 0 for a missing symbol or underlying, and callers treat that as no margin.
            if (symbol == null || symbol.BasicStk == null)
            {
                return 0;
            }
            OCustMargin custMargin = GetCustMargin(symbol.ExchID, symbol.ProductID, symbol.ContractSerialNo);
            double result = 0;
            //0=按标准 1=按金额
            if (custMargin.FeeType == '0')
            {
                double presettlementAmt = 0;
                double dummyValue;
                double margin;
                // The current settlement price is used once it is positive; otherwise the previous
                // settlement price is used.
                if (symbol.SettlementPrice > 0)
                {
                    presettlementAmt = symbol.SettlementPrice;
                }
                else
                {
                    presettlementAmt = symbol.PreSettlementPrice;
                }
                // MarginRate1 times the underlying close, less the amount from GetDummyValue.
                dummyValue = custMargin.MarginRate1 * symbol.BasicStk.ClosePrice - this.GetDummyValue(symbol);
                //期权持有方向是C
                if (symbol.OptionCPFlag == 'C')
                {
                    // Call example: rates 0.2, close 10, strike 11, settlement 0.5. GetDummyValue
                    // gives 1, so dummyValue is 2 - 1 = 1 and margin is 2. The larger is 2, giving
                    // (0.5 + 2) × 10000 × 1 = 25000 for a lot of 10000.
                    margin = symbol.BasicStk.ClosePrice * custMargin.MarginRate2;
                    result = (presettlementAmt + (dummyValue > margin ? dummyValue : margin)) * symbol.ContractTimes * qty; //两者最大值
                }
                else if (symbol.OptionCPFlag == 'P')
                {
                    // Put example: rates 0.2, close 11, strike 10, settlement 0.5. dummyValue is
                    // 2.2 - 1 = 1.2 and margin is 2, so rate is 2.5. The smaller of strike 10 and
                    // 2.5 is 2.5, giving 25000 per lot of 10000.
                    margin = symbol.ExecPrice * custMargin.MarginRate2;
                    double rate = presettlementAmt + (dummyValue > margin ? dummyValue : margin);
                    result = (symbol.ExecPrice > rate ? rate : symbol.ExecPrice) * symbol.ContractTimes * qty;     //两者最小值
                }
            }
            else
            {
                // Fixed amount per contract: qty 3 at MarginAmt 2000 gives 6000. The price and the
                // contract multiplier are not used.
                result = qty * custMargin.MarginAmt;
            }
            return result;
        }
        /// <summary>
        /// For a call this is strike minus underlying close, for anything else close minus strike,
        /// floored at 0. Strike 11 and close 10 give 1 for a call and 0 for a put.
        /// </summary>
        public double GetDummyValue(CNOSymbol optionsymbol)
        {
            double dummyValue = 0;
            if (optionsymbol != null && optionsymbol.BasicStk != null)
            {
                if (optionsymbol.OptionCPFlag == 'C')
                {
                    dummyValue = optionsymbol.ExecPrice - optionsymbol.BasicStk.ClosePrice;
                }
                else
                {
                    dummyValue = optionsymbol.BasicStk.ClosePrice - optionsymbol.ExecPrice;
                }
            }
            return Math.Max(dummyValue, 0);
        }
        /// <summary>
        /// 计算证券的可开数量
        /// </summary>
        /// <returns></returns>
        public long GetOptionEstimateQty(char bstype, char ocflag, short assureFlag, Cubic.Quotation.SymbolBase symbol, double orderprice)
        {
            // Only option symbols get an estimate, and any bstype other than 'B' or 'S' gives 0.
            if (symbol == null || symbol.SymbolType != SymbolType.Option)
            {
                return 0;
            }
            switch (bstype)
            {
                case 'B'://买开仓 卖平仓
                case 'S'://卖开仓 买平仓
                    //判断标的券券商是否支持证券可开数量计算
                    if (!RegList.Any(x => x.ExchID == symbol.ExchID))
                    {
                        return 0;
                    }
                    // Results for 'O', 'C' and 'A' fall through to the single return below. Any
                    // other ocflag returns 0.
                    long qty = 0;
                    if (ocflag == 'O')
                    {
                        double estAmt = 0;
                        if (bstype == 'B')
                        {
                            // A buy to open costs the premium: price 0.3 × multiplier 10000 = 3000
                            // per contract.
                            estAmt = orderprice * symbol.ContractTimes;
                        }
                        else if (bstype == 'S')
                        {
                            // A symbol that is not a CNOSymbol becomes null here, so the margin is
                            // 0.
                            estAmt = GetOptionMarginUsedAmt(symbol as Cubic.Quotation.CNOSymbol, 1);
                        }
                        OCustCommision custCommision = GetCustCommision(symbol.ExchID, symbol.ProductID, symbol.ContractSerialNo);
                        // Fee type '0' adds a rate and '1' adds a fixed fee. Example: 3000 at rate
                        // 0.001 gives 3003. Any other type adds nothing.
                        if (custCommision.FeeType == '0')
                        {
                            estAmt = estAmt + estAmt * custCommision.OpenCloseRate;
                        }
                        else if (custCommision.FeeType == '1')
                        {
                            estAmt = estAmt + custCommision.OpenCloseFee;
                        }
                        // The division truncates: UsableAmt 10000 / 3003 gives 3. A cost of 0
                        // gives 0 contracts rather than dividing by zero.
                        qty = estAmt != 0 ? (long)(this.UsableAmt / estAmt) : 0;
                    }
                    else if (ocflag == 'C')
                    {
                        // Closing draws on the opposite side: a buy closes an 'S' position and a
                        // sell closes a 'B' one. A missing record gives 0.
                        OPositionRecord opositionRecord = (this.Position as OAcctPosition).GetOPositionRecord(symbol.ExchID, symbol.Code, bstype == 'B' ? 'S' : 'B', assureFlag, GetMainRegIDByExchID(symbol.ExchID, null), "SPEC");
                        if (opositionRecord != null)
                        {
                            qty = opositionRecord.UsableQty;
                        }
                    }
                    else if (ocflag == 'A')
                    {
                        // Tries closing first and falls back to opening only when nothing can be
                        // closed. An exception is logged, and qty keeps whatever was set before
                        // it.
                        try
                        {
                            //若是买卖的平仓仓位，不需要考虑券商是否支持计算保证金，直接平仓就行
                            //先取平仓可开
                            qty = GetOptionEstimateQty(bstype, 'C', assureFlag, symbol, orderprice);

                            //如果平仓可开是0 再查下是否开仓可开
                            if (qty == 0)
                            {
                                qty = GetOptionEstimateQty(bstype, 'O', assureFlag, symbol, orderprice);
                            }
                        }
                        catch (Exception ex)
                        {
                            QuadeRia.Common.Helpers.LogHelper.LogErrMsg("取数量异常 {0}", ex);
                        }
                    }
                    return qty;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// 在请求的返回中更新账户信息: the option block names the stock account the option account is
        /// attached to (备兑), as the credit block does for a credit account.
        /// </summary>
        internal override void UpdataInfo(QRYMultiAccountANS.MultiAccount.MultiAccountItem item)
        {
            base.UpdataInfo(item);
            var aoi = item.GetField(AccountOptionInfo.TAGNUM) as AccountOptionInfo;
            // When the option block is absent, the attached id keeps its current value.
            if (aoi != null)
                AttachInternalAcctId = aoi.AttachInternalAcctId;
        }
        #region BugFix for 224763
        internal override bool UpdataAccountRealTimeInfo(AccountRealTimeInfo realtimeinfo)
        {
            bool updated = false;
            // The timestamp compare and the field writes are locked. Updates that are older or have
            // an equal time are ignored, so the returned flag tells whether the fields changed.
            lock (this)
            {
                if (realtimeinfo.LastModifyTime > this.LastModifyTime)
                {
                    this.LastModifyTime = realtimeinfo.LastModifyTime;
                    updated = true;
                }
            if (updated)
            {
                // These writes happen inside the lock, so PropertyChanged handlers run while the
                // account is locked.
                this.CurrentAmt = realtimeinfo.CurrentAmt;
                this.YDMarginUsedAmt = realtimeinfo.YdMarginUsedAmt;
                this.TradeFrozenAmt = realtimeinfo.TradeFrozenAmt;
                this.PremiumAmt = realtimeinfo.PremiumAmt;
                this.MarginUsedAmt = realtimeinfo.MarginUsedAmt;
            }
            }
            return updated;
        }
        #endregion
        /// <summary>
        /// Sums the positions, then writes the local figures. It overwrites FloatPnl, UsableAmt and
        /// TotalEquity only where the last asset answer left them empty.
        /// </summary>
        protected override void UpdateAccountLocalInfo()
        {
            double tdTotalFee = 0;
            double floatPnl = 0;
            double closePnl = 0;
            double exercisePnl = 0;
            double longMarketValue = 0;
            // The foreach casts every entry, so each position must be an OPositionRecord.
            foreach (OPositionRecord position in this.Position.Positions)
            {
                tdTotalFee += position.TdTotalOpenFee + position.TdTotalCloseFee;
                exercisePnl += position.ExercisePnl;
                // Only buy-side positions add to the long market value.
                longMarketValue += position.BSType == 'B' ? position.MarketValue : 0;
                closePnl += position.RealizedIncome;
                floatPnl += position.FloatPnl;
            }

            if (refreshFloatPnlFlag)
            {
                FloatPnl = floatPnl;
            }
            this.TdTotalFee = tdTotalFee;
            this.ExercisePnl = exercisePnl;
            this.RealizedIncome = closePnl;
            this.OptionLongMarketValue = longMarketValue;
            if (refreshUsableAmtFlag)
            {
                // Example: CurrentAmt 100000 + YD margin 2000 - margin 5000 - frozen 1000 - fees
                // 50 + premium 300 = 96250.
                UsableAmt = this.CurrentAmt + this.YDMarginUsedAmt - this.MarginUsedAmt
                    - this.TradeFrozenAmt - tdTotalFee + this.PremiumAmt;
            }
            if (refreshTotalEquityFlag)
            {
                // Built from the UsableAmt now in place, so with margin 5000 and frozen 1000 the
                // example above gives 102250.
                TotalEquity = UsableAmt + MarginUsedAmt + TradeFrozenAmt;
            }
            // Adds the base ClosePnl to the RealizedIncome just set from the summed closePnl, plus
            // the FloatPnl currently held.
            TotalPnl = this.ClosePnl + this.RealizedIncome + this.FloatPnl;
        }

        public bool IsCheckSettleInfo
        {
            get
            {
                return isCheckSettleInfo;
            }
            // Assigning an unchanged value neither notifies nor recomputes IsLoginCheck.
            internal set
            {
                if (this.isCheckSettleInfo != value)
                {
                    this.isCheckSettleInfo = value;
                    this.OnPropertyChanged("IsCheckSettleInfo");
                    this.IsLoginCheck = IsValidFlag && IsCheckSettleInfo;
                }
            }
        }

        public bool IsValidFlag
        {
            get
            {
                return isValidFlag;
            }
            // When the change makes IsLoginCheck true, an asset query is queued on the thread pool
            // so figures arrive without waiting for the timer.
            internal set
            {
                if (this.isValidFlag != value)
                {
                    this.isValidFlag = value;
                    this.OnPropertyChanged("IsValidFlag");
                    this.IsLoginCheck = IsValidFlag && IsCheckSettleInfo;
                    if (IsLoginCheck)
                    {
                        System.Threading.ThreadPool.QueueUserWorkItem(x =>
                        {
                            this.QRYAccountAsset();
                        });
                    }
                }
            }
        }
        public double CurrentStkValue
        {
            get
            {
                return currentStkValue;
            }
            internal set
            {
                if (this.currentStkValue != value)
                {
                    this.currentStkValue = value;
                    this.OnPropertyChanged("CurrentStkValue");
                }
            }
        }

        /// <summary>
        /// Applies only when the account's third system has CheckSettleInfo_O "Y" and the account
        /// is valid. Initialize runs even when the flag was already true.
        /// </summary>
        public void UpdateIsCheckSettleInfo()
        {
            var thirdSystemInfo = ThirdSystemInfo.ThirdSystemInfos.FirstOrDefault(x => x.ThirdSystemId == this.ThirdSystemId);
            if (thirdSystemInfo == null || thirdSystemInfo.CheckSettleInfo_O != "Y" || !IsValidFlag)
            {
                return;
            }
            this.IsCheckSettleInfo = true;
            this.IsLoginCheck = IsValidFlag && IsCheckSettleInfo;
            this.Initialize();
        }

        #endregion
    }
}
