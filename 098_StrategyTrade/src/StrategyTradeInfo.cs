/*
 * Holds a strategy trigger condition and an order record as observable data objects, each setter
 * storing its value and then raising PropertyChanged with the property's name so bound views
 * refresh. Price getters round to three decimals on read while the field keeps the full value. The
 * trigger class also carries XML serialization attributes that shape how it is written and read by
 * XmlSerializer.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using BLToolkit.DataAccess;

namespace StrategyTrade
{
    /// <summary>
    /// 策略触发条件信息
    /// </summary>
    public class StrategyTriggerInfo : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached, since the event field
        /// is null with no subscribers and invoking it would throw.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        /// <summary>
        /// Bar数
        /// </summary>
        private int _BarNum;
        /// <summary>
        /// 股票ID
        /// </summary>
        private string _StkId;
        /// <summary>
        /// BSFlag
        /// </summary>
        private string _BSFlag;
        /// <summary>
        /// OCFlag
        /// </summary>
        private string _OCFlag;
        /// <summary>
        /// 触发价格
        /// </summary>
        private double _TriggerPrice;
        /// <summary>
        /// 委托价格
        /// </summary>
        private double? _OrderPrice = null;
        /// <summary>
        /// 委托数量
        /// </summary>
        private int? _OrderQty = null;
        /// <summary>
        /// 触发的时间
        /// </summary>
        private DateTime _TriggeredTime;

        public int BarNum
        {
            get { return _BarNum; }
            // Every setter raises the notification even when the new value equals the old one, so
            // listeners see each assignment.
            set { _BarNum = value; OnPropertyChanged("BarNum"); }
        }
        public string StkId
        {
            get { return _StkId; }
            set { _StkId = value; OnPropertyChanged("StkId"); }
        }
        /// <summary>
        /// XmlAttribute makes XmlSerializer write this flag as an attribute of the trigger element
        /// instead of a child element.
        /// </summary>
        [XmlAttribute]
        public string BSFlag
        {
            get { return _BSFlag; }
            set { _BSFlag = value; OnPropertyChanged("BSFlag"); }
        }
        [XmlAttribute]
        public string OCFlag
        {
            get { return _OCFlag; }
            set { _OCFlag = value; OnPropertyChanged("OCFlag"); }
        }
        [XmlAttribute]
        public double TriggerPrice
        {
            // Rounds only on read, so a stored 10.12345 is returned and serialized as 10.123 while
            // the field keeps 10.12345; Math.Round here uses banker's rounding at exact midpoints.
            get { return Math.Round(_TriggerPrice, 3); }
            set { _TriggerPrice = value; OnPropertyChanged("TriggerPrice"); }
        }
        public DateTime TriggeredTime
        {
            get { return _TriggeredTime; }
            set { _TriggeredTime = value; OnPropertyChanged("TriggeredTime"); }
        }
        /// <summary>
        /// IsNullable makes a null price serialize as an element marked xsi:nil instead of being
        /// omitted; the field starts as null, so an unset price stays null.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public double? OrderPrice
        {
            get { return _OrderPrice; }
            set { _OrderPrice = value; OnPropertyChanged("OrderPrice"); }
        }
        /// <summary>
        /// Same nil-element handling as OrderPrice, so a quantity that was never assigned
        /// round-trips as null rather than zero.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public int? OrderQty
        {
            get { return _OrderQty; }
            set { _OrderQty = value; OnPropertyChanged("OrderQty"); }
        }
    }
    /// <summary>
    /// 委托信息
    /// </summary>
    public class OrderInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Quantities are long here, unlike the nullable int on the trigger class, and default to
        /// zero with no null state.
        /// </summary>
        private long _OrderQty;
        private double _OrderPrice;
        private string _BSFlag;
        private string _OCFlag;
        private long _KnockQty;
        private double _KnockPrice;

        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Same guarded notification as the trigger class, so no handler runs until a subscriber
        /// attaches.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        public long OrderQty
        {
            get { return _OrderQty; }
            set { _OrderQty = value; OnPropertyChanged("OrderQty"); }
        }
        public double OrderPrice
        {
            get { return Math.Round(_OrderPrice, 3); }
            set { _OrderPrice = value; OnPropertyChanged("OrderPrice"); }
        }
        public string BSFlag
        {
            get { return _BSFlag; }
            set { _BSFlag = value; OnPropertyChanged("BSFlag"); }
        }
        public string OCFlag
        {
            get { return _OCFlag; }
            set { _OCFlag = value; OnPropertyChanged("OCFlag"); }
        }
        public long KnockQty
        {
            get { return _KnockQty; }
            set { _KnockQty = value; OnPropertyChanged("KnockQty"); }
        }
        public double KnockPrice
        {
            // Like OrderPrice, the knock price is rounded to three decimals on each read without
            // altering the stored value.
            get { return Math.Round(_KnockPrice, 3); }
            set { _KnockPrice = value; OnPropertyChanged("KnockPrice"); }
        }
    }
}
