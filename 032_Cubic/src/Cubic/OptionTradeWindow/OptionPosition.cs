/*
 * Holds one account's holding in one contract that the quotation center resolves to a CNOSymbol,
 * and keeps its price, cost and P&L figures current. A constructor fills the quantities and
 * amounts, looks up the symbol and subscribes to its Init and Update events. Bid/ask messages then
 * pass through UpdateInfo, which recomputes the last price, exercise P&L, float P&L and cost
 * price. Setters of quantity and amount fields start the same recalculations. Every change is
 * announced through the shared dispatcher, and Dispose detaches from the symbol.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Cubic.Account;
using Cubic.Quotation;

namespace Cubic.OptionTradeWindow
{
    public class OptionPosition : INotifyPropertyChanged, IDisposable
    {
        Cubic.Account.AccountInfo account;
        char exchID;

        string stkId;
        readonly CNOSymbol symbol;
        char bsFlag;
        long orderQty;
        double costPrice;
        double newPrice;
        double floatPnl;
        double exercisePnl;
        double realizedIncome;
        double marginUsedAmt;
        double openFee;
        double closeFee;
        int optionUsedAssureFlag;
        long currentQty;
        double ydOpenFee;
        double ydCloseFee;
        double previousCost;
        long previousQty;
        long openQty;
        long closeQty;
        double openAmt;
        double closeAmt;
        /// <summary>
        /// Copies the holding's quantities, amounts and fees from the query answer item. Float and
        /// exercise P&amp;L are first computed with the item's CostPrice. SetCostPrice then
        /// replaces it, and its setter refreshes only float P&amp;L.
        /// </summary>
        internal OptionPosition(long internalAcctID, Protocol.QryOptionArbitrageInfoANS.OptionArbitrageInfos.OptionArbitrageInfosItem.OptionShareHoldings.OptionShareHoldingsItem optioninfositem)
        {
            account = Cubic.Account.AccountCenter.Instance.GetAccount(internalAcctID);
            stkId = optioninfositem.StkID;
            exchID = optioninfositem.ExchID;
            bsFlag = optioninfositem.BSType;
            costPrice = optioninfositem.CostPrice;
            openFee = optioninfositem.TotalOpenFee;
            closeFee = optioninfositem.TotalCloseFee;
            optionUsedAssureFlag = optioninfositem.OptionUsedAssureFlag;
            openQty = optioninfositem.OpenQty;
            openAmt = optioninfositem.OpenAmt;
            closeQty = optioninfositem.CloseQty;
            closeAmt = optioninfositem.CloseAmt;
            ydOpenFee = optioninfositem.YDOpenFee;
            ydCloseFee = optioninfositem.YDCloseFee;
            previousCost = optioninfositem.PreviousCost;
            previousQty = optioninfositem.PreviousQty;
            realizedIncome = optioninfositem.RealizedIncome;

            currentQty = optioninfositem.CurrentQty;
            // The key is the exchange char followed by the stock id, because char + string
            // concatenates. If the lookup is not a CNOSymbol, symbol stays null, no events are
            // subscribed, and every Set method below leaves its value unchanged.
            if (QuotationCenter.QuotCenter.GetSymbol(exchID + stkId) is CNOSymbol
                )
            {
                this.symbol = (CNOSymbol)QuotationCenter.QuotCenter.GetSymbol(exchID + stkId);
                // Assigns the field directly, so no NewPrice change is raised during construction.
                newPrice = this.symbol.GetLastPrice(); ;
                Symbol.Init += Symbol_Update;
                Symbol.Update += Symbol_Update;
            }

            SetFloatPnl();
            SetExercisePnl();
            SetMarginAmt();
            SetCostPrice();
        }

        /// <summary>
        /// Builds a holding with no quantities or amounts, so every quantity-based figure starts at
        /// zero until the properties are set.
        /// </summary>
        internal OptionPosition(long internalAcctID, string stkID, char exchID, char bsFlag, int optionUsedAssureFlag)
        {
            this.account = Cubic.Account.AccountCenter.Instance.GetAccount(internalAcctID);
            this.stkId = stkID;
            this.exchID = exchID;
            this.bsFlag = bsFlag;
            this.optionUsedAssureFlag = optionUsedAssureFlag;
            if (QuotationCenter.QuotCenter.GetSymbol(exchID + stkId) is CNOSymbol
              )
            {
                this.symbol = (CNOSymbol)QuotationCenter.QuotCenter.GetSymbol(exchID + stkId);
                newPrice = this.symbol.GetLastPrice(); ;
                Symbol.Init += Symbol_Update;
                Symbol.Update += Symbol_Update;
            }

            SetFloatPnl();
            SetExercisePnl();
            SetMarginAmt();
            SetCostPrice();
        }

        #region Quotes
        /// <summary>
        /// Handles both Init and Update from the symbol. Only messages containing
        /// CNSymbol.Message_BidAsk cause a recalculation; other message kinds are ignored.
        /// </summary>
        private void Symbol_Update(object sender, UpdateEventArgs e)
        {
            if (e.Message.Contains(CNSymbol.Message_BidAsk))
            {
                UpdateInfo();
            }
        }
        /// <summary>
        /// Exercise P&amp;L here uses the cost price as it was before SetCostPrice runs. The
        /// CostPrice setter called inside SetCostPrice refreshes float P&amp;L once more with the
        /// new cost.
        /// </summary>
        void UpdateInfo()
        {
            this.NewPrice = this.symbol.GetLastPrice();
            this.SetExercisePnl();
            this.SetFloatPnl();
            this.SetCostPrice();
        }

        /// <summary>
        /// Per-unit price gain times quantity times ContractTimes, with the sign flipped for any
        /// flag other than 'B'. Example: last 0.30, cost 0.25, quantity 2, ContractTimes 10000
        /// gives 1000 for 'B' and -1000 otherwise.
        /// </summary>
        void SetFloatPnl()
        {
            if (Symbol != null)
            {
                if (this.BSFlag.Equals('B'))
                {
                    this.FloatPnl = (Symbol.GetLastPrice() - CostPrice) * CurrentQty * Symbol.ContractTimes;
                }
                else
                {
                    this.FloatPnl = (Symbol.GetLastPrice() - CostPrice) * CurrentQty * Symbol.ContractTimes * -1;
                }
            }
        }

        /// <summary>
        /// Per-unit value if exercised now, minus cost. For 'C' the intrinsic value is underlying
        /// minus strike; for any other flag it is strike minus underlying.
        /// </summary>
        void SetExercisePnl()
        {
            double currentPerPnl = 0;
            if (Symbol != null)
            {
                if (Symbol.OptionCPFlag.Equals('C'))
                {
                    // At or out of the money the option is worth nothing, so a buyer's result is
                    // minus the cost paid and a seller's is plus the premium received.
                    if (Symbol.BasicStk.GetLastPrice() - Symbol.ExecPrice <= 0)
                    {
                        if (this.BSFlag.Equals('B'))
                        {
                            currentPerPnl = CostPrice * -1;
                        }
                        else
                        {
                            currentPerPnl = CostPrice;
                        }
                    }
                    else
                    {
                        if (this.BSFlag.Equals('B'))
                        {
                            // Example: underlying 3.0, strike 2.8, cost 0.1 gives 0.1 per unit for
                            // 'B' and -0.1 for a seller.
                            currentPerPnl = Symbol.BasicStk.GetLastPrice() - Symbol.ExecPrice - CostPrice;
                        }
                        else
                        {
                            currentPerPnl = (Symbol.BasicStk.GetLastPrice() - Symbol.ExecPrice - CostPrice) * -1;
                        }
                    }
                }
                else
                {
                    if (Symbol.ExecPrice - Symbol.BasicStk.GetLastPrice() <= 0)
                    {
                        if (this.BSFlag.Equals('B'))
                        {
                            currentPerPnl = CostPrice * -1;
                        }
                        else
                        {
                            currentPerPnl = CostPrice;
                        }
                    }
                    else
                    {
                        if (this.BSFlag.Equals('B'))
                        {
                            currentPerPnl = Symbol.ExecPrice - Symbol.BasicStk.GetLastPrice() - CostPrice;
                        }
                        else
                        {
                            currentPerPnl = (Symbol.ExecPrice - Symbol.BasicStk.GetLastPrice() - CostPrice) * -1;
                        }
                    }
                }



                // Scales the per-unit result by quantity and ContractTimes, then logs the symbol
                // code, its call/put flag and the result.
                this.ExercisePnl = currentPerPnl * CurrentQty * Symbol.ContractTimes;
                QuadeRia.Common.Helpers.LogHelper.LogMsg(string.Format("{0}的CPFlag:{1},行权值为{2}", Symbol.Code, Symbol.OptionCPFlag, ExercisePnl));
            }
        }

        /// <summary>
        /// Margin is asked for only on 'S' holdings with OptionUsedAssureFlag 0, and only when the
        /// account implements IOptionMargin and a symbol exists. If either of those last two checks
        /// fails, the previous MarginUsedAmt stays. Every other holding is set to zero.
        /// </summary>
        void SetMarginAmt()
        {
            if (BSFlag.Equals('S') && OptionUsedAssureFlag == 0)
            {
                var cash = account as IOptionMargin;
                if (cash != null
                    && Symbol != null)
                {
                    this.MarginUsedAmt = cash.GetOptionMarginUsedAmt(Symbol, CurrentQty);
                }
            }
            else
            {
                this.MarginUsedAmt = 0;
            }
        }

        void SetCostPrice()
        {
            // Resetting to zero first means that without a symbol the cost price is 0. Each
            // assignment goes through the setter, so float P&L and the notification run twice.
            this.CostPrice = 0;
            if (Symbol != null)
            {
                // Example: OpenQty 1, PreviousQty 1, ContractTimes 10000, OpenAmt 3000,
                // PreviousCost 2000 gives (3000 + 2000) / 20000 = 0.25. A zero total quantity
                // yields 0 instead of dividing.
                long hisQty = (this.OpenQty + this.PreviousQty) * Symbol.ContractTimes;
                this.CostPrice = hisQty == 0 ? 0 : (this.OpenAmt + this.PreviousCost * this.PreviousQty) / hisQty;
            }
        }
        #endregion
        #region properties


        public Cubic.Account.AccountInfo Account
        {
            get { return account; }
            set { account = value; OnPropertyChanged("Account"); }
        }

        public char ExchID
        {
            get { return exchID; }
            set { exchID = value; OnPropertyChanged("ExchID"); }
        }

        public string StkId
        {
            get { return stkId; }
            set { stkId = value; OnPropertyChanged("StkId"); }
        }

        /// <summary>
        /// Read-only and fixed at construction, since the event subscriptions are tied to this
        /// instance.
        /// </summary>
        public CNOSymbol Symbol
        {
            get { return symbol; }
        }

        public char BSFlag
        {
            get { return bsFlag; }
            set { bsFlag = value; OnPropertyChanged("BSFlag"); }
        }

        public long OrderQty
        {
            get { return orderQty; }
            set { orderQty = value; OnPropertyChanged("OrderQty"); }
        }

        public double CostPrice
        {
            get { return costPrice; }
            // Setting the cost immediately re-derives float P&L, which depends on it.
            set { costPrice = value; SetFloatPnl(); OnPropertyChanged("CostPrice"); }
        }

        public double NewPrice
        {
            get { return newPrice; }
            set { newPrice = value; OnPropertyChanged("NewPrice"); }
        }

        public double FloatPnl
        {
            get { return floatPnl; }
            set { floatPnl = value; OnPropertyChanged("FloatPnl"); }
        }

        public double ExercisePnl
        {
            get { return exercisePnl; }
            set { exercisePnl = value; OnPropertyChanged("ExercisePnl"); }
        }

        public double RealizedIncome
        {
            get { return realizedIncome; }
            set { realizedIncome = value; OnPropertyChanged("RealizedIncome"); }
        }

        public double MarginUsedAmt
        {
            get { return marginUsedAmt; }
            // Only the class writes this, through SetMarginAmt.
            private set { marginUsedAmt = value; OnPropertyChanged("MarginUsedAmt"); }
        }

        public double OpenFee
        {
            get { return openFee; }
            // Opening fee does not enter the cost formula, so the SetCostPrice call gives the same
            // result as before.
            set { openFee = value; SetCostPrice(); OnPropertyChanged("OpenFee"); }
        }

        public double CloseFee
        {
            get { return closeFee; }
            set { closeFee = value; OnPropertyChanged("CloseFee"); }
        }

        public int OptionUsedAssureFlag
        {
            get { return optionUsedAssureFlag; }
            set { optionUsedAssureFlag = value; OnPropertyChanged("OptionUsedAssureFlag"); }
        }

        public long CurrentQty
        {
            get { return currentQty; }
            // A change of quantity refreshes the margin, the exercise P&L and the float P&L before
            // listeners are told.
            set { currentQty = value; SetMarginAmt(); SetExercisePnl(); SetFloatPnl(); OnPropertyChanged("CurrentQty"); }
        }

        public double YdOpenFee
        {
            get { return ydOpenFee; }
            set { ydOpenFee = value; OnPropertyChanged("YdOpenFee"); }
        }

        public double YdCloseFee
        {
            get { return ydCloseFee; }
            set { ydCloseFee = value; OnPropertyChanged("YdCloseFee"); }
        }

        public double PreviousCost
        {
            get { return previousCost; }
            // Also part of the cost formula, yet this setter triggers no recalculation.
            set { previousCost = value; OnPropertyChanged("PreviousCost"); }
        }

        public long PreviousQty
        {
            get { return previousQty; }
            // Does not recalculate cost price, even though PreviousQty is part of the cost
            // formula. Set OpenQty or OpenAmt afterwards to refresh it.
            set { previousQty = value; OnPropertyChanged("PreviousQty"); }
        }

        public long OpenQty
        {
            get { return openQty; }
            // Cost price is recalculated from the new quantity, and through the CostPrice setter
            // so is float P&L.
            set { openQty = value; SetCostPrice(); OnPropertyChanged("OpenQty"); }
        }

        public long CloseQty
        {
            get { return closeQty; }
            set { closeQty = value; OnPropertyChanged("CloseQty"); }
        }

        public double OpenAmt
        {
            get { return openAmt; }
            set { openAmt = value; SetCostPrice(); OnPropertyChanged("OpenAmt"); }
        }

        public double CloseAmt
        {
            get { return closeAmt; }
            set { closeAmt = value; OnPropertyChanged("CloseAmt"); }
        } 
        #endregion


        #region 析构
        /// <summary>
        /// Unhooks both event handlers and drops all PropertyChanged listeners. Without a symbol
        /// nothing was subscribed, so nothing is done and listeners are kept.
        /// </summary>
        public void Dispose()
        {
            if (Symbol != null)
            {
                Symbol.Init -= Symbol_Update;
                Symbol.Update -= Symbol_Update;
                PropertyChanged = null;
            }
        }
        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Notifications are raised through the shared dispatcher's Invoke, so handlers run on that
        /// dispatcher's thread. PropertyChanged is checked again inside the callback because
        /// Dispose may clear it before the callback runs.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                QuadeRia.Common.CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    if (PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs(name));
                }), new object[0]);
        }
        #endregion

    }

}
