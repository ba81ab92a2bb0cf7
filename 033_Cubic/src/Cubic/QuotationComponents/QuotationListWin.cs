/*
 * Shows a read-only grid of quotes for the symbols that match Exchange, StkType and TradeType. It
 * fills the grid by asking the data service for the symbol count, then for that whole range ranked
 * by the current RankArgs. A click on a sortable header replaces the ranking and reloads, and the
 * first reload runs when the control is first activated. Each reload stamps a new Token, and an
 * asynchronous answer is applied on the dispatcher only if it carries the latest token; it then
 * replaces the rows and moves the quote subscription to the new symbols. Disposing releases the
 * subscription, and answers that arrive later are ignored.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interactivity;
using Cubic.Quotation;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Commands;

namespace Cubic.QuotationComponents
{
    /// <summary>
    /// The quote list of QuotationMultiList: the symbols of the chosen exchange, kind and trade
    /// type, ranked by the column header the user clicks (locally or by the server's ranking).
    /// </summary>
    public class QuotationListWin : ControlBase
    {
        private readonly IDataService Service = new DataService();
        /// <summary>
        /// Identifies the latest query; only the answer to that query may fill Rows.
        /// </summary>
        private Guid Token;
        /// <summary>
        /// Starts unranked (None) with descending direction until a header is clicked.
        /// </summary>
        private RankArgs Rank = new RankArgs { RankType = RankType.None, SortDirection = ListSortDirection.Descending };

        public ObservableCollection<SymbolModel> Rows { get; private set; }

        /// <summary>
        /// The quote fields of the columns, subscribed for the rows shown.
        /// </summary>
        private SubscribeProxy SP = new SubscribeProxy(new[] { SymbolField.KnockPrice, SymbolField.Diff, SymbolField.DiffRate,
            SymbolField.BuyPrice1, SymbolField.SellPrice1, SymbolField.TotalKnockQty, SymbolField.TotalKnockAmt });

        public QuotationListWin()
        {
            Rows = new ObservableCollection<SymbolModel>();
            var grid = new DataGrid { AutoGenerateColumns = false, IsReadOnly = true, ItemsSource = Rows };
            // NO is the 1-based position assigned when the rows are filled, so it follows the
            // order the service returned.
            AddColumn(grid, "序号", "NO", null);
            AddColumn(grid, "代码", "Symbol.Code", RankType.StkID);
            AddColumn(grid, "名称", "Symbol.Name", RankType.StkName);
            AddColumn(grid, "现价", "Symbol.KnockPrice", RankType.NewPrice);
            AddColumn(grid, "涨跌", "Symbol.Diff", RankType.DiffPrice);
            AddColumn(grid, "涨跌幅", "Symbol.DiffRate", RankType.DiffRate);
            AddColumn(grid, "买价", "Symbol.BuyPrice1", RankType.BuyPrice1);
            AddColumn(grid, "卖价", "Symbol.SellPrice1", RankType.SellPrice1);
            AddColumn(grid, "总量", "Symbol.TotalKnockQty", RankType.TotalKnockQty);
            AddColumn(grid, "总额", "Symbol.TotalKnockAmt", RankType.TotalKnockAmt);
            // A header click stores the requested ranking and calls Reload, so the new order comes
            // from a fresh query.
            Interaction.GetBehaviors(grid).Add(new SortingBehavior { Command = new DelegateCommand<RankArgs>(args => { Rank = args; Reload(); }) });
            Content = grid;
        }

        /// <summary>
        /// A null rankType makes the column unsortable; otherwise the RankType's name becomes its
        /// SortMemberPath.
        /// </summary>
        private static void AddColumn(DataGrid grid, string header, string path, RankType? rankType)
        {
            grid.Columns.Add(new DataGridTextColumn
            {
                Header = header,
                Binding = new Binding(path),
                CanUserSort = rankType.HasValue,
                SortMemberPath = rankType.HasValue ? rankType.Value.ToString() : null
            });
        }

        /// <summary>
        /// Exchange, StkType and TradeType are read on each Reload, so a change shows once the list
        /// is reloaded.
        /// </summary>
        public static readonly DependencyProperty ExchangeProperty = DependencyProperty.Register("Exchange", typeof(Exchange), typeof(QuotationListWin),
            new FrameworkPropertyMetadata(Exchange.None, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public Exchange Exchange
        {
            get { return (Exchange)GetValue(ExchangeProperty); }
            set { SetValue(ExchangeProperty, value); }
        }
        public event PropertyChangedHandler ExchangeChanged;

        public static readonly DependencyProperty StkTypeProperty = DependencyProperty.Register("StkType", typeof(QuotationListStkType), typeof(QuotationListWin),
            new FrameworkPropertyMetadata(QuotationListStkType.All, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public QuotationListStkType StkType
        {
            get { return (QuotationListStkType)GetValue(StkTypeProperty); }
            set { SetValue(StkTypeProperty, value); }
        }
        public event PropertyChangedHandler StkTypeChanged;

        public static readonly DependencyProperty TradeTypeProperty = DependencyProperty.Register("TradeType", typeof(QuotationListTradeType), typeof(QuotationListWin),
            new FrameworkPropertyMetadata(QuotationListTradeType.All, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public QuotationListTradeType TradeType
        {
            get { return (QuotationListTradeType)GetValue(TradeTypeProperty); }
            set { SetValue(TradeTypeProperty, value); }
        }
        public event PropertyChangedHandler TradeTypeChanged;

        /// <summary>
        /// The list is first filled when it is shown; after that the owner reloads it.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            Reload();
        }

        /// <summary>
        /// Queries the list again for the current exchange, kind, trade type and ranking. An answer
        /// to an earlier query that arrives late is dropped.
        /// </summary>
        public void Reload()
        {
            // The new token is stored before the query starts, so any answer still in flight for
            // an older query is dropped when it arrives.
            var token = Token = Guid.NewGuid();
            // EndIndex is inclusive, so count - 1 asks for every symbol: a count of 50 queries
            // rows 0 to 49, and a count of 0 gives EndIndex -1.
            int count = Service.GetSymbolsCount(Exchange, StkType, TradeType);
            var parameter = new RankQueryParameter
            {
                Exchange = Exchange,
                StkType = StkType,
                TradeType = TradeType,
                RankType = Rank.RankType,
                SortDirection = Rank.SortDirection,
                BeginIndex = 0,
                EndIndex = count - 1
            };
            // BeginInvoke moves the row update onto the control's dispatcher; t is the token
            // handed in with this query.
            Service.QuerySymbols(parameter, token, (symbols, t) => Dispatcher.BeginInvoke(new Action(() =>
            {
                // SP is null after OnDispose, so an answer that arrives after disposal changes
                // nothing.
                if (t != Token || SP == null)
                    return;
                Rows.Clear();
                // The rows of the previous query are released before the new ones are subscribed.
                SP.UnSubscribeAll();
                int no = 1;
                // A null result leaves the grid empty, and numbering restarts at 1 on every fill.
                foreach (var symbol in symbols ?? new List<SymbolBase>())
                    Rows.Add(new SymbolModel { NO = no++, Symbol = symbol });
                // Subscribes only when there is at least one row.
                if (Rows.Count > 0)
                    SP.SubscribeAsync(Rows.Select(x => x.Symbol).ToList());
            })));
        }

        public override void OnDispose()
        {
            base.OnDispose();
            // The null and IsDisposed checks make a second OnDispose do nothing further here.
            if (SP != null && !SP.IsDisposed)
            {
                SP.Dispose();
                SP = null;
            }
        }
    }
}
