/*
 * Holds one position row for display: account and stock identifiers, three quantities, several
 * prices, profit and loss, margin, trade date and ContractTimes. Every setter compares the new
 * value with its field, stores it only when it differs, and then passes the property's name to
 * OnPropertyChanged from NotifyObjectBase. The class computes nothing itself: each value is stored
 * exactly as a caller supplies it, with no range check and no link between properties. Only
 * AssetsRealPandL restricts who may write it.
 */
using QuadeRia.Common;
using System;
using Cubic.Account;

namespace Cubic.OptionTradeWindow
{
    /// <summary>
    /// Each setter updates the field before notifying, so a handler that reads the property back
    /// sees the new value.
    /// </summary>
    public class AgreementPositionItem : NotifyObjectBase
    {
        /// <summary>
        /// The setter's != compares references unless AccountInfo overloads the operator, so a
        /// distinct but equal instance is announced as a change.
        /// </summary>
        AccountInfo accountInfo;
        public AccountInfo AccountInfo
        {
            get { return accountInfo; }
            set
            {
                if (accountInfo != value)
                {
                    accountInfo = value;
                    OnPropertyChanged("AccountInfo");
                }
            }
        }
        /// <summary>
        /// The field is spelled futureStkId, while the property and the notified name are
        /// FutureStkID. Listeners only ever see the property's spelling.
        /// </summary>
        private string futureStkId;
        public string FutureStkID
        {
            get { return futureStkId; }
            set
            {
                if (futureStkId != value)
                {
                    futureStkId = value;
                    OnPropertyChanged("FutureStkID");
                }
            }
        }
        /// <summary>
        /// String != is an ordinal, case-sensitive comparison, so a value that differs only in
        /// letter case is stored and announced.
        /// </summary>
        private string fundID;
        public string FundID
        {
            get { return fundID; }
            set
            {
                if (fundID != value)
                {
                    fundID = value;
                    OnPropertyChanged("FundID");
                }
            }
        }
        private string stkName;
        public string StkName
        {
            get { return stkName; }
            set
            {
                if (stkName != value)
                {
                    stkName = value;
                    OnPropertyChanged("StkName");
                }
            }
        }
        /// <summary>
        /// Nothing in this class ties StkType to StkTypeList. Each is stored and announced on its
        /// own, so keeping them consistent falls to whoever sets them.
        /// </summary>
        private string stkTypeList;
        public string StkTypeList
        {
            get { return stkTypeList; }
            set
            {
                if (stkTypeList != value)
                {
                    stkTypeList = value;
                    OnPropertyChanged("StkTypeList");
                }
            }
        }
        private string stkType;
        public string StkType
        {
            get { return stkType; }
            set
            {
                if (stkType != value)
                {
                    stkType = value;
                    OnPropertyChanged("StkType");
                }
            }
        }
        /// <summary>
        /// CurrentQty, CurrentPositionQty and UsableQty are plain longs with no range check and no
        /// enforced relation. For example, a negative count, or a UsableQty of 500 with a
        /// CurrentQty of 300, is stored as given.
        /// </summary>
        private long currentQty;
        public long CurrentQty
        {
            get { return currentQty; }
            set
            {
                if (currentQty != value)
                {
                    currentQty = value;
                    OnPropertyChanged("CurrentQty");
                }
            }
        }
        private long currentPositionQty;
        public long CurrentPositionQty
        {
            get { return currentPositionQty; }
            set
            {
                if (currentPositionQty != value)
                {
                    currentPositionQty = value;
                    OnPropertyChanged("CurrentPositionQty");
                }
            }
        }
        private long usableQty;
        public long UsableQty
        {
            get { return usableQty; }
            set
            {
                if (usableQty != value)
                {
                    usableQty = value;
                    OnPropertyChanged("UsableQty");
                }
            }
        }
        /// <summary>
        /// Prices are compared exactly as doubles. A value that differs only in its last bit still
        /// counts as a change, and NaN is announced on every assignment because it never equals
        /// itself.
        /// </summary>
        private double newPrice;
        public double NewPrice
        {
            get { return newPrice; }
            set
            {
                if (newPrice != value)
                {
                    newPrice = value;
                    OnPropertyChanged("NewPrice");
                }
            }
        }
        private double tdOpenAvgPrice;
        public double TDOpenAvgPrice
        {
            get { return tdOpenAvgPrice; }
            set
            {
                if (tdOpenAvgPrice != value)
                {
                    tdOpenAvgPrice = value;
                    OnPropertyChanged("TDOpenAvgPrice");
                }
            }
        }
        private double stopPrice;
        public double StopPrice
        {
            get { return stopPrice; }
            set
            {
                if (stopPrice != value)
                {
                    stopPrice = value;
                    OnPropertyChanged("StopPrice");
                }
            }
        }
        private double costPrice;
        public double CostPrice
        {
            get { return costPrice; }
            set
            {
                if (costPrice != value)
                {
                    costPrice = value;
                    OnPropertyChanged("CostPrice");
                }
            }
        }
        private double stkValue;
        public double StkValue
        {
            get { return stkValue; }
            set
            {
                if (stkValue != value)
                {
                    stkValue = value;
                    OnPropertyChanged("StkValue");
                }
            }
        }
        /// <summary>
        /// The only setter here that is internal. Any code can read the value, but only code in
        /// this assembly can assign it.
        /// </summary>
        private double assetsRealPandL;
        public double AssetsRealPandL
        {
            get { return assetsRealPandL; }
            internal set
            {
                if (assetsRealPandL != value)
                {
                    assetsRealPandL = value;
                    OnPropertyChanged("AssetsRealPandL");
                }
            }
        }
        /// <summary>
        /// Kept apart from CostPrice; nothing here derives one from the other.
        /// </summary>
        private double futureCostPrice;
        public double FutureCostPrice
        {
            get { return futureCostPrice; }
            set
            {
                if (futureCostPrice != value)
                {
                    futureCostPrice = value;
                    OnPropertyChanged("FutureCostPrice");
                }
            }
        }
        /// <summary>
        /// Stored as given. This class does not derive profit or loss from the prices and
        /// quantities it holds.
        /// </summary>
        private double floatPnl;
        public double FloatPnl
        {
            get { return floatPnl; }
            set
            {
                if (floatPnl != value)
                {
                    floatPnl = value;
                    OnPropertyChanged("FloatPnl");
                }
            }
        }
        private double execIncome;
        public double ExecIncome
        {
            get { return execIncome; }
            set
            {
                if (execIncome != value)
                {
                    execIncome = value;
                    OnPropertyChanged("ExecIncome");
                }
            }
        }
        /// <summary>
        /// Stored as given, like the other amounts. It is not recomputed when quantities or prices
        /// change.
        /// </summary>
        private double assetsMargin;
        public double AssetsMargin
        {
            get { return assetsMargin; }
            set
            {
                if (assetsMargin != value)
                {
                    assetsMargin = value;
                    OnPropertyChanged("AssetsMargin");
                }
            }
        }
        /// <summary>
        /// Not nullable, unlike AgreementItem's TradeDate. A row never given a date holds
        /// default(DateTime).
        /// </summary>
        private DateTime tradeDate;
        public DateTime TradeDate
        {
            get { return tradeDate; }
            set
            {
                if (tradeDate != value)
                {
                    tradeDate = value;
                    OnPropertyChanged("TradeDate");
                }
            }
        }
        /// <summary>
        /// An int with no check for zero or a negative value.
        /// </summary>
        private int contractTimes;
        public int ContractTimes
        {
            get { return contractTimes; }
            set
            {
                if (contractTimes != value)
                {
                    contractTimes = value;
                    OnPropertyChanged("ContractTimes");
                }
            }
        }
        /// <summary>
        /// Both account identifiers are independent strings. Neither is checked against
        /// AccountInfo.
        /// </summary>
        private string affiliatedAcctId;
        public string AffiliatedAcctId
        {
            get { return affiliatedAcctId; }
            set
            {
                if (affiliatedAcctId != value)
                {
                    affiliatedAcctId = value;
                    OnPropertyChanged("AffiliatedAcctId");
                }
            }
        }
        private string stockAcctID;
        public string StockAcctID
        {
            get { return stockAcctID; }
            set
            {
                if (stockAcctID != value)
                {
                    stockAcctID = value;
                    OnPropertyChanged("StockAcctID");
                }
            }
        }
        /// <summary>
        /// Notified as "StkID", the same name AgreementItem uses for its stock code.
        /// </summary>
        private string stkID;
        public string StkID
        {
            get { return stkID; }
            set
            {
                if (stkID != value)
                {
                    stkID = value;
                    OnPropertyChanged("StkID");
                }
            }
        }
    }
}
