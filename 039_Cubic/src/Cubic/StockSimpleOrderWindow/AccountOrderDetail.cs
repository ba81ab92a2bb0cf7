/*
 * Holds one account's share of a simple stock order and works out how many shares to order for it.
 * SetInfo looks up the symbol, may swap in a market price, reads the usable and real-time
 * position, and derives a per-unit commission. It then picks a quantity strategy and finally sets
 * an estimated amount. CalByQty and CalByAmount only write OrderQty and depend on BsType and
 * UsableQty already being set, which SetInfo does first. Each property raises its change
 * notification only when the value actually changes.
 */
using System;
using System.Linq;
using Cubic.Account;
using QuadeRia.Common;
using Cubic.Quotation;
using Cubic.Account.Position;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using Cubic.Trade;


namespace Cubic.StockSimpleOrderWindow
{
    public class AccountOrderDetail : NotifyObjectBase, IDisposable
    {
        public AccountOrderDetail(AccountInfo account)
        {
            MyAccount = account;
        }
        private bool isSelected=true;
        public bool IsSelected
        {
            get { return isSelected; }
            set 
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }
        private bool isEnableSelected = true;
        public bool IsEnableSelected
        {
            get { return isEnableSelected; }
            internal set
            {
                if (isEnableSelected != value)
                {
                    isEnableSelected = value;
                    OnPropertyChanged("IsEnableSelected");
                }
            }
        }
        private AccountInfo myAccount;
        public AccountInfo MyAccount
        {
            get { return myAccount; }
            internal set
            {
                if (myAccount != value)
                {
                    myAccount = value;
                    OnPropertyChanged("MyAccount");
                }
            }
        }
        private long orderQty;

        public long OrderQty
        {
            get { return orderQty; }
            internal set
            {
                if (orderQty != value)
                {
                    orderQty = value;
                    OnPropertyChanged("OrderQty");
                }
            }
        }

        private char bsType;
        public char BsType
        {
            get { return bsType; }
            internal set
            {
                if (bsType != value)
                {
                    bsType = value;
                    OnPropertyChanged("BsType");
                }
            }
        }
        private long usableQty;
        public long UsableQty
        {
            get { return usableQty; }
            internal set
            {
                if (usableQty != value)
                {
                    usableQty = value;
                    OnPropertyChanged("UsableQty");
                }
            }
        }

        private double circaAmount;
        /// <summary>
        /// 近似余额，用于显示（评估数据）
        /// </summary>
        public double CircaAmount
        {
            get { return circaAmount; }
            internal set
            {
                if (circaAmount != value)
                {
                    circaAmount = value;
                    OnPropertyChanged("CircaAmount");
                }
            }
        }

