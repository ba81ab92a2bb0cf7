/*
 * Picks the row template for an online message. Order-type detail flags "06" and "07" get the fund
 * quote template, and every other item gets the normal template. Both templates must be assigned
 * through their properties first, or selection returns null.
 */
using System.Windows.Controls;
using System.Windows;

namespace Cubic.OnLineMessServer
{
    /// <summary >
    /// 报价Template选择器
    /// </summary>
    public class BSTypeTemplateSeletor : DataTemplateSelector
    {

        private DataTemplate _NomalTemplage;

        public DataTemplate NomalTemplate
        {
            get { return _NomalTemplage; }
            set { _NomalTemplage = value; }
        }

        private DataTemplate _FundTemplate;

        /// <summary>
        /// 场内基金报价模板 
        /// </summary>
        public DataTemplate FundTemplate
        {
            get { return _FundTemplate; }
            set { _FundTemplate = value; }
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
                return NomalTemplate;

            OnLineMessage offer = item as OnLineMessage;
            if (offer == null)
                return NomalTemplate;
            // The flag is compared as an exact string, so padded or differently formatted codes
            // fall through to the normal template.
            if (offer.OrderTypeDetailFlag == "06" || offer.OrderTypeDetailFlag == "07")
                return FundTemplate;
            return NomalTemplate;
        }

    }
}
