/*
 * Exposes the element named myLabel from this thumb's control template through a Label property
 * once the template is applied.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Cubic.QuotationComponents
{
    public class LabelThumb : Thumb
    {
        public override void OnApplyTemplate()
        {
            this.Label = this.GetTemplateChild("myLabel") as Label;
            base.OnApplyTemplate();

        }
        public Label Label
        {
            get;
            set;
        }
    }
}
