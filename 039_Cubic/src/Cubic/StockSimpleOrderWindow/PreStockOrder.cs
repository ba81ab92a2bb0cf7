/*
 * Represents one pre-order row for display: stock id and name, side, price, quantity, status,
 * exchange, serial number and memo, plus a selection flag. Each setter stores the value and raises
 * a change notification, passing a lambda that names the property instead of a string, so bound
 * views refresh on every assignment.
 */
using System;
using QuadeRia.Common;
using Cubic.GlobalInfo;

namespace Cubic.StockSimpleOrderWindow
{
    public class PreStockOrder : NotifyObjectBase
    {
        /// <summary>
        /// Fields start at their type defaults, such as false, DateTime.MinValue, null strings,
        /// '\0' chars and zero numbers, until the setters assign them.
        /// </summary>
        private bool isSelected;
        private DateTime occuredTime;
        private string stkId;
        private string stkName;
        private char bsType;
        private double orderPrice;
        private long orderQty;
        private string mktOrderName;
        private GlobalConst preOrderStatus;
        private char exchId;
        private long serialNo;
        private string memo;

        public bool IsSelected
        {
            get { return this.isSelected; }
            // These setters do not compare against the old value, so assigning the same value
            // again still raises a notification.
            set
            {
                this.isSelected = value;
                this.OnPropertyChanged(() => this.IsSelected);
            }
        }

        public DateTime OccuredTime
        {
            get { return this.occuredTime; }
            set
            {
                this.occuredTime = value;
                this.OnPropertyChanged(() => this.OccuredTime);
            }
        }

        public string StkId
        {
            get { return this.stkId; }
            set
            {
                this.stkId = value;
                this.OnPropertyChanged(() => this.StkId);
            }
        }

        public string StkName
        {
            get { return this.stkName; }
            set
            {
                this.stkName = value;
                this.OnPropertyChanged(() => this.StkName);
            }
        }

        public char BSType
        {
            get { return this.bsType; }
            set
            {
                this.bsType = value;
                this.OnPropertyChanged(() => this.BSType);
            }
        }

        /// <summary>
        /// Price is stored as a double, so a value such as 0.1 is held only approximately.
        /// </summary>
        public double OrderPrice
        {
            get { return this.orderPrice; }
            set
            {
                this.orderPrice = value;
                this.OnPropertyChanged(() => this.OrderPrice);
            }
        }

        /// <summary>
        /// Quantity has no range check here; zero or negative values are stored as given.
        /// </summary>
        public long OrderQty
        {
            get { return this.orderQty; }
            set
            {
                this.orderQty = value;
                this.OnPropertyChanged(() => this.OrderQty);
            }
        }

        public string MktOrderName
        {
            get { return this.mktOrderName; }
            set
            {
                this.mktOrderName = value;
                this.OnPropertyChanged(() => this.MktOrderName);
            }
        }

        /// <summary>
        /// Status is typed as GlobalConst; this class does no validation or mapping of it.
        /// </summary>
        public GlobalConst PreOrderStatus
        {
            get { return this.preOrderStatus; }
            set
            {
                this.preOrderStatus = value;
                this.OnPropertyChanged(() => this.PreOrderStatus);
            }
        }

        public char ExchId
        {
            get { return this.exchId; }
            set
            {
                this.exchId = value;
                this.OnPropertyChanged(() => this.ExchId);
            }
        }

        /// <summary>
        /// SerialNo is stored as given; this class does not check it for uniqueness across rows.
        /// </summary>
        public long SerialNo
        {
            get { return this.serialNo; }
            set
            {
                this.serialNo = value;
                this.OnPropertyChanged(() => this.SerialNo);
            }
        }

        /// <summary>
        /// Memo accepts null or empty text unchanged.
        /// </summary>
        public string Memo
        {
            get { return this.memo; }
            set
            {
                this.memo = value;
                this.OnPropertyChanged(() => this.Memo);
            }
        }
    }
}
