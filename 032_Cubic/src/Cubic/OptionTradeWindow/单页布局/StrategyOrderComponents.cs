/*
 * Builds windows that open a new option strategy. Each subclass turns its own symbols, buy/sell
 * flags and prices into opening legs through Leg. OrderCommand packs those legs into one
 * OrderInput with OrderMode 16 and passes it to StrategyManager.Order with no arbitrage number or
 * status, then closes the window. Leg reads AcctID and OrderQty when it is called, so both must be
 * set before the command runs, and every leg of one order carries the same quantity. A failure
 * while building or sending the order is shown in a message box and leaves the window open.
 */
using System;
using System.Windows;
using Cubic.Account;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.Wizard;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;

namespace Cubic.OptionTradeWindow.单页布局
{
    /// <summary>
    /// Opens a new option strategy: the legs set by the strategy (BasicStrategyBase.Order), the
    /// quantity and prices the user enters, sent as one strategy order through StrategyManager.
    /// </summary>
    public abstract class StrategyOrderComponentBase : WindowBase
    {
        public string StrategyID { get; set; }
        public AccountInfo AcctID { get; set; }

        /// <summary>
        /// Defaults to 1, so an order sent without editing the quantity carries one lot per leg.
        /// </summary>
        private long orderQty = 1;
        public long OrderQty
        {
            get { return orderQty; }
            set { orderQty = value; OnPropertyChanged("OrderQty"); }
        }

        /// <summary>
        /// Each leg is an opening order ('O') with the fixed type flags "2" and "20", and its
        /// registration id is looked up from the account for the symbol's exchange. A null AcctID
        /// or symbol throws here, and through OrderCommand that failure ends in the message box.
        /// </summary>
        protected OrderItem Leg(CNOSymbol symbol, char bsFlag, double price)
        {
            return new OrderItem
            {
                OrderTypeFlag = "2",
                OrderTypeDetailFlag = "20",
                InternalAcctId = AcctID.InternalAcctId,
                BSType = bsFlag,
                RegID = AcctID.GetMainRegIDByExchID(symbol.ExchID, null),
                ExchID = symbol.ExchID,
                StkID = symbol.TradeCode,
                OCFlag = 'O',
                OrderQty = OrderQty,
                OrderPrice = price
            };
        }

        /// <summary>
        /// Gives the legs in the order they are added to the OrderInput; OrderCommand calls it once
        /// per run.
        /// </summary>
        protected abstract OrderItem[] Legs();

        public IControlCommand OrderCommand
        {
            get
            {
                // A new command object is built each time the property is read.
                return new ControlCommand(delegate (ControlCommand cc)
                {
                    try
                    {
                        var input = new OrderInput { OrderMode = 16 };
                        input.OrderList.AddRange(Legs());
                        // The null arbitrage number and status mark the order as a new strategy;
                        // StrategyID is passed as it stands.
                        StrategyManager.GetInstance().Order(input, null, StrategyID, null, this);
                        // Close runs only when Order returned without throwing, so a failed order
                        // keeps the user's entries on screen.
                        Close();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "下单失败", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                });
            }
        }
    }

    /// <summary>Single-leg strategy order.</summary>
    public class StrategyVerticalOrderComponent : StrategyOrderComponentBase
    {
        public StrategyVerticalOrderComponent()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("单页布局/StrategyVerticalOrderComponent.xaml", UriKind.Relative));
        }

        public char BSFlag { get; set; }
        public CNOSymbol Symbol { get; set; }

        private double price;
        public double Price
        {
            get { return price; }
            set { price = value; OnPropertyChanged("Price"); }
        }

        protected override OrderItem[] Legs()
        {
            return new[] { Leg(Symbol, BSFlag, Price) };
        }
    }

    /// <summary>Two-leg strategy order, left and right leg.</summary>
    public class StrategyHorizontalOrderComponent : StrategyOrderComponentBase
    {
        public StrategyHorizontalOrderComponent()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("单页布局/StrategyHorizontalOrderComponent.xaml", UriKind.Relative));
        }

        public char LBSFlag { get; set; }
        public CNOSymbol LSymbol { get; set; }
        public char RBSFlag { get; set; }
        public CNOSymbol RSymbol { get; set; }

        private double lPrice;
        public double LPrice
        {
            get { return lPrice; }
            set { lPrice = value; OnPropertyChanged("LPrice"); }
        }

        private double rPrice;
        public double RPrice
        {
            get { return rPrice; }
            set { rPrice = value; OnPropertyChanged("RPrice"); }
        }

        protected override OrderItem[] Legs()
        {
            // The left leg goes first, then the right; both use the same OrderQty.
            return new[] { Leg(LSymbol, LBSFlag, LPrice), Leg(RSymbol, RBSFlag, RPrice) };
        }
    }
}
