/*
 * Holds one row of nullable time, price, difference, quantity, amount and volume values, a text
 * field and a running total, for display through property-change notification. Each setter stores
 * its value, then calls OnPropertyChanged with the property's own name so listeners such as data
 * bindings can re-read that property. The nullable types let a value stay empty instead of reading
 * as zero.
 */
namespace Cubic.QuotationComponents
{
	public class KnockDetailsItem : global::System.ComponentModel.INotifyPropertyChanged
	{
		private global::System.Nullable<global::System.DateTime> knockTime;

		private global::System.Nullable<double> knockPrice;

		private global::System.Nullable<double> diff;

		private global::System.Nullable<double> diffRate;

		private global::System.Nullable<double> knockQty;

		private global::System.Nullable<double> knockAmt;

		private global::System.Nullable<long> innerVolume;

		private global::System.Nullable<long> outerVolume;

		private string tradeProperties;

		private global::System.Nullable<long> positDiff;

		/// <summary>
		/// Unlike the other numeric fields this one is a plain long, so a new row starts at 0
		/// rather than empty.
		/// </summary>
		private long totalKnockQty;

		public global::System.Nullable<global::System.DateTime> KnockTime
		{
			get
			{
				return knockTime;
			}
			set
			{
				// This setter and the other public ones raise the event on every assignment, even
				// when the new value equals the old one.
				knockTime = value;
				OnPropertyChanged("KnockTime");
			}
		}

		public global::System.Nullable<double> KnockPrice
		{
			get
			{
				return knockPrice;
			}
			set
			{
				knockPrice = value;
				OnPropertyChanged("KnockPrice");
			}
		}

		public global::System.Nullable<double> Diff
		{
			get
			{
				return diff;
			}
			set
			{
				diff = value;
				OnPropertyChanged("Diff");
			}
		}

		public global::System.Nullable<double> DiffRate
		{
			get
			{
				return diffRate;
			}
			set
			{
				diffRate = value;
				OnPropertyChanged("DiffRate");
			}
		}

		public global::System.Nullable<double> KnockQty
		{
			get
			{
				return knockQty;
			}
			set
			{
				knockQty = value;
				OnPropertyChanged("KnockQty");
			}
		}

		public global::System.Nullable<double> KnockAmt
		{
			get
			{
				return knockAmt;
			}
			set
			{
				knockAmt = value;
				OnPropertyChanged("KnockAmt");
			}
		}

		public global::System.Nullable<long> InnerVolume
		{
			get
			{
				return innerVolume;
			}
			set
			{
				innerVolume = value;
				OnPropertyChanged("InnerVolume");
			}
		}

		public global::System.Nullable<long> OuterVolume
		{
			get
			{
				return outerVolume;
			}
			set
			{
				outerVolume = value;
				OnPropertyChanged("OuterVolume");
			}
		}

		public string TradeProperties
		{
			get
			{
				return tradeProperties;
			}
			set
			{
				tradeProperties = value;
				OnPropertyChanged("TradeProperties");
			}
		}

		public global::System.Nullable<long> PositDiff
		{
			get
			{
				return positDiff;
			}
			set
			{
				positDiff = value;
				OnPropertyChanged("PositDiff");
			}
		}

		public long TotalKnockQty
		{
			get
			{
				return totalKnockQty;
			}
			// Only code in the same assembly can set the total, and the inequality check skips the
			// event on a repeat value: setting 500 and then 500 again raises it once.
			internal set
			{
				if ((totalKnockQty != value))
				{
					totalKnockQty = value;
					OnPropertyChanged("TotalKnockQty");
				}
			}
		}

		public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(string name)
		{
			// With no subscribers the event is null, so a change is stored silently.
			if (PropertyChanged != null)
			{
				// The name passed must match a property name exactly, or listeners refresh
				// nothing.
				PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(name));
			}
		}
	}
}
