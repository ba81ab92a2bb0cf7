/*
 * Picks a tab header template: BasketTab items get TabTemplate, and anything else, including null,
 * gets NullTemplate; both templates are assigned from XAML through the two properties.
 */
using System.Windows;
using System.Windows.Controls;
using Cubic.Trade.BaseBusiness.Basket;

namespace Cubic.BasketOrderWindow
{
    public class TabHeaderSelecter : DataTemplateSelector
    {
        public DataTemplate NullTemplate { get; set; }
        public DataTemplate TabTemplate { get; set; }
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is BasketTab)
            {
                return TabTemplate;
            }
            else
            {
                return NullTemplate;
            }
        }
    }
}
