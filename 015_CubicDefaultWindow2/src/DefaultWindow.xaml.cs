/*
 * These are the mouse-event handlers of the DefaultWindow partial class, plus the list of credit
 * accounts for the credit area. Each handler packs its arguments into an object array and runs the
 * matching command, so every command must unpack the array in the same order. The credit buy, sell
 * and knock handlers also pass a price taken from the symbol selected in creditSymbolBox, and do
 * nothing when no symbol is selected.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Cubic.Account;
using Cubic.Business;
using Cubic.Quotation;

namespace Cubic.DefaultWindow2
{
    /// <summary>
    /// DefaultWindow.xaml 的事件：把鼠标事件连同发送者（及点中的价格）交给 DefaultWindow 的命令。
    /// </summary>
    public partial class DefaultWindow
    {
        /// <summary>信用区的账户选择：用户的信用账户。</summary>
        public List<AccountInfo> CreditAccounts
        {
            // A new list is built on every read. OfType keeps only CAccountInfo entries and drops
            // nulls, so with no credit accounts the list is empty.
            get { return BusinessCenter.AccountCenter.AccountInfos.OfType<CAccountInfo>().ToList<AccountInfo>(); }
        }

        /// <summary>
        /// OnFirstActived finds the index table by the name "indexSymbolTable", which the window already
        /// uses for its own field: the name is given here rather than as x:Name (that would declare the
        /// field twice).
        /// </summary>
        private void IndexSymbolTable_Initialized(object sender, System.EventArgs e)
        {
            ((FrameworkElement)sender).Name = "indexSymbolTable";
        }

        /// <summary>
        /// The array order is sender, event args, price, and the receiving command reads the
        /// elements by that position.
        /// </summary>
        private void CreditOrder(ICommand command, object sender, MouseButtonEventArgs e, double price)
        {
            command.Execute(new object[] { sender, e, price });
        }

        private void CreditBuy_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var symbol = creditSymbolBox.SelectedItem as SymbolBase;
            if (symbol != null)
            {
                // Buying is priced at SellPrice1, while the sell handler below uses BuyPrice1, so
                // each side takes the first price of the opposite side.
                CreditOrder(BuyOrderCommand, sender, e, symbol.SellPrice1);
            }
        }

        private void CreditSell_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var symbol = creditSymbolBox.SelectedItem as SymbolBase;
            if (symbol != null)
            {
                CreditOrder(SellOrderCommand, sender, e, symbol.BuyPrice1);
            }
        }

        private void CreditKnock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var symbol = creditSymbolBox.SelectedItem as SymbolBase;
            if (symbol != null)
            {
                // Knock orders take the symbol's KnockPrice rather than either first price.
                CreditOrder(KnockOrderCommand, sender, e, symbol.KnockPrice);
            }
        }

        /// <summary>
        /// The double-click handlers pass only sender and event args, so their commands get a
        /// two-element array with no price.
        /// </summary>
        private void CashSymbols_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            CashSymbolDoubleClickCommand.Execute(new object[] { sender, e });
        }

        private void ShareSymbols_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ShareSymbolDoubleClickCommand.Execute(new object[] { sender, e });
        }

        private void AssureSymbols_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            AssureSymbolDoubleClickCommand.Execute(new object[] { sender, e });
        }

        /// <summary>
        /// The quotation openers also send a two-element array, and the sender is the clicked
        /// element, which tells the command which area was clicked.
        /// </summary>
        private void OpenNormalQuotation_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OpenNormalQuotationCommand.Execute(new object[] { sender, e });
        }

        private void OpenIndexQuotation_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OpenIndexQuotationCommand.Execute(new object[] { sender, e });
        }

        private void OpenFutureQuotation_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OpenFutureQuotationCommand.Execute(new object[] { sender, e });
        }

        private void OpenOptionQuotation_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OpenOptionQuotationCommand.Execute(new object[] { sender, e });
        }

        private void OpenCustomizeStockQuotation_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OpenCustomizeStockQuotationCommand.Execute(new object[] { sender, e });
        }

        private void OpenLargerQuotation_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OpenLargerQuotationCommand.Execute(new object[] { sender, e });
        }
    }
}