        /// <summary>
        /// Strategy codes as handled here: "0" fixed quantity, "1" fixed amount, "2" percent of the
        /// account's usable amount, "3" percent of usable position, "4" percent of real-time
        /// position. Any other code leaves OrderQty at 0. Exceptions are logged and swallowed, so
        /// properties set before the failure keep their new values.
        /// </summary>
        public void SetInfo(string serverCode, char bsType, string strategy, long calQty, double orderAmount, double orderPrice, double orderRate, char mktPrice)
        {
            try
            {
                if (MyAccount == null) return;
                SymbolBase symbol = QuotationCenter.QuotCenter.GetSymbol(serverCode);
                if (symbol == null) return;
                // Resetting here means an unknown strategy, a missing position record or an early
                // exit from a calculation shows zero rather than the previous result.
                OrderQty = 0;
                UsableQty = 0;
                BsType = bsType;
                // A space means the given price is used; any other flag asks OrderPrice.GetPrice
                // for a price derived from the symbol and side.
                if (mktPrice != ' ')
                {
                    orderPrice = OrderPrice.GetPrice(symbol, mktPrice, orderPrice, bsType);
                }
                // Strategy "0" also runs again below, after UsableQty is loaded. For an A0 stock
                // sell, this first pass adjusts against UsableQty 0 and the second pass uses the
                // real usable quantity.
                if (strategy == "0")
                {
                    CalByQty(symbol, calQty);
                }
                if (MyAccount != null)
                {
                    long realTimePosQty = 0;
                    if ((MyAccount.Position is SAcctPosition) && !string.IsNullOrWhiteSpace(serverCode))
                    {
                        // The position is looked up by serverCode minus its first character, so
                        // "a600000" is looked up as "600000".
                        SPositionRecord posRecord = (MyAccount.Position as SAcctPosition).GetRecord(serverCode.Substring(1, serverCode.Length - 1), symbol.ExchID, null);
                        if (posRecord != null)
                        {
                            UsableQty = posRecord.UsableQty;
                            realTimePosQty = posRecord.RealTimePositionQty;
                        }
                    }
                    double tradeFee = 0;
                    if (this.BsType == 'B')
                    {
                        double commissionRate = 0;
                        SAccountInfo sAccount = MyAccount as SAccountInfo;
                        if (sAccount != null)
                        {
                            commissionRate = sAccount.GetCustTradingFee(symbol.ExchID, symbol.Type, symbol.TradeType, 'B').CommisionRate;
                        }
                        // tradeFee is a per-unit amount. For example, price 10, no accrued
                        // interest and rate 0.0003 give 0.003 per share. Without an SAccountInfo
                        // the rate stays 0.
                        tradeFee = (orderPrice + symbol.AccuredInterest) * commissionRate;
                    }
                    else
                    {
                        double commissionRate = 0;
                        SAccountInfo sAccount = MyAccount as SAccountInfo;
                        if (sAccount != null)
                        {
                            commissionRate = sAccount.GetCustTradingFee(symbol.ExchID, symbol.Type, symbol.TradeType, 'S').CommisionRate;
                        }
                        tradeFee = (orderPrice + symbol.AccuredInterest) * commissionRate;
                    }
                    if (strategy == "0")
                    {
                        CalByQty(symbol, calQty);
                    }
                    else if (strategy == "1")
                    {
                        CalByAmount(orderPrice, orderAmount, tradeFee, symbol);
                    }
                    else if (strategy == "2")
                    {
                        // The budget is a percentage of the account's usable amount. For example,
                        // UsableAmt 100000 with orderRate 20 gives 20000.
                        CalByAmount(orderPrice, MyAccount.UsableAmt * (orderRate / 100.0), tradeFee, symbol);
                    }
                    else if (strategy == "3")
                    {
                        // The cast truncates toward zero. For example, 1050 usable at 33 percent
                        // gives 346.5, which becomes 346 before lot handling.
                        CalByQty(symbol, (long)(UsableQty * orderRate / 100.0));
                    }
                    else if (strategy == "4")
                    {
                        CalByQty(symbol, (long)(realTimePosQty * orderRate / 100.0));
                    }
                    // A buy adds the per-unit fee and a sell subtracts it; accrued interest is not
                    // included. For example, 300 shares at 10 with fee 0.003 give 3000.9 for a buy
                    // and 2999.1 for a sell.
                    if (this.BsType == 'B')
                    {
                        CircaAmount = OrderQty * (orderPrice + tradeFee);
                    }
                    else
                    {
                        CircaAmount = OrderQty * (orderPrice - tradeFee);
                    }
                }
            }
            catch (Exception exp)
            {
                LogHelper.LogErrMsg("设置账户组明细信息异常 {0}", exp.ToString());
            }
        }
        /// <summary>
        /// For a buy, the budget is capped at the account's usable amount and divided by the unit
        /// cost including interest and fee, then rounded down to a lot multiple. For example, 20000
        /// / 10.003 is about 1999.4, which becomes 19 lots and so 1900. For a sell, the amount is
        /// divided by the net unit proceeds and capped at UsableQty. If the unit value is not
        /// positive or the lot is 0, OrderQty is left unchanged.
        /// </summary>
        private void CalByAmount(double orderPrice, double orderAmount, double tradeFee, SymbolBase symbol)
        {
            if ((BsType == 'B'))
            {
                double multiBuyPrice = (orderPrice + symbol.AccuredInterest + tradeFee);
                if ((multiBuyPrice.GreatThen(0.0) && symbol.LowBuyQtyLimit > 0))
                {
                    OrderQty = (long)(Math.Min(MyAccount.UsableAmt, orderAmount) / multiBuyPrice / symbol.LowBuyQtyLimit) * symbol.LowBuyQtyLimit;
                }
            }
            else if ((BsType == 'S'))
            {

                double multiBuyPrice = (orderPrice + symbol.AccuredInterest - tradeFee);
                if ((multiBuyPrice.GreatThen(0.0) && symbol.LowBuyQtyLimit > 0))
                {
                    OrderQty = Math.Min((long)(orderAmount / multiBuyPrice), UsableQty);
                    if (((symbol.SymbolType == SymbolType.Stock) && (symbol.TradeType == "A0")))
                    {

                        // The backing field holds the quantity just assigned above, so the helper
                        // adjusts that capped value.
                        OrderQty = OrderQtyHelper.AdjustSellOrderQty(orderQty, UsableQty, symbol.LowBuyQtyLimit);

                    }
                }
            }
        }
        /// <summary>
        /// For a buy, calQty is rounded down to a multiple of LowBuyQtyLimit; for example, 250 with
        /// a lot of 100 gives 200. For a sell, calQty is taken as given, and only A0 stocks pass
        /// through the helper, which also receives UsableQty.
        /// </summary>
        private void CalByQty(SymbolBase symbol, long calQty)
        {
            if ((BsType == 'B'))
            {
                if (symbol.LowBuyQtyLimit > 0)
                {
                    OrderQty = (calQty / symbol.LowBuyQtyLimit) * symbol.LowBuyQtyLimit;
                }
            }
            else if ((BsType == 'S'))
            {
                OrderQty = calQty;
                if (((symbol.SymbolType == SymbolType.Stock) && (symbol.TradeType == "A0")))
                {
                    OrderQty = OrderQtyHelper.AdjustSellOrderQty(calQty, UsableQty, symbol.LowBuyQtyLimit);
                }
            }
        }
        /// <summary>
        /// Nothing is held that needs releasing, so the body is empty.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
