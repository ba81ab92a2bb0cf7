/*
 * A bindable view model holding two strategy items, a basic strategy, an equal-price flag and a
 * dictionary of string values keyed by double price. Each setter ignores an unchanged value and
 * otherwise stores it and raises PropertyChanged with the property's name, so bound views refresh.
 */
using System.ComponentModel;

namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
	public class StrategyItemVM:INotifyPropertyChanged
	{
		StrategyItem _StrategyItem1;
		StrategyItem _StrategyItem2;
		BasicStrategyBase _basicStrategy;

		public StrategyItem StrategyItem1
		{
			get { return _StrategyItem1; }
			set
			{
				// Assigning the value already held returns early and raises no event.
				if (_StrategyItem1 == value) return;
				_StrategyItem1 = value;
				OnPropertyChanged("StrategyItem1");
			}
		}
		public StrategyItem StrategyItem2
		{
			get { return _StrategyItem2; }
			set
			{
				if (_StrategyItem2 == value) return;
				_StrategyItem2 = value;
				OnPropertyChanged("StrategyItem2");
			}
		}
		public BasicStrategyBase BasicStrategy
		{
			get { return _basicStrategy; }
			set
			{
				if (_basicStrategy == value) return;
				_basicStrategy = value;
				OnPropertyChanged("BasicStrategy");
			}
		}
		bool isEqualPrice = false;

		public bool IsEqualPrice
		{
			get { return isEqualPrice; }
			// Only code in the same assembly can change this flag; other callers can only read it.
			internal set 
			{
				if (isEqualPrice != value)
				{
					isEqualPrice = value;
					OnPropertyChanged("IsEqualPrice");
				}
			}
		}

		ObservableDictionary<double, string> _prices= new ObservableDictionary<double,string>();
		public ObservableDictionary<double, string> Prices
		{
			get { return _prices; }
			set
			{
				if (_prices == value) return;
				// Only replacing the whole dictionary raises "Prices" here; edits inside it raise
				// nothing on this class.
				_prices = value;
				OnPropertyChanged("Prices");
			}
		}


		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			// Copying the delegate first means a handler removed after the null check cannot make
			// the call fail.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}



	}












}
