/*
 * Holds one row of display text for a quotation alongside an index and a combined value, notifying
 * bound listeners through INotifyPropertyChanged. SetDrawingDetail takes raw numbers, formats them
 * to a fixed number of decimals and derives 'U', 'A' or 'D' flags from comparisons. Each property
 * setter raises PropertyChanged only when the stored value actually differs, so repeated calls
 * with identical input fire no events.
 */
using System;
using System.ComponentModel;

namespace Cubic.TrendAnalysis
{
    public class CombinQuotationDetail : INotifyPropertyChanged
    {
        private string _OccurTime;

        public string OccurTime
        {
            get { return _OccurTime; }
            set
            {
                // String inequality here compares contents, so assigning an equal string from a
                // new format call raises no notification.
                if (_OccurTime != value)
                {
                    _OccurTime = value;
                    OnPropertyChanged("OccurTime");
                }
            }
        }

        private string _Price;

        public string Price
        {
            get { return _Price; }
            set
            {
                if (_Price != value)
                {
                    _Price = value;
                    OnPropertyChanged("Price");
                }
            }
        }

        private string _Diff;

        public string Diff
        {
            get { return _Diff; }
            set
            {
                if (_Diff != value)
                {
                    _Diff = value;
                    OnPropertyChanged("Diff");
                }
            }
        }

        private string _IndexPrice;

        public string IndexPrice
        {
            get { return _IndexPrice; }
            set
            {
                if (_IndexPrice != value)
                {
                    _IndexPrice = value;
                    OnPropertyChanged("IndexPrice");
                }
            }
        }

        private string _IndexDiff;

        public string IndexDiff
        {
            get { return _IndexDiff; }
            set
            {
                if (_IndexDiff != value)
                {
                    _IndexDiff = value;
                    OnPropertyChanged("IndexDiff");
                }
            }
        }

        private string _ComDiff;

        public string ComDiff
        {
            get { return _ComDiff; }
            set
            {
                if (_ComDiff != value)
                {
                    _ComDiff = value;
                    OnPropertyChanged("ComDiff");
                }
            }
        }

        /// <summary>
        /// Holds 'U', 'A' or 'D' once SetDrawingDetail has run; before that it is the default char
        /// '\0'.
        /// </summary>
        private char _UDFlag;

        public char UDFlag
        {
            get { return _UDFlag; }
            set
            {
                if (_UDFlag != value)
                {
                    _UDFlag = value;
                    OnPropertyChanged("UDFlag");
                }
            }
        }

        private char _IndexUDFlag;

        public char IndexUDFlag
        {
            get { return _IndexUDFlag; }
            set
            {
                if (_IndexUDFlag != value)
                {
                    _IndexUDFlag = value;
                    OnPropertyChanged("IndexUDFlag");
                }
            }
        }

        private char _ComUDFlag;

        public char ComUDFlag
        {
            get { return _ComUDFlag; }
            set
            {
                if (_ComUDFlag != value)
                {
                    _ComUDFlag = value;
                    OnPropertyChanged("ComUDFlag");
                }
            }
        }
        /// <summary>
        /// Overwrites every property in one pass; each assignment may raise its own
        /// PropertyChanged, so listeners see up to nine separate notifications per call.
        /// </summary>
        public void SetDrawingDetail(DateTime? occurTime, double price, double indexPrice, double comPrice, double closePrice, double indexClosePrice, int myDecimal)
        {
            if (!occurTime.HasValue)
            {
                this.OccurTime = string.Empty;
            }
            else
            {
                // ToShortTimeString follows the current culture, so the text layout depends on the
                // machine's settings.
                this.OccurTime = occurTime.Value.ToShortTimeString();
            }
            
            // The format string is built per call; with myDecimal 2 it is "{0:F2}", turning
            // 3.14159 into "3.14".
            this.Price = string.Format("{0:F" + myDecimal + "}", price);
            // Diff is the change from closePrice; price 10.5 against closePrice 10 with myDecimal
            // 2 gives "0.50".
            this.Diff = string.Format("{0:F" + myDecimal + "}", price - closePrice);
            this.IndexPrice = string.Format("{0:F" + myDecimal + "}", indexPrice);
            this.IndexDiff = string.Format("{0:F" + myDecimal + "}", indexPrice - indexClosePrice);
            // Unlike Diff and IndexDiff, ComDiff formats comPrice as passed, with no closing value
            // subtracted.
            this.ComDiff = string.Format("{0:F" + myDecimal + "}", comPrice);
            // Exact double comparison: 'A' is set only on exact equality, and a NaN price fails
            // both tests and lands on 'D'.
            if (price > closePrice)
            {
                this.UDFlag = 'U';
            }
            else if (price == closePrice)
            {
                this.UDFlag = 'A';
            }
            else
            {
                this.UDFlag = 'D';
            }
            if (indexPrice > indexClosePrice)
            {
                this.IndexUDFlag = 'U';
            }
            else if (indexPrice == indexClosePrice)
            {
                this.IndexUDFlag = 'A';
            }
            else
            {
                this.IndexUDFlag = 'D';
            }
            // ComUDFlag reflects only the sign of comPrice, matching ComDiff being the raw value.
            if (comPrice > 0)
            {
                this.ComUDFlag = 'U';
            }
            else if (comPrice == 0)
            {
                this.ComUDFlag = 'A';
            }
            else
            {
                this.ComUDFlag = 'D';
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            // Copying the delegate first means a listener unsubscribing between the null check and
            // the call cannot leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
