/*
 * Holds one order condition for data binding: an order side, open/close flag, price, quantity, and
 * a name, mark and value that together form the readable DisplayCondition text. Most setters store
 * the value and then raise PropertyChanged through OnPropertyChanged. The quantity comes from the
 * user's default futures amount, both at construction and on Clear. Clone returns a shallow copy.
 */
using Cubic.GlobalInfo;
using System;
using System.ComponentModel;

namespace Cubic.FutureUCPickedOrderWindow
{
    public class ConditionBase : INotifyPropertyChanged, ICloneable
    {
        public ConditionBase(string conditionName, string mark)
        {
            ConditionName = conditionName;
            Mark = mark;
				    BSType = 'B';
				    OCFlag = 'A';
				    MktPrice = ' ';
            // The default amount is read from the global user settings at construction, so later
            // changes to that setting do not affect existing conditions.
            OrderQty = GlobalContext.UserContext.CommonAmountSetting.FutureAmountSetting.DefaultAmount;
        }

        #region public property

				private char _BSFlag;
				public char BSType
				{
					get { return _BSFlag; }
					set
					{
						_BSFlag = value;
						OnPropertyChanged("BSType");
					}
				}

				private char _OCFlag;
				public char OCFlag
				{
					get
					{
						return _OCFlag;
					}
					set
					{
						_OCFlag = value;
						OnPropertyChanged("OCFlag");
          }
        }

        private double _OrderPrice;
				public double OrderPrice
				{
					get
					{
						return _OrderPrice;
					}
					set
					{
              // Unlike most setters here, this one raises no change notification, so a bound view
              // does not refresh when the price is set in code.
              _OrderPrice = value;
					}
				}

				private char _MktPrice;
				public char MktPrice
				{
					get
					{
						return _MktPrice;
					}
					set
					{
              // Also raises no change notification.
              _MktPrice = value;
					}
        }

				private long _OrderQty;
				public long OrderQty
				{
					get
					{
						return _OrderQty;
					}
					set
					{
              _OrderQty = value;
							OnPropertyChanged("OrderQty");
					}
				}

				private string _ConditionName;
				public string ConditionName
				{
					get
					{
						return _ConditionName;
					}
					set
					{
							_ConditionName = value;
							OnPropertyChanged("ConditionName");
							// DisplayCondition is computed rather than stored, so each of its
							// three inputs also announces it as changed.
							OnPropertyChanged("DisplayCondition");
					}
				}

				private string _Mark;
				public string Mark
				{
					get
					{
						return _Mark;
					}
					set
					{
						_Mark = value;
						OnPropertyChanged("Mark");
						OnPropertyChanged("DisplayCondition");
					}
        }

				private double _Value;
				public double Value
				{
					get
					{
						return _Value;
					}
					set
					{    
						_Value = value;
						OnPropertyChanged("Value");
						OnPropertyChanged("DisplayCondition");
					}
        }

        public string DisplayCondition
        {
            // For example, ConditionName "Price", Mark ">" and Value 10.5 give "Price>10.5", with
            // Value formatted by the current culture.
            get { return string.Format("{0}{1}{2}", ConditionName, Mark, Value); }
        }
        #endregion

        /// <summary>
        /// Resets the side, prices, quantity and value, but leaves OCFlag, ConditionName and Mark
        /// as they are.
        /// </summary>
        public virtual void Clear()
        {
            BSType = 'B';
            MktPrice = ' ';
            OrderPrice = 0;
            OrderQty = GlobalContext.UserContext.CommonAmountSetting.FutureAmountSetting.DefaultAmount;
            Value = 0;
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// PropertyChanged事件触发
        /// </summary>
        public void OnPropertyChanged(string Name)
        {
            // With no subscribers the event field is null, and the call does nothing.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(Name));
            }
        }
        #endregion

        public object Clone()
        {
            // The copy is shallow and also copies the event's delegate field, so the clone starts
            // with the same PropertyChanged subscribers as the original.
            return this.MemberwiseClone();
        }
    }
}
