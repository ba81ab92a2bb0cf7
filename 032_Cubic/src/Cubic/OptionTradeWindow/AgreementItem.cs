/*
 * Holds the values of one agreement row for display and editing: its account, dates, stock codes,
 * strategy, par value and order quantity. Each setter writes its field and then passes the
 * property's name to OnPropertyChanged from NotifyObjectBase. No property reads another, so they
 * can be set in any order.
 */
using QuadeRia.Common;
using System;
using Cubic.Account;

namespace Cubic.OptionTradeWindow
{
    public class AgreementItem : NotifyObjectBase
    {
        /// <summary>
        /// The setter's != compares references unless AccountInfo overloads the operator, so an
        /// equal but distinct instance still counts as a change.
        /// </summary>
        AccountInfo accountInfo;
        public AccountInfo AccountInfo
        {
            get { return accountInfo; }
            set
            {
                // Only a changed value is stored and announced, so assigning the value already
                // held does nothing. The name passed to OnPropertyChanged is a literal string, and
                // renaming the property does not update it.
                if (accountInfo != value)
                {
                    accountInfo = value;
                    OnPropertyChanged("AccountInfo");
                }
            }
        }
        /// <summary>
        /// Nullable, so null is accepted. The lifted comparison treats two nulls as equal, so
        /// setting null twice in a row notifies only once.
        /// </summary>
        private DateTime? tradeDate;
        public DateTime? TradeDate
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
        private string appointNo;
        public string AppointNo
        {
            get { return appointNo; }
            set
            {
                if (appointNo != value)
                {
                    appointNo = value;
                    OnPropertyChanged("AppointNo");
                }
            }
        }
        /// <summary>
        /// Unlike TradeDate, this is not nullable, so an item whose EndDate is never set holds
        /// default(DateTime).
        /// </summary>
        private DateTime endDate;
        public DateTime EndDate
        {
            get { return endDate; }
            set
            {
                if (endDate != value)
                {
                    endDate = value;
                    OnPropertyChanged("EndDate");
                }
            }
        }
        /// <summary>
        /// A single char. An item never assigned holds '\0', and a differing case counts as a
        /// change.
        /// </summary>
        private char exchID;
        public char ExchID
        {
            get { return exchID; }
            set
            {
                if (exchID != value)
                {
                    exchID = value;
                    OnPropertyChanged("ExchID");
                }
            }
        }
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
        private string strategyId;
        public string StrategyId
        {
            get { return strategyId; }
            set
            {
                if (strategyId != value)
                {
                    strategyId = value;
                    OnPropertyChanged("StrategyId");
                }
            }
        }
        /// <summary>
        /// Compared exactly as a double. NaN never equals itself, so each assignment of NaN is
        /// announced again.
        /// </summary>
        private double parValue;
        public double ParValue
        {
            get { return parValue; }
            set
            {
                if (parValue != value)
                {
                    parValue = value;
                    OnPropertyChanged("ParValue");
                }
            }
        }
        private long orderQty;
        public long OrderQty
        {
            get { return orderQty; }
            set
            {
                if (orderQty != value)
                {
                    orderQty = value;
                    OnPropertyChanged("OrderQty");
                }
            }
        }
        private bool isEditing;
        public bool IsEditing
        {
            get { return isEditing; }
            set
            {
                if (isEditing != value)
                {
                    isEditing = value;

                }
                OnPropertyChanged("IsEditing");
            }
        }
    }
}
