/*
 * A record type used for totals rows, adding a flag that marks a row as a summary row.
 */
using PairsTradingWindow.Trade;

namespace PairsTradingWindow
{
    public class OrderProcessPositionRecordProxy : OrderProcessPositionRecord
    {

        /// <summary>
        /// Internal, so summary records can only be created inside this assembly.
        /// </summary>
        internal OrderProcessPositionRecordProxy()
        {
            
        }

        public bool IsSummaryRow
        {
            get
            {
                return _isSummaryRow;
            }
            set
            {
                if (_isSummaryRow == value)
                {
                    return;
                }
                _isSummaryRow = value;
                OnPropertyChanged("IsSummaryRow");
            }
        }

        private bool _isSummaryRow;

    }

}
