/*
 * Carries the settings of one order leg as bindable properties, and DetailInfo keeps a list of
 * these in its OrderList. Each setter stores the value first and then raises PropertyChanged with
 * the property's name, so a listener reading the property inside the handler sees the new value. A
 * notification is raised even when the value is unchanged.
 */
using System;
using System.ComponentModel;
using QuadeRia.Common;

using Cubic.Trade;
using Cubic.Quotation;
using Cubic.Account;

namespace Cubic.OptionTradeWindow
{
    /// <summary>
    /// 下单信息数据类
    /// </summary>
    public class StockOrderInfo : INotifyPropertyChanged
    {
        #region 变量

        //帐户
        private AcctIDBase acctID;

        //股票品种
        private SymbolBase symbol;

        //下单数量
        private long ordQty;

        //市价标识
        private char mktOrderFlag;

        //下单价格
        private ExDouble orderPrice;

        /// <summary>
        /// 买卖标识
        /// </summary>
        private char _BSType;
        /// <summary>
        /// 开平标识
        /// </summary>
        private char _OCFlag;

        //价格意图
        private string _PriceStrategy;
        //备兑标识
        private Int16 _OptionUsedAssureFlag;

        //匹配条件
        private string _F_MatchCondition;

        #endregion

        #region 属性

        /// <summary>
        /// 帐户
        /// </summary>
        public AcctIDBase AcctID
        {
            get { return acctID; }
            set
            {
                acctID = value;
                NotifyPropertyChanged("AcctID");
            }
        }

        /// <summary>
        /// 股票品种
        /// </summary>
        public SymbolBase Symbol
        {
            get { return symbol; }
            set
            {
                symbol = value;
                NotifyPropertyChanged("Symbol");
            }
        }

        /// <summary>
        /// 下单数量
        /// </summary>
        public long OrdQty
        {
            // No check is made here, so a zero or negative quantity is stored and announced as
            // given.
            get { return ordQty; }
            set
            {
                ordQty = value;
                NotifyPropertyChanged("OrdQty");
            }
        }

        /// <summary>
        /// 市价标识
        /// </summary>
        public char MktOrderFlag
        {
            // A char flag, like BSType and OCFlag; until assigned it holds '\0', the default char
            // value.
            get { return mktOrderFlag; }
            set
            {
                mktOrderFlag = value;
                NotifyPropertyChanged("MktOrderFlag");
            }
        }

        /// <summary>
        /// 下单价格
        /// </summary>
        public ExDouble OrderPrice
        {
            get { return orderPrice; }
            set
            {
                orderPrice = value;
                NotifyPropertyChanged("OrderPrice");
            }
        }

        /// <summary>
        /// 买卖标识
        /// </summary>
        public char BSType
        {
            get { return _BSType; }
            set
            {
                _BSType = value;
                NotifyPropertyChanged("BSType");
            }
        }

        /// <summary>
        /// 开平标识
        /// </summary>
        public char OCFlag
        {
            get { return _OCFlag; }
            set
            {
                _OCFlag = value;
                NotifyPropertyChanged("OCFlag");
            }
        }

        /// <summary>
        /// 价格意图
        /// </summary>
        [DefaultValue("AT")]
        public string PriceStrategy
        {
            // The DefaultValue("AT") attribute above is only metadata for designers and
            // serializers and does not initialize the field, so this returns null until a value is
            // assigned.
            get { return _PriceStrategy; }
            set
            {
                _PriceStrategy = value;
                NotifyPropertyChanged("PriceStrategy");
            }
        }

        /// <summary>
        /// 期权备兑标志  0 备兑 1 保险备兑 3 担保品
        /// </summary>
        public Int16 OptionUsedAssureFlag
        {
            // Starts at 0 until assigned, which is the first code listed in the comment above.
            get { return _OptionUsedAssureFlag; }
            set
            {
                _OptionUsedAssureFlag = value;
                NotifyPropertyChanged("OptionUsedAssureFlag");
            }
        }

        /// <summary>
        /// 匹配条件
        /// </summary>
        [DefaultValue("FOD")]
        public string F_MatchCondition
        {
            // As with PriceStrategy, DefaultValue("FOD") does not set the field, so this is null
            // until assigned.
            get { return _F_MatchCondition; }
            set
            {
                _F_MatchCondition = value;
                NotifyPropertyChanged("F_MatchCondition");
            }
        }

        #endregion

        #region INotifyPropertyChanged 成员

        private PropertyChangedEventHandler propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            // These accessors store handlers in the private delegate field, which
            // NotifyPropertyChanged reads directly.
            add { propertyChanged += value; }
            remove { propertyChanged -= value; }
        }

        private void NotifyPropertyChanged(string info)
        {
            // A null delegate means nothing is subscribed, and the notification is skipped.
            if (propertyChanged != null)
            {
                // The handler receives this instance as the sender, so one listener attached to
                // several orders can tell which order changed.
                propertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

    }
}
