using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cubic.Business;
using Cubic.Quotation;
using Cubic.Trade;
using QuadeRia.Common;

namespace Cubic.StockGroupOrderWindow
{
    /// <summary>
    /// A saved group (basket) of orders, sent at once from its hotkey (HotKeyDefault + HotKey, e.g.
    /// "Ctrl" and "1") unless paused.
    /// </summary>
    public class OrderGroupTemplate : NotifyObjectBase
    {
        private string groupName;
        private string hotKey;
        private bool isPause;

        public OrderGroupTemplate(string groupName)
        {
            this.groupName = groupName;
            GroupItems = new ObservableCollection<OrderGroupItem>();
        }

        public string GroupName
        {
            get { return groupName; }
            set { groupName = value; OnPropertyChanged("GroupName"); }
        }

        public string HotKey
        {
            get { return hotKey; }
            set { hotKey = value; OnPropertyChanged("HotKey"); }
        }

        /// <summary>
        /// The modifier of the hotkey; the manager registers Ctrl+digit only.
        /// </summary>
        public string HotKeyDefault
        {
            get { return "Ctrl"; }
        }

        public bool IsPause
        {
            get { return isPause; }
            set { isPause = value; OnPropertyChanged("IsPause"); }
        }

        public ObservableCollection<OrderGroupItem> GroupItems { get; private set; }

        /// <summary>
        /// One limit order per item with a quantity, priced by the item's price strategy.
        /// </summary>
        public List<OrderItem> GetOrderInput()
        {
            return GroupItems.Where(x => x.OrderQty != 0).Select(x => new OrderItem
            {
                InternalAcctId = x.AcctID.Account.InternalAcctId,
                StkID = x.Symbol.TradeCode,
                ExchID = x.Symbol.ExchID,
                BSType = x.BSType,
                OCFlag = x.OCFlag,
                OrderPrice = OrderPrice.GetStrategyPrice(x.Symbol, x.PriceStrategy, x.BSType, x.OrderQty).Item1,
                MktOrderFlag = ' ',
                OrderQty = x.OrderQty,
                RegID = x.AcctID.Account.GetMainRegIDByExchID(x.Symbol.ExchID),
                OrderTypeFlag = "0",
                OrderTypeDetailFlag = "00",
                PriceStrategy = x.PriceStrategy
            }).ToList();
        }
    }

    /// <summary>
    /// One order of a group: account, symbol, side, open/close flag, quantity and price strategy.
    /// </summary>
    public class OrderGroupItem : NotifyObjectBase
    {
        private string priceStrategy;
        private long orderQty;

        public AcctIDBase AcctID { get; private set; }

        public SymbolBase Symbol { get; private set; }

        public char BSType { get; private set; }

        public char OCFlag { get; private set; }

        public string PriceStrategy
        {
            get { return priceStrategy; }
            set { priceStrategy = value; OnPropertyChanged("PriceStrategy"); }
        }

        public long OrderQty
        {
            get { return orderQty; }
            set { orderQty = value; OnPropertyChanged("OrderQty"); }
        }

        /// <summary>
        /// Null when the account or the symbol is not known.
        /// </summary>
        public static OrderGroupItem CreateOrderGroupItem(long internalAcctId, string symbolId, char bsType, char ocFlag)
        {
            var acct = BusinessCenter.TradeCenter.GetAcctID(internalAcctId);
            var symbol = BusinessCenter.QuotationCenter.GetSymbol(symbolId);
            if (acct == null || symbol == null)
                return null;
            return new OrderGroupItem { AcctID = acct, Symbol = symbol, BSType = bsType, OCFlag = ocFlag };
        }
    }

    /// <summary>
    /// A row of a running group; GroupOrderProxyInfo keeps its own rows.
    /// </summary>
    public abstract class GroupOrderProxyItemBase
    {
    }
}
