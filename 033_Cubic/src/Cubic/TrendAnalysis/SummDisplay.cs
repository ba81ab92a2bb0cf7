/*
 * Holds a named entry's knock price, server code and display brush as bindable properties; every
 * setter stores its value and then raises a change notification through the base class.
 */
using QuadeRia.Common;
using System.Windows.Media;

namespace Cubic.TrendAnalysis
{
    public class SummDisplay : NotifyObjectBase
    {
        string _Name;
        public string Name
        {
            get 
            {
                return _Name;
            }
            set
            {
                _Name = value;
                // No equality check comes before this, so assigning the same value still notifies
                // bound views.
                OnPropertyChanged("Name");
            }
        }

        double _KnockPirce;
        public double KnockPrice
        {
            get
            {
                return _KnockPirce;
            }
            set
            {
                _KnockPirce = value;
                // This name string must match the property name exactly, or bindings to KnockPrice
                // never update.
                OnPropertyChanged("KnockPrice");
            }
        }

        string _ServerCode;
        public string ServerCode
        {
            get
            {
                return _ServerCode;
            }
            set
            {
                _ServerCode = value;
                OnPropertyChanged("ServerCode");
            }
        }

        Brush _Brush;
        public Brush Brush
        {
            get
            {
                return _Brush;
            }
            set
            {
                _Brush = value;
                OnPropertyChanged("Brush");
            }
        }
    }
}
