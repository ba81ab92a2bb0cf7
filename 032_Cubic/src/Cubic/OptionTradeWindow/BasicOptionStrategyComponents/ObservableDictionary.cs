using System.Collections.Generic;
using System.ComponentModel;

namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
	/// <summary>
	/// A dictionary whose indexer can be bound (Prices[key]): setting a value tells the bindings
	/// to read it again.
	/// </summary>
	public class ObservableDictionary<TKey, TValue> : INotifyPropertyChanged
	{
		private readonly Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();

		/// <summary>
		/// The value of key, or the default value while it has none.
		/// </summary>
		public TValue this[TKey key]
		{
			get
			{
				TValue value;
				dictionary.TryGetValue(key, out value);
				return value;
			}
			set
			{
				dictionary[key] = value;
				PropertyChangedEventHandler handler = PropertyChanged;
				if (handler != null)
					handler(this, new PropertyChangedEventArgs("Item[]"));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
	}
}
