/*
 * Picks one of two data templates from a boolean item: true gives BankFirstTemplate and false
 * gives AccountFirstTemplate.
 */
using System.Windows.Controls;
using System.Windows;

namespace Cubic.BankSecuritiesTransferWindow
{
    public class BankOrAccountTemplateSelector : DataTemplateSelector
    {
        public DataTemplate BankFirstTemplate { get; set; }
        public DataTemplate AccountFirstTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is bool)
            {
                var isBankFirst = (bool)item;
                if (isBankFirst)
                {
                    return BankFirstTemplate;
                }
                return AccountFirstTemplate;
            }

            // Null or non-bool items fall back to BankFirstTemplate, which is itself null if never
            // assigned.
            return BankFirstTemplate;
        }
    }
}
