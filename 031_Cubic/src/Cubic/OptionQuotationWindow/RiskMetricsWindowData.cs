/*
 * Holds the expiry date, strike price and the call/put symbol pair that a risk-metrics window
 * binds to. Every property except ExecPrice raises PropertyChanged, and only when its value
 * actually changes. Handlers are kept in a private delegate field that is updated without locks.
 */
using Cubic.Quotation;
using System;
using System.Threading;
using System.ComponentModel;

namespace Cubic.OptionQuotationWindow{

	public class RiskMetricsWindowData : INotifyPropertyChanged{
		private DateTime? endDate;
		private CNOSymbol _callSymbol;
		private CNOSymbol _putSymbol;
		private bool isJustPrice;
		internal RiskMetricsWindowData() {}
		internal RiskMetricsWindowData(double execprice, DateTime? endDate = null){
			ExecPrice = execprice;
			EndDate = endDate;
		}
		//设置过期时间
		public DateTime? EndDate {
			get { return endDate; }
			set {
				// An equal value returns early, so bindings get no redundant event. For DateTime?,
				// null equals only null.
				if (endDate == value)
					return;
				endDate = value;
				OnPropertyChanged("EndDate");
			}
		}
		//设置行权价格
		public double ExecPrice {get; set;}

		public CNOSymbol CallSymbol{
			get { return _callSymbol; }
			set
			{
				if (_callSymbol == value)
					return;
				_callSymbol = value;
				OnPropertyChanged("CallSymbol");
			}
		}
		public CNOSymbol PutSymbol{
			get { return _putSymbol; }
			set
			{
				if (_putSymbol == value)
					return;
				_putSymbol = value;
				OnPropertyChanged("PutSymbol");
			}
		}

		public bool IsJustPrice {
			get { return isJustPrice; }
			internal set
			{
				if (isJustPrice != value)
				{
					isJustPrice = value;
					OnPropertyChanged("IsJustPrice");
				}
			}
		}

		public void SetSymbol(CNOSymbol cnoSymbol)
		{
			// Any flag other than 'C' is treated as a put.
			if (cnoSymbol.OptionCPFlag == 'C')
			{
				// Only an empty slot is filled. A later symbol for the same side is ignored until
				// the property is set back to null.
				if (CallSymbol == null)
					CallSymbol = cnoSymbol;
			}
			else
			{
				if (PutSymbol == null)
					PutSymbol = cnoSymbol;
			}
		}

		//以下代码用于使用Binding
		//使用Binding需要实现INotifyPropertyChange接口
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// Copying the field first keeps a concurrent removal from nulling it between the check
			// and the call.
			var handler = el;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}
		//同PropertyChange的线程安全代码
		private PropertyChangedEventHandler el;
		public event PropertyChangedEventHandler PropertyChanged {
			add
			{
				// The compare-exchange stores the combined delegate only if el still equals the
				// snapshot. Otherwise it returns the newer value, and the combine is retried on
				// that value.
				var @event = el;
				PropertyChangedEventHandler lastEvent;
				do
				{
					lastEvent = @event;
					var newEvent = (PropertyChangedEventHandler)System.Delegate.Combine(lastEvent, value);
					@event = Interlocked.CompareExchange(ref el, newEvent, lastEvent);
				} while (@event != lastEvent);
			}
			remove {
				var @event = el;
				PropertyChangedEventHandler lastEvent;
				do
				{
					lastEvent = @event;
					// This is the same retry loop as add. Removing a handler that is not
					// subscribed leaves the list unchanged.
					var newEvent = (PropertyChangedEventHandler)Delegate.Remove(lastEvent, value);
					@event = Interlocked.CompareExchange(ref el, newEvent, lastEvent);
				} while (@event != lastEvent);
			}
		}
	}
}
