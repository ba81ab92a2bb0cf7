/*
 * Keeps a fixed set of display rows ordered by a ranking value while quotes change. Start stores
 * the symbols, rows, ranking function, direction and head offset, and hooks each symbol's Init and
 * Update events. An event that touches the ranked field arms a 100 ms dispatcher timer, and its
 * tick re-sorts the symbols and writes them into the rows by index. Stop unhooks the events and
 * clears the collections that sort checks.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using Cubic.Quotation;
using System.Windows.Threading;

namespace Cubic.QuotationComponents
{
    public class AutoSorter
    {
        private DispatcherTimer _resortTimer;
        private ICollection<SymbolBase> _symbolsToSort;
        private IList<SymbolModel> _symbolModelsToShow;
        private SymbolField? _currentOrderField = null;
        private RankType _rankType;
        private ListSortDirection _sortDirection;
        private Func<SymbolBase, object> _currentOrderFunc;
        /// <summary>
        /// Count of top-ranked symbols skipped before rows are filled; with 2, row 0 receives the
        /// third-ranked symbol.
        /// </summary>
        private int _bufferSizeInHead;

        private static int _resortIntervalMilliSeconds = 100;

        public AutoSorter()
        {
            // DispatcherTimer raises Tick on the dispatcher of the thread that created it, so
            // sorting and row updates run on that thread.
            _resortTimer = new DispatcherTimer();
            _resortTimer.Interval = TimeSpan.FromMilliseconds(_resortIntervalMilliSeconds);
            _resortTimer.Tick += new EventHandler(resortTimer_Tick);
        }

        public void Start(ICollection<SymbolBase> symbolsToSort, IList<SymbolModel> symbolModelsToShow, RankType rankType, ListSortDirection sortDirection, int bufferSizeInHead)
        {
            _resortTimer.Stop();

            _symbolsToSort = symbolsToSort;
            _symbolModelsToShow = symbolModelsToShow;
            _currentOrderFunc = RankTypeHelper.ConvertToOrderFunc(rankType);
            _currentOrderField = RankTypeHelper.ConvertToSymbolField(rankType);
            _rankType = rankType;
            _sortDirection = sortDirection;
            _bufferSizeInHead = bufferSizeInHead;

            // No sort runs here, so the rows keep their current symbols until a ranked field
            // changes.
            foreach (var symbol in symbolsToSort)
            {
                symbol.Init += new EventHandler<UpdateEventArgs>(symbol_Update);
                symbol.Update += new EventHandler<UpdateEventArgs>(symbol_Update);
            }
        }

        public void Stop()
        {
            _resortTimer.Stop();

            if (_symbolsToSort != null)
            {
                foreach (var symbol in _symbolsToSort)
                {
                    // A fresh delegate unsubscribes the earlier one because delegates compare
                    // equal by target and method.
                    symbol.Init -= new EventHandler<UpdateEventArgs>(symbol_Update);
                    symbol.Update -= new EventHandler<UpdateEventArgs>(symbol_Update);
                }
            }

            _symbolsToSort = null;
            _symbolModelsToShow = null;
        }

        private void symbol_Update(object sender, UpdateEventArgs e)
        {
            // Updates to other fields are ignored, so they never trigger a resort.
            if (e.UpdateFields.Contains(_currentOrderField.Value) == false)
            {
                return;
            }

            // Starting the timer only when idle batches bursts: a resort runs 100 ms after the first
            // pending update to the ranked field.
            if (!_resortTimer.IsEnabled)
            {
                _resortTimer.Start();
            }
        }

        private void resortTimer_Tick(Object sender, EventArgs e)
        {
            // Stopping first makes the timer one-shot; the next ranked-field update arms it again.
            this._resortTimer.Stop();
            this.sort();
        }

        private void sort()
        {
            if (_symbolsToSort == null)
            {
                return;
            }

            if (_currentOrderFunc == null)
            {
                return;
            }

            IEnumerable<SymbolBase> sortedSymbols;

            if (_sortDirection == ListSortDirection.Ascending)
            {
                sortedSymbols = _symbolsToSort.OrderBy(_currentOrderFunc);
            }
            else
            {
                sortedSymbols = _symbolsToSort.OrderByDescending(_currentOrderFunc);
            }

            // Example: 10 symbols, a head buffer of 2 and 5 rows give sorted positions 3 to 7 in
            // rows 0 to 4.
            sortedSymbols = sortedSymbols.Skip(_bufferSizeInHead);

            var symbolsToShow = sortedSymbols.ToList();

            // Symbols beyond the row count are dropped; if there are fewer symbols than rows, the
            // trailing rows keep their previous Symbol.
            for (int i = 0; i < symbolsToShow.Count; i++)
            {
                if (i < _symbolModelsToShow.Count)
                {
                    _symbolModelsToShow[i].Symbol = symbolsToShow[i];
                }
            }

        }
    }
}
