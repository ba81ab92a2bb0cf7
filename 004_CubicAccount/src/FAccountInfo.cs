/*
 * Models a futures-and-options funds account. It caches this account's margin and fee parameters,
 * prices orders from them, estimates how many lots can be opened or closed, and recomputes
 * balances from positions. Futures margins load in the background when the account is built, and
 * pushed margin updates later replace part of that list. The futures fee table and both option
 * tables load on the first lookup instead, guarded by a lock on the list and a flag that is set
 * only after the server answers. Real-time pushes arrive through HandleRTSMessage and
 * UpdataAccountRealTimeInfo, and UpdateAccountLocalInfo then derives usable funds, total equity
 * and risk degree from those balances and the position records. Order helpers such as
 * GetMaxOpenQty, GetFutureEstimateQty and GetOCFlag combine the rate lookups with UsableAmt and
 * with position records found through FAcctPosition.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cubic.Account;
using Protocol;
using System.Threading;
using Cubic.Account.Position;
using Cubic.Quotation;
using QuadeRia.Common.Core;
using QuadeRia.Common.Helpers;
using Cubic.Connection;
using QUABETRO;
using NorraBex;

namespace Cubic.Account
{
    /// <summary>
    /// 资金账户对象
    /// </summary>
    public class FAccountInfo : AccountInfo, IOptionMargin
    {
        /// <summary>
        /// 保存所有合约的期货保证金信息
        /// </summary>
        private readonly List<FCustMargin> allMarginInfos = new List<FCustMargin>();
        /// <summary>
        /// 是否已经请求期货保证金信息
        /// </summary>
        private bool IsCustMarginInitialized = false;

        /// <summary>
        /// 保存所有合约的期货手续费信息
        /// </summary>
        private readonly List<FCustCommision> CustCommision = new List<FCustCommision>();
        /// <summary>
        /// 是否已经请求期货手续费信息
        /// </summary>
        private bool IsCustCommisionInitialized = false;

        /// <summary>
        /// 保存所有合约的期权保证金信息
        /// </summary>
        private readonly List<FOptionCustMargin> OptionCustMargin = new List<FOptionCustMargin>();
        /// <summary>
        /// 是否已经请求期权保证金信息
        /// </summary>
        private bool IsOptionCustMarginInitialized = false;

        /// <summary>
        /// 保存所有合约的期权手续费信息
        /// </summary>
        private readonly List<FOptionCustCommision> OptionCustCommision = new List<FOptionCustCommision>();
        /// <summary>
        /// 是否已经请求期权手续费信息
        /// </summary>
        private bool IsOptionCustCommisionInitialized = false;

        /// <summary>
        /// 帐户实例初始化
        /// </summary>
        /// <param name="attribute">资金账户类型</param>
        /// <param name="internalAcctId">资金账户ID</param>
        internal FAccountInfo(char attribute, Int64 internalAcctId)
            : base(attribute, internalAcctId)
        {
            // The position container is created before the margin load is queued, so it already
            // exists once the constructor returns. InitialMarginRateInfo returns at once and fills
            // the margin list later on a pool thread. Until that finishes, GetCustMargin falls
            // through to its broadest fallbacks.
            Position = new FAcctPosition(this);
            //初始话保证金率信息
            InitialMarginRateInfo();
        }

        #region 个人成员
        /// <summary>
        /// 昨日保证金总额
        /// </summary>
        private double yDMarginUsedAmt;
        /// <summary>
        /// 昨日保证金总额
        /// </summary>
        public double YDMarginUsedAmt
        {
            get { return yDMarginUsedAmt; }
            protected set
            {
                // These balance setters raise a change notification on every assignment, even when
                // the value does not change. OptionLongMarketValue raises none, and RiskDegree
                // raises one only when the value differs.
                yDMarginUsedAmt = value;
                OnPropertyChanged("YDMarginUsedAmt");
            }
        }

        /// <summary>
        /// 保证金总额
        /// </summary>
        private double marginUsedAmt;
        /// <summary>
        /// 保证金总额
        /// </summary>
        public double MarginUsedAmt
        {
            get { return marginUsedAmt; }
            private set
            {
                marginUsedAmt = value;
                OnPropertyChanged("MarginUsedAmt");
            }
        }

        /// <summary>
        /// 账户总权益
        /// </summary>
        private double totalEquity;
        /// <summary>
        /// 账户总权益
        /// </summary>
        public double TotalEquity
        {
            get { return totalEquity; }
            private set
            {
                totalEquity = value;
                OnPropertyChanged("TotalEquity");
            }
        }

        /// <summary>
        /// 隔夜权力金
        /// </summary>
        private double premiumAmt;
        /// <summary>
        /// 隔夜权力金
        /// </summary>
        public double PremiumAmt
        {
            get { return premiumAmt; }
            protected set
            {
                premiumAmt = value;
                OnPropertyChanged("PremiumAmt");
            }
        }

        /// <summary>
        /// 期权多方市值
        /// </summary>
        private double optionLongMarketValue;
        /// <summary>
        /// 期权多方市值
        /// </summary>
        public double OptionLongMarketValue
        {
            get { return optionLongMarketValue; }
            private set { optionLongMarketValue = value; }
        }

        /// <summary>
        /// 风险度
        /// </summary>
        private double riskDegree;
        /// <summary>
        /// 风险度
        /// </summary>
        public double RiskDegree
        {
            get { return riskDegree; }
            internal set
            {
                // Compared before assigning, so recalculations that produce the same ratio raise
                // no notification. The comparison is exact on doubles, so any tiny difference
                // still notifies.
                if (riskDegree != value)
                {
                    riskDegree = value;
                    OnPropertyChanged("RiskDegree");
                }
            }
        }
        /// <summary>
        /// 获取持仓品种的保证金信息
        /// </summary>
        /// <param name="stkId">证券ID</param>
        /// <param name="exchId">交易所ID</param>
        /// <param name="bsType">买卖标志</param>
        /// <param name="productId">持仓合约的品种号</param>
        /// <param name="contractSerialNo">合约序列号</param>
        /// <returns></returns>
        public FCustMargin GetCustMargin(string stkId, char exchId, char bsType, string productId, int contractSerialNo, F_HedgeFlag hedgeFlag)
        {
            // Resolves the margin row from the most specific match to the broadest. It tries this
            // account's row for the instrument and side, then its instrument row with BsType 'O',
            // then its product row for the side, then its product row with 'O'. All searches run
            // under the list lock because the background load and UpdateFutureMargin change the
            // list on other threads. The hedge flag takes no part in the match; callers pick the
            // hedge, arbitrage or ordinary rate from the returned row.
            FCustMargin margin = null;
            lock (((ICollection)allMarginInfos).SyncRoot)
            {
            //查找指定合约的保证金
            margin = allMarginInfos.FirstOrDefault(x => x.InternalAcctId == InternalAcctId && x.ExchID == exchId && x.StkID == stkId && x.BsType == bsType);
            if (margin == null)
            {
                //查找交易所统一保证金
                margin = allMarginInfos.FirstOrDefault(x => x.InternalAcctId == InternalAcctId && x.ExchID == exchId && x.StkID == stkId && x.BsType == 'O');
                if (margin == null)
                {
                    //查找品种合约保证金
                    margin = allMarginInfos.FirstOrDefault(x => x.InternalAcctId == InternalAcctId && x.F_productId == productId && x.BsType == bsType);
                    if (margin == null)
                    {
                        //查找品种统一保证金
                        margin = allMarginInfos.FirstOrDefault(x => x.InternalAcctId == InternalAcctId && x.F_productId == productId && x.BsType == 'O');
                    }
                }
            }
            if (margin == null)
            {
                // Logged only when none of the four account-scoped searches matched, before the
                // broader fallbacks below run.
                LogHelper.LogWarnMsg("找不到保证金率信息 ExchId {0} StkId {1} BsType {2} ProductId {3}", exchId, stkId, bsType, productId);
            }
            //使用默认费率
            if (margin == null)
            {
                // These fallbacks ignore the account id and match by exchange, product and
                // contract serial, with serial 0 acting as the product-wide row. Rows inserted by
                // UpdateFutureMargin carry serial 0 and sit at the head of the list, so they win
                // the serial-0 search.
                margin = allMarginInfos.Where(x => x.ExchID == exchId && x.F_productId == productId && x.ContractSerialNo == contractSerialNo).FirstOrDefault();
                if (margin == null)
                {
                    margin = allMarginInfos.Where(x => x.ExchID == exchId && x.F_productId == productId && x.ContractSerialNo == 0).FirstOrDefault();
                }
                if (margin == null)
                {
                    // Last resort: the default margin that FCustMargin builds for this exchange,
                    // product and serial.
                    margin = FCustMargin.GetDefaultCustMargin(exchId, productId, contractSerialNo);
                }
            }
            }
            return margin;
        }

        /// <summary>
        /// 获取持仓品种的手续费信息
        /// </summary>
        /// <param name="stkId">证券ID</param>
        /// <param name="exchId">交易所ID</param>
        /// <param name="productId">持仓合约的品种号</param>
        /// <param name="contractSerialNo">合约序列号</param>
        /// <returns></returns>
        public FCustCommision GetCustCommision(string stkId, char exchId, string productId, int contractSerialNo, F_HedgeFlag hedgeFlag)
        {
            // A null hedge flag is treated as speculative because the exact-instrument lookup
            // below reads hedgeFlag.Value.
            if (hedgeFlag == null)
            {
                hedgeFlag = F_HedgeFlag.SPEC;
            }
            // Double-checked load. The flag is tested without the lock for the common case, then
            // again inside the lock so that only one of several racing threads sends the query.
            // The flag turns true only when an answer arrives. A failed or timed-out request
            // leaves it false, so the next call retries and this call returns the default fee.
            if (!IsCustCommisionInitialized)
            {
                lock (((ICollection)CustCommision).SyncRoot)
                {
                    if (!IsCustCommisionInitialized)
                    {
                        //请求品种的手续费率
                        QRYFutureCustCommisionANS answer = null;
                        try
                        {
                            // Any exception from the request is swallowed; answer stays null and
                            // is handled as no reply.
                            answer = ConnectionHelper.Request<QRYFutureCustCommisionANS>(ConnectionCenter.ConnCenter, NorraBex.Service.ConstService.Trade_CNS, new QRYFutureCustCommisionREQ { InternalAcctId = InternalAcctId }, Cubic.Connection.Timeout.Short);
                        }
                        catch
                        {
                        }
                        if (answer != null)
                        {
                            if (answer.AcctCommisionInfoGroup != null)
                            {
                                foreach (var item in answer.AcctCommisionInfoGroup)
                                {
                                    // Only rows with a positive LastModifyTime are checked against
                                    // the cache. Rows with a zero or negative time are always
                                    // appended.
                                    if (item.LastModifyTime > 0)
                                    {
                                        //缓存手续费信息
                                        var cachedValue = CustCommision.FirstOrDefault(p => p.StkID == item.StkID && p.ExchID == item.ExchID && p.HedgeFlag != null && p.HedgeFlag.Value == item.F_hedgeFlag);
                                        // A cached row matches by instrument, exchange and hedge
                                        // flag; rows pushed by UpdateCustCommision before this
                                        // load are the usual candidates. For a cached row at time
                                        // 100, an answer row at 100 is skipped, and one at 120
                                        // overwrites the cached row in place.
                                        if (cachedValue != null)
                                        {
                                            if (item.LastModifyTime <= cachedValue.LastModifyTime)
                                            {
                                                //本地信息比较新,不处理
                                                continue;
                                            }
                                            else
                                            {
                                                //本地信息比较老,更新
                                                cachedValue.LastModifyTime = item.LastModifyTime;
                                                cachedValue.FeeType = item.FeeType;
                                                cachedValue.CloseTodayFee = item.CloseTodayFee;
                                                cachedValue.CloseTodayRate = item.CloseTodayRate;
                                                cachedValue.OpenCloseFee = item.OpenCloseFee;
                                                cachedValue.OpenCloseRate = item.OpenCloseRate;
                                                cachedValue.DeliveryFee = item.DeliveryFee;
                                                cachedValue.DeliveryRate = item.DeliveryRate;
                                                cachedValue.HedgeFlag = FlagBase<string, F_HedgeFlag>.GetFlag(item.F_hedgeFlag);
                                                // The merge also copies ContractSerialNo and ExchID
                                                // from the answer, which pushed rows lack.
                                                // F_productId is not copied.
                                                cachedValue.ContractSerialNo = item.sortSerial;
                                                cachedValue.ExchID = item.ExchID;
                                                continue;
                                            }
                                        }
                                    }
                                    //手续费信息
                                    CustCommision.Add(new FCustCommision
                                    {
                                        F_productId = item.F_productId,
                                        FeeType = item.FeeType,
                                        ExchID = item.ExchID,
                                        StkID = item.StkID,
                                        CloseTodayFee = item.CloseTodayFee,
                                        CloseTodayRate = item.CloseTodayRate,
                                        OpenCloseFee = item.OpenCloseFee,
                                        OpenCloseRate = item.OpenCloseRate,
                                        DeliveryRate = item.DeliveryRate,
                                        DeliveryFee = item.DeliveryFee,
                                        ValueType = item.ValueType,
                                        ContractSerialNo = item.sortSerial,
                                        LastModifyTime = item.LastModifyTime,
                                        HedgeFlag = FlagBase<string, F_HedgeFlag>.GetFlag(item.F_hedgeFlag)
                                    });
                                }
                            }
                            // Set even when the answer carries no group, so an empty table is not
                            // requested again.
                            IsCustCommisionInitialized = true;
                        }
                    }
                }
            }
            // Lookup order is the exact instrument with a matching hedge flag, then any row for
            // the exchange, product and contract serial, then the product row with serial 0. Only
            // the first step looks at the hedge flag.
            FCustCommision cc = null;
            if (IsCustCommisionInitialized)
            {
                lock (((ICollection)CustCommision).SyncRoot)
                {
                    cc = CustCommision.FirstOrDefault(x => x.StkID == stkId && x.ExchID == exchId && x.HedgeFlag != null && x.HedgeFlag.Value == hedgeFlag.Value);
                    if (cc == null)
                    {
                        cc = CustCommision.FirstOrDefault(x => x.ExchID == exchId && x.F_productId == productId && x.ContractSerialNo == contractSerialNo);

                        if (cc == null)
                        {
                            cc = CustCommision.FirstOrDefault(x => x.ExchID == exchId && x.F_productId == productId && x.ContractSerialNo == 0);
                        }
                    }
                }
            }
            // A miss, or a cache that has not loaded, yields the default fee for the exchange,
            // product and serial.
            return cc == null ? FCustCommision.GetDefaultCustCommision(exchId, productId, contractSerialNo) : cc;
        }

        /// <summary>
        /// 获取品种的期权保证金信息
        /// </summary>
        /// <param name="exchId">交易所ID</param>
        /// <param name="productId">品种ID</param>
        /// <param name="contractSerialNo">合约序列号</param>
        /// <returns></returns>
        public FOptionCustMargin GetOptionCustMargin(char exchId, string productId, int contractSerialNo)
        {
            // Uses the same lazy, double-checked load as the futures fee table, but every answer
            // row is appended without a merge, since nothing else in this class writes this list.
            // The lookup goes by exchange, product and contract serial, then serial 0, then the
            // default option margin.
            if (!IsOptionCustMarginInitialized)
            {
                lock (((ICollection)OptionCustMargin).SyncRoot)
                {
                    if (!IsOptionCustMarginInitialized)
                    {
                        //请求保证金率并更新本地
                        QRYOptionFutCustMarginANS answer = null;
                        try
                        {
                            answer = ConnectionHelper.Request<QRYOptionFutCustMarginANS>(ConnectionCenter.ConnCenter, NorraBex.Service.ConstService.Trade_CNS, new QRYOptionFutCustMarginREQ { InternalAcctId = InternalAcctId }, Cubic.Connection.Timeout.Short);
                        }
                        catch
                        {

                        }
                        if (answer != null)
                        {
                            if (answer.AcctOptionFutMarginInfoGroup != null)
                            {
                                foreach (var item in answer.AcctOptionFutMarginInfoGroup)
                                {
                                    OptionCustMargin.Add(new FOptionCustMargin
                                    {
                                        ExchID = item.ExchID,
                                        ContractSerialNo = item.sortSerial,
                                        F_productId = item.F_productId,
                                        FeeType = item.FeeType,
                                        MarginRate = item.MarginRate,
                                        MarginAmt = item.MarginAmt,
                                        ValueType = item.ValueType
                                    });
                                }
                            }
                            // Reached only with a non-null answer. A failed request leaves the
                            // flag false, so the next call asks again.
                            IsOptionCustMarginInitialized = true;
                        }
                    }
                }
            }
            FOptionCustMargin cm = null;
            if (IsOptionCustMarginInitialized)
            {
                lock (((ICollection)OptionCustMargin).SyncRoot)
                {
                    cm = OptionCustMargin.FirstOrDefault(x => x.ExchID == exchId && x.F_productId == productId && x.ContractSerialNo == contractSerialNo);
                    if (cm == null)
                    {
                        cm = OptionCustMargin.FirstOrDefault(x => x.ExchID == exchId && x.F_productId == productId && x.ContractSerialNo == 0);
                    }
                }
            }
            return cm == null ? FOptionCustMargin.GetDefaultCustMargin(exchId, productId, contractSerialNo) : cm;
        }

        /// <summary>
        /// 获取品种期权手续费信息
        /// </summary>
        /// <param name="exchId">交易所ID</param>
        /// <param name="productId">品种ID</param>
        /// <param name="contractSerialNo">合约序列号</param>
        /// <returns></returns>
        public FOptionCustCommision GetOptionCustCommision(char exchId, string productId, int contractSerialNo)
        {
            // Mirrors GetOptionCustMargin for option trading fees: one lazy request per account,
            // unconditional appends, and the same order of serial, then serial 0, then the
            // default.
            if (!IsOptionCustCommisionInitialized)
            {
                lock (((ICollection)OptionCustCommision).SyncRoot)
                {
                    if (!IsOptionCustCommisionInitialized)
                    {
                        //请求手续费率并更新本地
                        QRYOptionFutCustTradingFeeANS answer = null;
                        try
                        {
                            answer = ConnectionHelper.Request<QRYOptionFutCustTradingFeeANS>(ConnectionCenter.ConnCenter, NorraBex.Service.ConstService.Trade_CNS, new QRYOptionFutCustTradingFeeREQ { InternalAcctId = InternalAcctId }, Cubic.Connection.Timeout.Short);
                        }
                        catch
                        {

                        }
                        if (answer != null)
                        {
                            if (answer.AcctOptionFutCustTradingFeeInfoGroup != null)
                            {
                                foreach (var item in answer.AcctOptionFutCustTradingFeeInfoGroup)
                                {
                                    OptionCustCommision.Add(new FOptionCustCommision()
                                    {
                                        ExchID = item.ExchID,
                                        ContractSerialNo = item.sortSerial,
                                        F_productId = item.F_productId,
                                        FeeType = item.FeeType,
                                        ExecuteFee = item.ExecuteFee,
                                        ExecuteRate = item.ExecuteRate,
                                        OpenCloseFee = item.OpenCloseFee,
                                        OpenCloseRate = item.OpenCloseRate,
                                        ValueType = item.ValueType
                                    });
                                }
                            }
                            IsOptionCustCommisionInitialized = true;
                        }
                    }
                }
            }
            FOptionCustCommision cm = null;
            if (IsOptionCustCommisionInitialized)
            {
                lock (((ICollection)OptionCustCommision).SyncRoot)
                {
                    cm = OptionCustCommision.FirstOrDefault(x => x.ExchID == exchId && x.F_productId == productId && x.ContractSerialNo == contractSerialNo);
                    if (cm == null)
                    {
                        cm = OptionCustCommision.FirstOrDefault(x => x.ExchID == exchId && x.F_productId == productId && x.ContractSerialNo == 0);
                    }
                }
            }
            return cm == null ? FOptionCustCommision.GetDefaultCustCommision(exchId, productId, contractSerialNo) : cm;
        }

        /// <summary>
        /// 获取期货委托的保证金与手续费总额
        /// </summary>
        /// <param name="symbol">证券信息</param>
        /// <param name="orderQty">委托数量</param>
        /// <param name="bsType">买卖标志</param>
        /// <param name="orderPrice">委托价格</param>
        /// <param name="hedgeFlag">套保标志</param>
        /// <returns></returns>
        public double GetFutureMarginUsedAmt(SymbolBase symbol, long orderQty, char bsType, double orderPrice, F_HedgeFlag hedgeFlag)
        {
            // Sums the initial margin and the opening fee for one order. Example with ratio types:
            // price 4000, 2 lots, multiplier 10, margin rate 0.1 and fee rate 0.0001 give margin
            // 4000*2*10*0.1 = 8000 and fee 4000*2*10*0.0001 = 8, so 8008 is returned. A FeeType
            // other than '0' or '1' contributes 0 for that part.
            double feeAmt = 0;
            double marginAmt = 0;
            //获取当前品种的保证金率
            FCustMargin margin = GetCustMargin(symbol.Code, symbol.ExchID, bsType, symbol.ProductID, symbol.ContractSerialNo, hedgeFlag);
            if (margin != null)
            {
                if (margin.FeeType == '0')
                {
                    double marginRate = 0;
                    // The rate follows the hedge flag: the hedge and arbitrage flags use their own
                    // rates, and any other flag, null included, uses the ordinary margin rate.
                    if (hedgeFlag == F_HedgeFlag.HEDGE)
                    {
                        marginRate = margin.HedgingMarginRate;
                    }
                    else if (hedgeFlag == F_HedgeFlag.ARB)
                    {
                        marginRate = margin.ArbMarginRate;
                    }
                    else
                    {
                        marginRate = margin.MarginRate;
                    }
                    //按照比例计算
                    marginAmt = orderPrice * orderQty * symbol.ContractTimes * marginRate;
                }
                else if (margin.FeeType == '1')
                {
                    //按照绝对值计算
                    marginAmt = orderQty * margin.MarginAmt;
                }
            }
            //获取当前品种的手续费率
            FCustCommision cc = GetCustCommision(symbol.Code, symbol.ExchID, symbol.ProductID, symbol.ContractSerialNo, hedgeFlag);
            if (cc != null)
            {
                if (cc.FeeType == '0')
                {
                    // Only the open/close rate or the fixed fee is used; the close-today and
                    // delivery fields play no part in this estimate.
                    feeAmt = orderQty * orderPrice * symbol.ContractTimes * cc.OpenCloseRate; ;
                }
                else if (cc.FeeType == '1')
                {
                    feeAmt = orderQty * cc.OpenCloseFee;
                }
            }
            return marginAmt + feeAmt;
        }

        /// <summary>
        /// 获取期权持仓保证金
        /// </summary>
        /// <param name="symbol">期权合约</param>
        /// <param name="qty">数量</param>
        /// <returns></returns>
        public double GetOptionMarginUsedAmt(CNOSymbol symbol, long qty)
        {
            // Returns 0 when the option or its underlying is missing, since the ratio formula
            // needs the underlying close price.
            if (symbol == null || symbol.BasicStk == null)
            {
                return 0;
            }
            //获取当前品种的保证金率
            FOptionCustMargin margin = GetOptionCustMargin(symbol.ExchID, symbol.ProductID, symbol.ContractSerialNo);
            if (margin == null)
            {
                return 0;
            }
            double tradingMargin = 0;
            // The ratio branch computes, per lot, (settlement + max(u, v)) * multiplier. Here u is
            // the underlying close * rate minus the out-of-money amount, and v is two thirds of a
            // base amount times the rate. Call example: close 3000, strike 3200, rate 0.1,
            // settlement 50, multiplier 10. The out-of-money amount is 200, u = 300 - 200 = 100
            // and v = 2/3 * 300 = 200, so one lot needs (50 + 200) * 10 = 2500.
            if (margin.FeeType == '0')
            {
                // The current settlement price is used when it is positive; otherwise the previous
                // day's settlement is used.
                double settlementPrice = 0;
                //设置为不使用持仓估值的结算价
                if (symbol.SettlementPrice > 0)
                {
                    settlementPrice = symbol.SettlementPrice;
                }
                else
                {
                    settlementPrice = symbol.PreSettlementPrice;
                }
                double u = symbol.BasicStk.ClosePrice * margin.MarginRate - GetDummyValue(symbol);
                // The d suffix forces floating-point division; integer 2/3 would be 0 and make v
                // vanish.
                double twoThirds = 2 / 3d;
                double v = 0;
                //看涨期权: 虚值 / 平价
                if (symbol.OptionCPFlag == 'C')
                {
                    v = twoThirds * symbol.BasicStk.ClosePrice * margin.MarginRate;
                }
                //看跌期权: 虚值 / 平价
                else if (symbol.OptionCPFlag == 'P')
                {
                    // For a put, v uses the strike instead of the underlying price: strike 2800
                    // with rate 0.1 gives v = 2/3 * 280 ≈ 186.67. A flag other than 'C' or 'P'
                    // leaves v at 0, so the result becomes max(u, 0).
                    v = twoThirds * symbol.ExecPrice * margin.MarginRate;
                }
                tradingMargin = (settlementPrice + (u > v ? u : v)) * symbol.ContractTimes * qty;
            }
            else
            {
                // Any FeeType other than '0' is charged as a fixed amount per lot.
                tradingMargin = qty * margin.MarginAmt;
            }

            return tradingMargin;
        }

        /// <summary>
        /// 获取期权虚值额
        /// </summary>
        /// <param name="optionsymbol"></param>
        /// <returns></returns>
        public double GetDummyValue(CNOSymbol optionsymbol)
        {
            // Computes the out-of-the-money amount per unit: strike minus underlying close for a
            // call, and close minus strike for any other flag, floored at 0. With close 3000, a
            // call at 3200 gives 200, a call at 2900 gives 0, and a put at 2800 gives 200. A null
            // option or underlying gives 0.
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
            return dummyValue > 0 ? dummyValue : 0;
        }

        /// <summary>
        /// 获取期货预估可委托数量
        /// </summary>
        /// <param name="bstype"></param>
        /// <param name="ocflag"></param>
        /// <param name="symbol"></param>
        /// <param name="orderprice"></param>
        /// <returns></returns>
        public long GetFutureEstimateQty(char bstype, char ocflag, SymbolBase symbol, double orderprice, F_HedgeFlag hedgeFlag)
        {
            //证券信息校验
            if (symbol == null || symbol.SymbolType != SymbolType.Future)
            {
                // Returns 0 for a null or non-future symbol. Only the 'B' and 'S' sides are
                // handled, and any other side returns 0 through the default branch.
                return 0;
            }
            switch (bstype)
            {
                case 'B'://买开
                case 'S'://卖开
                    //交易所信息校验
                    if (!RegList.Any(x => x.ExchID == symbol.ExchID))
                    {
                        // No lots are possible when the account has no registration entry for the
                        // symbol's exchange.
                        return 0;
                    }
                    // A missing hedge flag is replaced by the flag type's default before any
                    // lookup, so the fee lookup and the position search both receive a value.
                    hedgeFlag = hedgeFlag ?? FlagBase<string, F_HedgeFlag>.DefaultFlag;
                    long eqty = 0;
                    try
                    {
                        if (ocflag == 'O')
                        {
                            //买卖开仓的保证金
                            double marginAmt = GetFutureMarginUsedAmt(symbol, 1, bstype, orderprice, hedgeFlag);
                            // For opening, usable funds are divided by the cost of one lot and
                            // truncated: usable 100000 at 4004 per lot gives 24. A zero cost
                            // returns 0 instead of dividing.
                            eqty = marginAmt == 0 ? 0 : (long)(UsableAmt / marginAmt);
                        }
                        else if (ocflag == 'C')
                        {
                            // Closing looks at the opposite side's position: a buy closes 'S'
                            // holdings and a sell closes 'B' holdings. 'C' allows today's plus
                            // yesterday's usable lots, 'Y' only yesterday's and 'T' only today's.
                            // If no record comes back, the property read throws, the catch logs it
                            // and 0 is returned.
                            FPositionRecord pRecord = (this.Position as FAcctPosition).GetFutureRecord(symbol.Code, symbol.ExchID, GetMainRegIDByExchID(symbol.ExchID, hedgeFlag), bstype == 'B' ? 'S' : 'B', hedgeFlag);
                            eqty = pRecord.TdUsableQty + pRecord.YdUsableQty;
                        }
                        else if (ocflag == 'Y')
                        {
                            FPositionRecord pRecord = (this.Position as FAcctPosition).GetFutureRecord(symbol.Code, symbol.ExchID, GetMainRegIDByExchID(symbol.ExchID, hedgeFlag), bstype == 'B' ? 'S' : 'B', hedgeFlag);
                            eqty = pRecord.YdUsableQty;
                        }
                        else if (ocflag == 'T')
                        {
                            FPositionRecord pRecord = (this.Position as FAcctPosition).GetFutureRecord(symbol.Code, symbol.ExchID, GetMainRegIDByExchID(symbol.ExchID, hedgeFlag), bstype == 'B' ? 'S' : 'B', hedgeFlag);
                            eqty = pRecord.TdUsableQty;
                        }
                        else if (ocflag == 'A')
                        {
                            //先平仓检查
                            eqty = GetFutureEstimateQty(bstype, 'C', symbol, orderprice, hedgeFlag);
                            // 'A' recurses with the same hedge flag. The closable quantity wins,
                            // and only when it is 0 does the method fall back to the openable
                            // quantity.
                            if (eqty == 0)
                            {
                                //再开仓检查
                                eqty = GetFutureEstimateQty(bstype, 'O', symbol, orderprice, hedgeFlag);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception in the estimate is logged, and the method returns eqty,
                        // which stays 0.
                        LogHelper.LogErrMsg(string.Format("获取期货帐号对指定期货代码的预估可委托数量失败 {0}", ex.ToString()));
                    }
                    return eqty;
                default:
                    break;
            }
            return 0;
        }

        /// <summary>
        /// 获取期权预估可委托数量
        /// </summary>
        /// <param name="bstype"></param>
        /// <param name="ocflag"></param>
        /// <param name="symbol"></param>
        /// <param name="orderprice"></param>
        /// <returns></returns>
        public long GetOptionEstimateQty(char bstype, char ocflag, SymbolBase symbol, double orderprice)
        {
            //证券信息校验
            if (symbol == null || symbol.SymbolType != SymbolType.Option)
            {
                // Same shape as the futures estimate, but for option symbols. The exchange check
                // runs before the side switch, and no try/catch surrounds the lookups.
                return 0;
            }

            //交易所信息校验
            if (!RegList.Any(x => x.ExchID == symbol.ExchID))
            {
                return 0;
            }

            switch (bstype)
            {
                case 'B'://买开
                case 'S'://卖开
                    long estimateQty = 0;
                    if (ocflag == 'O')
                    {
                        //买卖开仓的保证金
                        double marginAmt = 0;
                        // Buying pays the premium, price times multiplier. Selling needs one lot's
                        // option margin from GetOptionMarginUsedAmt, which returns 0 when the
                        // symbol is not a CNOSymbol.
                        if (bstype == 'B')
                        {
                            marginAmt = orderprice * symbol.ContractTimes;
                        }
                        else if (bstype == 'S')
                        {
                            marginAmt = GetOptionMarginUsedAmt(symbol as CNOSymbol, 1);
                        }
                        //获取当前品种的手续费率
                        FOptionCustCommision comm = GetOptionCustCommision(symbol.ExchID, symbol.ProductID, symbol.ContractSerialNo);
                        // The opening fee is added to the per-lot cost: a ratio fee is applied to
                        // that cost itself, and a fixed fee is added once. Example: premium 50
                        // with multiplier 10 gives 500, a rate of 0.001 makes it 500.5, and usable
                        // funds of 10000 allow 19 lots.
                        if (comm.FeeType == '0')
                        {
                            marginAmt += marginAmt * comm.OpenCloseRate;
                        }
                        else if (comm.FeeType == '1')
                        {
                            marginAmt += comm.OpenCloseFee;
                        }
                        estimateQty = marginAmt == 0 ? 0 : (long)(UsableAmt / marginAmt);
                    }
                    else if (ocflag == 'C')
                    {
                        // The option close path passes a null hedge flag and has no try/catch, so
                        // a missing record gives 0.
                        FPositionRecord pRecord = (this.Position as FAcctPosition).GetFutureRecord(symbol.Code, symbol.ExchID, GetMainRegIDByExchID(symbol.ExchID, null), bstype == 'B' ? 'S' : 'B', null);
                        // Closing uses the opposite side's UsableQty as a whole with no today or
                        // yesterday split, and an ocflag of 'Y' or 'T' returns 0 for options.
                        estimateQty = pRecord == null ? 0 : pRecord.UsableQty;
                    }
                    else if (ocflag == 'A')
                    {
                        //先平仓检查
                        estimateQty = GetOptionEstimateQty(bstype, 'C', symbol, orderprice);
                        // 'A' prefers closing and falls back to opening only when nothing can be
                        // closed.
                        if (estimateQty == 0)
                        {
                            //再开仓检查
                            estimateQty = GetOptionEstimateQty(bstype, 'O', symbol, orderprice);
                        }
                    }
                    return estimateQty;
                default:
                    break;
            }
            return 0;
        }


        #endregion

        #region 实时推送接口
        /// <summary>
        /// 更新帐户手续费参数 -- 成交推送更新
        /// </summary>
        /// <param name="ans"></param>
        private void UpdateCustCommision(FutureSyncCommisionDiffANS ans)
        {
            // Applies pushed fee changes to the futures fee cache under the same lock as the lazy
            // load. A null message or a null group changes nothing.
            if (ans == null)
            {
                return;
            }
            //更新帐户手续费信息
            if (ans.FutureSyncCommisionDiffInfoGroup != null)
            {
                lock (((ICollection)CustCommision).SyncRoot)
                {
                    foreach (var item in ans.FutureSyncCommisionDiffInfoGroup)
                    {
                        // Before the first load, every pushed item is appended without a match
                        // check. The later full load merges against them.
                        if (IsCustCommisionInitialized)
                        {
                            //缓存手续费信息
                            var cachedValue = CustCommision.FirstOrDefault(p => p.ExchID == item.ExchID && p.StkID == item.StkID && p.HedgeFlag != null && p.HedgeFlag.Value == item.F_hedgeFlag);
                            // Once the cache has loaded, a pushed row overwrites a cached row for
                            // the same exchange, instrument and hedge flag only when its
                            // LastModifyTime is strictly newer; equal or older times are ignored.
                            // ContractSerialNo and ExchID stay as they were. Appended rows carry
                            // no product id or serial, so only the exact-instrument search in
                            // GetCustCommision finds them.
                            if (cachedValue != null)
                            {
                                if (item.LastModifyTime <= cachedValue.LastModifyTime)
                                {
                                    //本地信息比较新,不处理
                                    continue;
                                }
                                else
                                {
                                    //本地信息比较老,更新
                                    cachedValue.LastModifyTime = item.LastModifyTime;
                                    cachedValue.FeeType = item.FeeType;
                                    cachedValue.CloseTodayFee = item.CloseTodayFee;
                                    cachedValue.CloseTodayRate = item.CloseTodayRate;
                                    cachedValue.OpenCloseFee = item.OpenCloseFee;
                                    cachedValue.OpenCloseRate = item.OpenCloseRate;
                                    cachedValue.DeliveryFee = item.DeliveryFee;
                                    cachedValue.DeliveryRate = item.DeliveryRate;
                                    cachedValue.HedgeFlag = FlagBase<string, F_HedgeFlag>.GetFlag(item.F_hedgeFlag);
                                    continue;
                                }
                            }
                        }
                        //手续费信息
                        CustCommision.Add(new FCustCommision
                        {
                            ExchID = item.ExchID,
                            StkID = item.StkID,
                            HedgeFlag = FlagBase<string, F_HedgeFlag>.GetFlag(item.F_hedgeFlag),
                            FeeType = item.FeeType,
                            CloseTodayFee = item.CloseTodayFee,
                            CloseTodayRate = item.CloseTodayRate,
                            OpenCloseFee = item.OpenCloseFee,
                            OpenCloseRate = item.OpenCloseRate,
                            DeliveryFee = item.DeliveryFee,
                            DeliveryRate = item.DeliveryRate,
                            LastModifyTime = item.LastModifyTime
                        });
                    }
                }
                // The cache counts as loaded only after the full fee table has been requested.
            }
        }

        /// <summary>
        /// 处理交易实时推送消息
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        protected override bool HandleRTSMessage(Protocol.IBusinessMessage message)
        {
            //实时推送保证金消息
            if (message.Code == FutureSyncMarginDiffANS.MSGCODE)
            {
                //更新帐户合约保证金参数
                UpdateFutureMargin(message as FutureSyncMarginDiffANS);
                // Margin pushes go to UpdateFutureMargin and fee pushes to UpdateCustCommision.
                // Returning true marks the message as handled, and any other code returns false.
                return true;
            }
            //实时推送手续费消息
            else if (message.Code == FutureSyncCommisionDiffANS.MSGCODE)
            {
                //手续费
                UpdateCustCommision(message as FutureSyncCommisionDiffANS);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 更新交易实时推送信息
        /// </summary>
        /// <param name="realtimeinfo"></param>
        /// <returns></returns>
        internal override bool UpdataAccountRealTimeInfo(AccountRealTimeInfo realtimeinfo)
        {
            // Accepts a push only when its LastModifyTime is strictly later than the stored one;
            // an equal or older time returns false and changes nothing. With 100 stored, a push at
            // 100 is dropped, and a push at 105 updates the five balances and returns true.
            bool result = false;
            lock (this)
            {
                if (realtimeinfo.LastModifyTime > LastModifyTime)
                {
                    LastModifyTime = realtimeinfo.LastModifyTime;
                    result = true;
                }
            // The field writes run under the same lock, so an older push cannot overwrite them.
            if (result)
            {
                CurrentAmt = realtimeinfo.CurrentAmt;
                //昨日保证金
                YDMarginUsedAmt = realtimeinfo.YdMarginUsedAmt;
                //交易冻结
                TradeFrozenAmt = realtimeinfo.TradeFrozenAmt;
                //隔夜权力金
                PremiumAmt = realtimeinfo.PremiumAmt;
                //今日保证金
                MarginUsedAmt = realtimeinfo.MarginUsedAmt;
                //此处只有这几个值需要更新，其它都必须在成交或持仓更新之后才更新；因为可能会出现值不更新的情况
            }
            }
            return result;
        }
        #endregion

        #region 内部方法-帐户信息更新
        /// <summary>
        /// 更新本地数据
        /// </summary>
        protected override void UpdateAccountLocalInfo()
        {
            // Rebuilds the derived balances from the position records. Each futures record adds
            // RealTimePnl to both the floating and the close totals, ClosePnl to both the realized
            // and the gross totals, and today's open and close fees. Option records add market
            // value only for 'B' holdings.
            double tdCloseAmt = 0;              //平仓总盈亏
            double tdCloseGrossAmt = 0;         //实际平仓盈亏
            double tdCloseFeeAmt = 0;           //总费用
            double tdFloatgAmt = 0;             //浮动盈亏
            double tdtSellCloseAmt = 0;         //平仓总盈亏（卖持仓）
            double maket = 0d;                  //期权多方市值
            foreach (PositionRecordBase record in this.Position.Positions)
            {
                if (record is FPositionRecord)
                {
                    FPositionRecord p = record as FPositionRecord;
                    tdFloatgAmt += p.RealTimePnl;
                    tdtSellCloseAmt += p.ClosePnl;
                    tdCloseAmt += p.RealTimePnl;
                    tdCloseGrossAmt += p.ClosePnl;
                    tdCloseFeeAmt += p.TdTotalOpenFee + p.TdTotalCloseFee;
                }
                else if (record is OPositionRecord)
                {
                    OPositionRecord p = record as OPositionRecord;
                    maket += p.BSType == 'B' ? p.MarketValue : 0;
                }
            }

            // FloatPnl and RealizedIncome are stored first because TotalPnl is computed from them
            // at the end.
            FloatPnl = tdFloatgAmt;
            RealizedIncome = tdtSellCloseAmt;
            // The MarginUsedAmt self-assignment that follows leaves the value as it is but raises
            // its change notification again.
            OptionLongMarketValue = maket;
            //保证金
            MarginUsedAmt = MarginUsedAmt;
            //可用资金
            UsableAmt = this.CurrentAmt + YDMarginUsedAmt - MarginUsedAmt - TradeFrozenAmt + tdCloseAmt + tdCloseGrossAmt - tdCloseFeeAmt + PremiumAmt;
            //账户总权益;
            TotalEquity = UsableAmt + MarginUsedAmt + TradeFrozenAmt;

            // Usable funds = current + yesterday's margin - today's margin - frozen + the
            // RealTimePnl sum + the ClosePnl sum - fees + premium, and equity adds margin and
            // frozen back. Example: 100000 + 20000 - 25000 - 1000 + 500 + 300 - 20 + 0 gives
            // usable funds of 94780 and equity of 120780, so the risk degree is 25000/120780 ≈
            // 0.207. With equity at 0 the division is skipped and RiskDegree keeps its old value.
            if (!QuadeRia.Common.Utils.Functions.Equal(TotalEquity, 0))
            {
                //保证金/账户总权益
                RiskDegree = MarginUsedAmt / TotalEquity;
            }
            //帐户信息
            TotalPnl = ClosePnl + RealizedIncome + FloatPnl;
        }
        #endregion

        /// <summary>
        /// 在请求的返回中更新账户实时信息
        /// </summary>
        /// <param name="item"></param>
        internal override void UpdataInfo(QRYMultiAccountANS.MultiAccount.MultiAccountItem item)
        {
            // The base class copies the shared fields first. The three futures balances are then
            // taken from the query answer without the LastModifyTime check that pushes go through.
            base.UpdataInfo(item);

            YDMarginUsedAmt = item.YdMarginUsedAmt;
            PremiumAmt = item.PremiumAmt;
            MarginUsedAmt = item.MarginUsedAmt;
        }

        /// <summary>
        /// 初始化保证金信息
        /// </summary>
        private void InitialMarginRateInfo()
        {
            //初始化保证金
            ThreadPool.QueueUserWorkItem(x =>
            {
                // Runs on a thread-pool thread so account construction does not wait on the
                // server. A successful answer replaces the whole list under its lock, including
                // any rows UpdateFutureMargin inserted earlier, and each loaded row is stamped
                // with this account's id. Failures, timeouts included, are only logged and leave
                // the list as it was, and this method does not retry.
                try
                {
                    QRYFutureCustMarginANS answer = ConnectionHelper.Request<QRYFutureCustMarginANS>(ConnectionCenter.ConnCenter, NorraBex.Service.ConstService.Trade_CNS, new QRYFutureCustMarginREQ { InternalAcctId = InternalAcctId }, Cubic.Connection.Timeout.Short);
                    if (answer.AcctMarginInfoGroup != null)
                    {
                        lock (((ICollection)allMarginInfos).SyncRoot)
                        {
                            allMarginInfos.Clear();
                            foreach (var item in answer.AcctMarginInfoGroup)
                            {
                                allMarginInfos.Add(new FCustMargin
                                {
                                    BsType = item.BSType,
                                    ContractSerialNo = item.sortSerial,
                                    ExchID = item.ExchID,
                                    FeeType = item.FeeType,
                                    F_productId = item.F_productId,
                                    HedgingMarginRate = item.HedgingMarginRate,
                                    InternalAcctId = InternalAcctId,
                                    LastModifyTime = item.LastModifyTime,
                                    MarginAmt = item.MarginAmt,
                                    MarginRate = item.MarginRate,
                                    StkID = item.StkID,
                                    ValueType = item.ValueType,
                                    ArbMarginRate = item.ArbMarginRate
                                });
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg("初始化保证金率异常 {0}", ex.ToString());
                }
            });
        }

        /// <summary>
        /// 更新合约保证金
        /// </summary>
        /// <param name="answer"></param>
        private void UpdateFutureMargin(FutureSyncMarginDiffANS answer)
        {
            // Replaces this account's pushed margin rows. It builds new rows from the push,
            // removes every existing row of this account tagged ValueType 2, and inserts the new
            // rows at index 0. Because GetCustMargin returns the first match, pushed rows take
            // precedence over loaded rows with the same keys.
            try
            {
                if (answer.FutureSyncMarginDiffInfoGroup != null)
                {
                    lock (((ICollection)allMarginInfos).SyncRoot)
                    {
                        List<FCustMargin> list = new List<FCustMargin>();
                        foreach (var item in answer.FutureSyncMarginDiffInfoGroup)
                        {
                            // Pushed rows are tagged ValueType 2 so that the next push can find
                            // and remove them, and they get contract serial 0. Their account id
                            // comes from the push, while the removal filters on this account's id.
                            list.Add(new FCustMargin
                            {
                                BsType = item.BSType,
                                ValueType = 2,
                                ContractSerialNo = 0,
                                ExchID = item.ExchID,
                                F_productId = item.F_productId,
                                FeeType = item.FeeType,
                                HedgingMarginRate = item.HedgingMarginRate,
                                InternalAcctId = item.InternalAcctId,
                                LastModifyTime = item.LastModifyTime,
                                MarginAmt = item.MarginAmt,
                                MarginRate = item.MarginRate,
                                StkID = item.StkID,
                                ArbMarginRate = item.ArbMarginRate
                            });
                        }

                        //移除之前的保证金配置
                        var oldList = allMarginInfos.Where(x => x.InternalAcctId == InternalAcctId && x.ValueType == 2).ToList();
                        foreach (var item in oldList)
                        {
                            allMarginInfos.Remove(item);
                        }
                        allMarginInfos.InsertRange(0, list);
                    }
                }

            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("更新初始化保证金率异常 {0}", ex.ToString());
            }
        }

        /// <summary>
        /// 计算单位手数的委托金额
        /// </summary>
        /// <param name="symbol">证券信息</param>
        /// <param name="orderPrice">委托价格</param>
        /// <param name="bsFlag">买卖别[B:买开 S:卖开]</param>
        /// <param name="f_HedgeFlag">套保标志</param>
        /// <returns></returns>
        public double GetAmountPerUnit(SymbolBase symbol, double orderPrice, char bsFlag, F_HedgeFlag f_HedgeFlag)
        {
            // Computes the cost of one lot as the opening fee plus the margin, each either a ratio
            // of price times multiplier or a fixed amount, giving four combinations. With both as
            // ratios, price 4000, multiplier 10, fee rate 0.0001 and margin rate 0.1 give 4 + 4000
            // = 4004. Null inputs and lookup failures throw inside the try, are logged with the
            // message only, and yield 0.
            double amountPerUnit = 0;
            try
            {
                if (symbol == null)
                {
                    throw new Exception("证券信息为NULL");
                }
                //获取证券手续费
                FCustCommision cc = GetCustCommision(symbol.Code, symbol.ExchID, symbol.ProductID, symbol.ContractSerialNo, f_HedgeFlag);
                if (cc == null)
                {
                    throw new Exception("费用信息为NULL");
                }
                //获取证券保证金率
                FCustMargin margin = GetCustMargin(symbol.Code, symbol.ExchID, bsFlag, symbol.ProductID, symbol.ContractSerialNo, f_HedgeFlag);
                if (margin == null)
                {
                    throw new Exception("保证金信息为NULL");
                }
                // Uses the same rate choice as GetFutureMarginUsedAmt: the hedge rate, the
                // arbitrage rate, or otherwise the ordinary rate.
                double marginRate = f_HedgeFlag == F_HedgeFlag.HEDGE ? margin.HedgingMarginRate : (f_HedgeFlag == F_HedgeFlag.ARB ? margin.ArbMarginRate : margin.MarginRate);
                //按照费用的计算方式来
                if (cc.FeeType == '0')
                {
                    if (margin.FeeType == '0')
                    {
                        //保证金按比例、费用按比例
                        amountPerUnit = (orderPrice * symbol.ContractTimes * cc.OpenCloseRate) + (orderPrice * symbol.ContractTimes * marginRate);
                        LogHelper.LogDebugMsg("单位数量的委托金额 [委托价格 * 合约乘数 * 费率 + 委托价格 * 合约乘数 * 保证金率] {0} * {1} * {2} + {0} * {1} * {3}", orderPrice, symbol.ContractTimes, cc.OpenCloseRate, marginRate);
                    }
                    else
                    {
                        amountPerUnit = (orderPrice * symbol.ContractTimes * cc.OpenCloseRate) + margin.MarginAmt;
                        LogHelper.LogDebugMsg("单位数量的委托金额 [委托价格 * 合约乘数 * 费率 + 保证金金额] {0} * {1} * {2} + {3}", orderPrice, symbol.ContractTimes, cc.OpenCloseRate, margin.MarginAmt);
                    }

                }
                else
                {
                    // Any fee or margin type other than '0' is treated as a fixed amount here,
                    // whereas GetFutureMarginUsedAmt charges nothing for types other than '0' and
                    // '1'.
                    if (margin.FeeType == '0')
                    {
                        //手续费按照绝对值 保证金按比例
                        amountPerUnit = cc.OpenCloseFee + (orderPrice * symbol.ContractTimes * marginRate);
                        LogHelper.LogDebugMsg("单位数量的委托金额 [费用 + 委托价格 * 合约乘数 * 保证金率] {0} + {1} * {2} * {3} ", cc.OpenCloseFee, orderPrice, symbol.ContractTimes, marginRate);
                    }
                    else
                    {
                        //保证金按绝对值、费用按绝对值
                        amountPerUnit = cc.OpenCloseFee + margin.MarginAmt;
                        LogHelper.LogDebugMsg("单位数量的委托金额 [费用 + 保证金金额] {0} + {1}", cc.OpenCloseFee, margin.MarginAmt);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("计算单位委托金额异常 {0}", ex.Message);
            }
            return amountPerUnit;
        }

        /// <summary>
        /// 获取能开仓最大手数
        /// </summary>
        /// <param name="symbol">证券信息</param>
        /// <param name="orderPrice">委托价格</param>
        /// <param name="bsFlag">买卖别[B:买开 S:卖开]</param>
        /// <param name="f_HedgeFlag">套保标志</param>
        /// <returns></returns>
        public long GetMaxOpenQty(SymbolBase symbol, double orderPrice, char bsFlag, F_HedgeFlag f_HedgeFlag)
        {
            // Truncates usable funds divided by the per-lot cost. A cost of 0, which is also what
            // an error in GetAmountPerUnit returns, gives 0 lots. Usable 100000 at 4004 per lot
            // gives 24.
            long openQty = 0;
            double amountPerUnit = GetAmountPerUnit(symbol, orderPrice, bsFlag, f_HedgeFlag);
            if (QuadeRia.Common.Utils.Functions.GreatThen(amountPerUnit, 0))
            {
                openQty = (long)(UsableAmt / amountPerUnit);
            }
            return openQty;
        }

        /// <summary>
        /// 计算委托金额
        /// </summary>
        /// <param name="symbol">证券信息</param>
        /// <param name="orderPrice">委托价格</param>
        /// <param name="orderQty">委托数量</param>
        /// <param name="bsFlag">买卖别[B:买开 S:卖开]</param>
        /// <param name="f_HedgeFlag">套保标志</param>
        /// <returns></returns>
        public double GetOrderAmount(SymbolBase symbol, double orderPrice, long orderQty, char bsFlag, F_HedgeFlag f_HedgeFlag)
        {
            // Scales the one-lot cost linearly, so an error in the per-lot cost makes the whole
            // amount 0.
            double unitOrderAmt = GetAmountPerUnit(symbol, orderPrice, bsFlag, f_HedgeFlag);
            return unitOrderAmt * orderQty;
        }

        /// <summary>
        /// 获取买卖别指定证券的开平标志
        /// </summary>
        /// <param name="symbol">证券信息</param>
        /// <param name="bsFlag">买卖别[B:买开 S:卖开]</param>
        /// <param name="orderQty">委托数量</param>
        /// <param name="f_HedgeFlag">套保标志</param>
        /// <returns></returns>
        public char GetOCFlag(SymbolBase symbol, char bsFlag, long orderQty, F_HedgeFlag f_HedgeFlag)
        {
            // Suggests closing when the opposite side's usable position, today plus yesterday,
            // covers the whole order, and opening otherwise. With 3 lots usable from yesterday and
            // 2 from today, an order of 5 gives 'C' and an order of 6 gives 'O'. With no futures
            // position container, a blank main registration id or no record, the default 'O' is
            // kept.
            char ocFlag = 'O';
            //获取仓位数据
            FAcctPosition pos = this.Position as FAcctPosition;
            if (pos != null)
            {
                //获取主交易所ID
                string mainRegID = GetMainRegIDByExchID(symbol.ExchID, f_HedgeFlag);
                if (!string.IsNullOrWhiteSpace(mainRegID))
                {
                    FPositionRecord record = pos.GetFutureRecord(symbol.Code, symbol.ExchID, mainRegID, bsFlag.Equals('B') ? 'S' : 'B', f_HedgeFlag);
                    if (record != null)
                    {
                        if (record.YdUsableQty + record.TdUsableQty >= orderQty)
                        {
                            ocFlag = 'C';
                        }
                        else
                        {
                            ocFlag = 'O';
                        }
                    }
                }
            }
            return ocFlag;
        }

        /// <summary>
        /// 获取可用数量
        /// </summary>
        /// <param name="symbol">证券信息</param>
        /// <param name="ocFlag">开平标志</param>
        /// <param name="bsFlag">买卖别[B:买开 S:卖开]</param>
        /// <param name="f_HedgeFlag">套保标志</param>
        /// <returns></returns>
        public long GetUsableQty(SymbolBase symbol, char ocFlag, char bsFlag, F_HedgeFlag f_HedgeFlag)
        {
            // Returns the opposite side's closable quantity for the flag: 'C' counts both days,
            // 'Y' yesterday only and 'T' today only. Any other flag, 'O' included, returns 0, as
            // does missing position data, a blank registration id or no record.
            long usableQty = 0;
            //获取仓位数据
            FAcctPosition pos = this.Position as FAcctPosition;
            if (pos != null)
            {
                //获取主交易所ID
                string mainRegID = GetMainRegIDByExchID(symbol.ExchID, f_HedgeFlag);
                if (!string.IsNullOrWhiteSpace(mainRegID))
                {
                    FPositionRecord record = pos.GetFutureRecord(symbol.Code, symbol.ExchID, mainRegID, bsFlag.Equals('B') ? 'S' : 'B', f_HedgeFlag);
                    if (record != null)
                    {
                        if (ocFlag == 'C')
                        {
                            usableQty = record.TdUsableQty + record.YdUsableQty;
                        }
                        else if (ocFlag == 'Y')
                        {
                            usableQty = record.YdUsableQty;
                        }
                        else if (ocFlag == 'T')
                        {
                            usableQty = record.TdUsableQty;
                        }
                    }
                }
            }
            return usableQty;
        }

        /// <summary>
        /// 获取实时持仓数量
        /// </summary>
        /// <param name="symbol">证券信息</param>
        /// <param name="bsFlag">买卖别[B:买开 S:卖开]</param>
        /// <param name="f_HedgeFlag">套保标志</param>
        /// <returns></returns>
        public long GetRealTimePositionQty(SymbolBase symbol, char bsFlag, F_HedgeFlag f_HedgeFlag)
        {
            // Unlike the close helpers, this reads the record for the side passed in, not the
            // opposite one, and returns 0 when no record is found.
            long usableQty = 0;
            FPositionRecord record = GetPositionRecord(symbol, bsFlag, f_HedgeFlag);
            if (record != null)
            {
                usableQty = record.RealTimePositionQty;
            }
            return usableQty;
        }

        /// <summary>
        /// 获取仓位记录
        /// </summary>
        /// <param name="symbol">证券信息</param>
        /// <param name="bsFlag">买卖别[B:买开 S:卖开]</param>
        /// <param name="f_HedgeFlag">套保标志</param>
        /// <returns></returns>
        public FPositionRecord GetPositionRecord(SymbolBase symbol, char bsFlag, F_HedgeFlag f_HedgeFlag)
        {
            // Finds the record for the given side through the main registration id for the
            // exchange and hedge flag. Returns null when the position container is not an
            // FAcctPosition, the id is blank or no record exists.
            FPositionRecord record = null;
            //获取仓位数据
            FAcctPosition pos = this.Position as FAcctPosition;
            if (pos != null)
            {
                //获取主交易所ID
                string mainRegID = GetMainRegIDByExchID(symbol.ExchID, f_HedgeFlag);
                if (!string.IsNullOrWhiteSpace(mainRegID))
                {
                    record = pos.GetFutureRecord(symbol.Code, symbol.ExchID, mainRegID, bsFlag, f_HedgeFlag);
                }
            }
            return record;
        }
    }
}
