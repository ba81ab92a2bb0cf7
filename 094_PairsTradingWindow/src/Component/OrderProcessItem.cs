/*
 * Wraps a pair order process with a checkable flag; every assignment, even of an unchanged value,
 * raises an IsChecked change notification.
 */
using PairsTradingWindow.Trade;

namespace PairsTradingWindow.Component
{
    public class OrderProcessItem : NotifyObject
    {
        private bool isChecked;
        public bool IsChecked
        {
            get { return this.isChecked; }
            set
            {
                this.isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        public PairOrderProcess Process { get; private set; }

        /// <summary>
        /// The wrapped process is fixed at construction.
        /// </summary>
        internal OrderProcessItem(PairOrderProcess process)
        {
            Process = process;
        }
    }
}
