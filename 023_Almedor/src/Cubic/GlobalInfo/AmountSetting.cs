/*
 * Holds one set of amount, ratio and limit values as bindable properties. Each property setter
 * stores its value and then raises PropertyChanged with that property's name, even when the value
 * is unchanged. The separate ValueChanged event is raised only when a caller invokes
 * OnValueChanged.
 */
using System;
using System.ComponentModel;

namespace Cubic.GlobalInfo
{
    public class AmountSetting : INotifyPropertyChanged
    {
        int defaultAmount;
        int type;
        int amount1;
        int amount2;
        int amount3;
        long ratio1;
        long ratio2;
        long ratio3;
        long maxAmount;

        /// <summary>
        /// Internal, so only code in this assembly can create instances; all fields start at zero.
        /// </summary>
        internal AmountSetting()
        {
        }

        public int DefaultAmount
        {
            get { return this.defaultAmount; }
            set { this.defaultAmount = value; this.OnPropertyChanged("DefaultAmount"); }
        }

        public int Type
        {
            get { return type; }
            set { type = value; this.OnPropertyChanged("Type"); }

        }

        public int Amount1
        {
            get { return this.amount1; }
            set { this.amount1 = value; this.OnPropertyChanged("Amount1"); }
        }

        public int Amount2
        {
            get { return this.amount2; }
            set { this.amount2 = value; this.OnPropertyChanged("Amount2"); }
        }

        public int Amount3
        {
            get { return this.amount3; }
            set { this.amount3 = value; this.OnPropertyChanged("Amount3"); }
        }

        public long Ratio1
        {
            get { return this.ratio1; }
            set { this.ratio1 = value; this.OnPropertyChanged("Ratio1"); }
        }

        public long Ratio2
        {
            get { return this.ratio2; }
            set { this.ratio2 = value; this.OnPropertyChanged("Ratio2"); }
        }

        public long Ratio3
        {
            get { return this.ratio3; }
            set { this.ratio3 = value; this.OnPropertyChanged("Ratio3"); }
        }

        public long MaxAmount
        {
            get { return maxAmount; }
            set { maxAmount = value; this.OnPropertyChanged("MaxAmount"); }
        }

        public event EventHandler ValueChanged;
        /// <summary>
        /// No setter calls this, so callers decide when to signal a change, for example once after
        /// updating several properties.
        /// </summary>
        public void OnValueChanged()
        {
            if (this.ValueChanged != null)
                this.ValueChanged(this, new EventArgs());
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Setters pass their names as literal strings, so renaming a property also means updating
        /// its string, or listeners keyed on the name stop matching.
        /// </summary>
        public void OnPropertyChanged(string Name)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(Name));
        }
    }
}
