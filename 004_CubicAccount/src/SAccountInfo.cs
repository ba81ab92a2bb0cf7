/*
 * Models a cash stock account. It owns an SAcctPosition, stores funds from the account query and
 * from real-time pushes, and rolls the position records up into stock value, total assets and P&L.
 * Trading fee rates are fetched on the first GetCustTradingFee call and then kept in a list. The
 * buy, sell and amount estimates all price through that lookup. GetStockEstimateQty chooses
 * between the affordable buy quantity and the held usable quantity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cubic.Account.Position;
using Cubic.Connection;
using Cubic.Quotation;
using Protocol;

namespace Cubic.Account
{
    /// <summary>
    /// 现金(股票)账户: stock holdings (SAcctPosition), the customer's trading fees
    /// (QRYStockCustTradingFeeREQ) and the buy/sell estimates the order windows show.
    /// </summary>
    public class SAccountInfo : AccountInfo
    {
        internal SAccountInfo(char attribute, long internalAcctId)
            : base(attribute, internalAcctId)
        {
            // Position is created here so that the typed property below can cast base.Position to
            // SAcctPosition.
            base.Position = new SAcctPosition(this);
        }

        public new SAcctPosition Position
        {
            get { return (SAcctPosition)base.Position; }
        }

        private double needSettleAmt;
        public double NeedSettleAmt { get { return needSettleAmt; } private set { needSettleAmt = value; OnPropertyChanged("NeedSettleAmt"); } }
        private double repoAmt;
        public double RepoAmt { get { return repoAmt; } private set { repoAmt = value; OnPropertyChanged("RepoAmt"); } }
        private double t2ExtraUsableAmt;
        public double T2ExtraUsableAmt { get { return t2ExtraUsableAmt; } private set { t2ExtraUsableAmt = value; OnPropertyChanged("T2ExtraUsableAmt"); } }
        private double stkValue;
        public double StkValue { get { return stkValue; } private set { stkValue = value; OnPropertyChanged("StkValue"); } }
        private double totalAssets;
        public double TotalAssets { get { return totalAssets; } private set { totalAssets = value; OnPropertyChanged("TotalAssets"); } }

        /// <summary>账户扩展属性("RS": 报价回购)</summary>
        public string ExtendAttribute { get; internal set; }

        private bool IsCustTradingFeeInitialized;
        private readonly List<CCustTradingFee> CustTradingFee = new List<CCustTradingFee>();

        public CCustTradingFee GetCustTradingFee(char exchId, string stkType, string tradeType, char bsType)
        {
            // The fee list's SyncRoot covers both the one-time load and the lookups, so concurrent
            // first callers wait for a single request instead of each sending their own.
            lock (((System.Collections.ICollection)CustTradingFee).SyncRoot)
            {
                if (!IsCustTradingFeeInitialized)
                {
                    QRYStockCustTradingFeeANS ans = null;
                    // Connection and request failures are swallowed and leave ans null. The flag
                    // then stays false, so the next call queries again, and this call falls back
                    // to the default fee.
                    try
                    {
                        ans = ConnectionHelper.Request<QRYStockCustTradingFeeANS>(ConnectionCenter.ConnCenter, NorraBex.Service.ConstService.Trade_CNS,
                            new QRYStockCustTradingFeeREQ { InternalAcctId = InternalAcctId }, Timeout.Short);
                    }
                    catch (ConnectionExceptionBase) { }
                    catch (RequestException) { }
                    if (ans != null)
                    {
                        if (ans.AcctStockStdTradingFeeInfoGroup != null)
                        {
                            foreach (var item in ans.AcctStockStdTradingFeeInfoGroup.Items)
                            {
                                CustTradingFee.Add(new CCustTradingFee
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
                        // An answer with no fee group still counts as loaded, so an account
                        // without its own fees is not queried again.
                        IsCustTradingFeeInitialized = true;
                    }
                }
                // An exact side match wins. Otherwise an entry with side 'O' for the same
                // exchange, stock type and trade type is used for any side. If neither exists, the
                // default fee for the inputs applies.
                var fee = CustTradingFee.FirstOrDefault(x => x.ExchID == exchId && x.StkType == stkType && x.TradeType == tradeType && x.BSType == bsType)
                       ?? CustTradingFee.FirstOrDefault(x => x.ExchID == exchId && x.StkType == stkType && x.TradeType == tradeType && x.BSType == 'O');
                return fee ?? CCustTradingFee.GetDefaultTradingFee(exchId, stkType, tradeType, bsType);
            }
        }

        /// <summary>可买(按手取整, 含佣金)</summary>
        public long GetBuyOrderQty(SymbolBase symbol, double orderPrice, double usableAmt)
        {
            if (symbol == null || symbol.LowBuyQtyLimit <= 0)
                return 0;
            // One lot costs the lot size times the price plus accrued interest, grossed up by the
            // commission rate. E.g. lot 100, price 10, rate 0.0003 give 1000.3 per lot; with 5000
            // usable that is 4 whole lots, so 400 shares.
            double lotAmt = symbol.LowBuyQtyLimit * (orderPrice + symbol.AccuredInterest)
                          * (1 + GetCustTradingFee(symbol.ExchID, symbol.Type, symbol.TradeType, 'B').CommisionRate);
            // The cast truncates, so the quantity rounds down to whole lots; a non-positive lot
            // cost gives 0.
            return lotAmt <= 0 ? 0 : (long)(usableAmt / lotAmt) * symbol.LowBuyQtyLimit;
        }

        /// <summary>可卖: 持仓可用数量</summary>
        public long GetSellOrderQty(SymbolBase symbol, double usableAmt)
        {
            if (symbol == null)
                return 0;
            // Uses the default registration ID. For a stock not held, GetRecord returns a cached
            // empty record, so the result is that record's UsableQty and never a null reference.
            return Position.GetRecord(symbol.Code, symbol.ExchID).UsableQty;
        }

        /// <summary>买入所需金额(含佣金)</summary>
        public double GetOrderAmount(SymbolBase symbol, long qty, double orderPrice)
        {
            if (symbol == null)
                return 0;
            return qty * (orderPrice + symbol.AccuredInterest) * (1 + GetCustTradingFee(symbol.ExchID, symbol.Type, symbol.TradeType, 'B').CommisionRate);
        }

        /// <summary>卖出所得金额(扣佣金)</summary>
        public double GetSellAmount(SymbolBase symbol, long qty, double orderPrice)
        {
            if (symbol == null)
                return 0;
            // Proceeds are reduced by the 'S' rate. E.g. 100 shares at 10 with rate 0.0003 give
            // 999.7.
            return qty * (orderPrice + symbol.AccuredInterest) * (1 - GetCustTradingFee(symbol.ExchID, symbol.Type, symbol.TradeType, 'S').CommisionRate);
        }

        /// <summary>可买或可卖数量</summary>
        public long GetStockEstimateQty(char bstype, SymbolBase symbol, double orderPrice)
        {
            // Returns 0 when the account has no registration on the symbol's exchange.
            if (symbol == null || !RegList.Any(x => x.ExchID == symbol.ExchID))
                return 0;
            return bstype == 'B' ? GetBuyOrderQty(symbol, orderPrice, UsableAmt) : GetSellOrderQty(symbol, UsableAmt);
        }

        internal override bool UpdataAccountRealTimeInfo(AccountRealTimeInfo realtimeinfo)
        {
            lock (this)
            {
                // Only strictly newer pushes are applied. Equal or older ones return false and
                // leave every field untouched.
                if (realtimeinfo.LastModifyTime <= LastModifyTime)
                {
                    return false;
                }
                LastModifyTime = realtimeinfo.LastModifyTime;
            CurrentAmt = realtimeinfo.CurrentAmt;
            UsableAmt = realtimeinfo.UsableAmt;
            TradeFrozenAmt = realtimeinfo.TradeFrozenAmt;
            NeedSettleAmt = realtimeinfo.NeedSettleAmt;
            RepoAmt = realtimeinfo.RepoAmt;
            T2ExtraUsableAmt = realtimeinfo.T2ExtraUsableAmt;
            ClosePnl = realtimeinfo.ClosePNL;
            }
            return true;
        }

        internal override void UpdataInfo(QRYMultiAccountANS.MultiAccount.MultiAccountItem item)
        {
            base.UpdataInfo(item);
            // Base fields are set first; these three fields exist only on cash accounts.
            NeedSettleAmt = item.NeedSettleAmt;
            RepoAmt = item.RepoAmt;
            T2ExtraUsableAmt = item.T2ExtraUsableAmt;
        }

        protected override void UpdateAccountLocalInfo()
        {
            // Sums over the snapshot from Positions, so pushes can change the map during the sums
            // without breaking the enumeration.
            var records = Position.Positions.OfType<SPositionRecord>().ToList();
            StkValue = records.Sum(x => x.MarketValue);
            FloatPnl = records.Sum(x => x.FloatPnl);
            RealizedIncome = records.Sum(x => x.RealizedIncome);
            // Total assets add usable, trade-frozen, awaiting-settlement and repo cash to the
            // stocks' market value.
            TotalAssets = UsableAmt + StkValue + TradeFrozenAmt + NeedSettleAmt + RepoAmt;
            // Total P&L is the account's closed P&L plus the positions' realized income and
            // floating P&L.
            TotalPnl = ClosePnl + RealizedIncome + FloatPnl;
        }
    }
}
