// Stand-in for DXTabControl and DXTabItem of DevExpress.Xpf.Core (not served): a WPF TabControl
// whose tab containers are DXTabItem, as 049 Cubic.Wizard.TabControl finds them in its template.
using System.Windows.Controls;

namespace DevExpress.Xpf.Core
{
    public class DXTabControl : TabControl
    {
        protected override System.Windows.DependencyObject GetContainerForItemOverride()
        {
            return new DXTabItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is DXTabItem;
        }
    }

    public class DXTabItem : TabItem
    {
    }
}
