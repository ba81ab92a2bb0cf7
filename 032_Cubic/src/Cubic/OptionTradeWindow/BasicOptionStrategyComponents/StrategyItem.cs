/*
 * Pairs an option symbol and a type character, both fixed at construction, with a price that
 * raises PropertyChanged each time it is set.
 */
using System.ComponentModel;
using Cubic.Quotation;

namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
	public class StrategyItem:INotifyPropertyChanged
	{
		double newPrice;
		public CNOSymbol OptionSymbol { get; private set; }
		public char BSType { get; private set; }
		
		public double NewPrice {
			get { return newPrice; }
			// Only code in this assembly can set the price, and it notifies even when the new
			// value equals the old one.
			internal set {
				newPrice = value;
				OnPropertyChanged("NewPrice");
			}
		}

		internal StrategyItem(CNOSymbol symbol,char bstype)
		{
			OptionSymbol = symbol;
			BSType = bstype;
		}
		
		#region Members of Interface INotifyPropertyChanged
		public event PropertyChangedEventHandler PropertyChanged;
		private void OnPropertyChanged(string propertyname)
		{
			// Copying the handler to a local keeps an unsubscribe between the null check and the
			// call from causing a null invocation.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null) {
				handler(this,new PropertyChangedEventArgs(propertyname));
			}
		}
		#endregion
	}
}
