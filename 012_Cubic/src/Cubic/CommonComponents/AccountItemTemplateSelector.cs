/*
 * Picks the display template for an account item by its runtime type, for use as a WPF
 * DataTemplateSelector. The four template properties are set from outside, usually in XAML, and
 * any of them left unset makes the selector return null for that kind of item.
 */
using System.Windows;
using System.Windows.Controls;
using Cubic.Account;

namespace Cubic.CommonComponents
{
    public class AccountItemTemplateSelector : DataTemplateSelector
    {
        #region Public Property

        /// <summary>
        /// 股票账户模板
        /// </summary>
        public DataTemplate StockTemplate { get; set; }

        /// <summary>
        /// 期货账户模板
        /// </summary>
        public DataTemplate FutureTemplate { get; set; }

        /// <summary>
        /// 融资融券账户模板
        /// </summary>
        public DataTemplate CreditTemplate { get; set; }

        /// <summary>
        /// 期权账户模板
        /// </summary>
        public DataTemplate OptionTemplate { get; set; }

        #endregion

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The type checks run in this order, so an item matching more than one class gets the
            // first match. Anything else, null included, falls through to StockTemplate.
            if (item is FAccountInfo)
            {
                return this.FutureTemplate;
            }
            else if (item is CAccountInfo)
            {
                return this.CreditTemplate;
            }
            else if (item is OAccountInfo)
            {
                return this.OptionTemplate;
            }
            else
            {
                return this.StockTemplate;
            }
        }
    }
}
