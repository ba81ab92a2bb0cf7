/*
 * Chooses a DataTemplate from a boxed int: 1 or 2 gives Mode1, 3 gives Mode2, and any other int
 * gives Mode0.
 */
using System.Windows;

namespace Cubic.CommonComponents
{
    public class MyTemplateSelector : System.Windows.Controls.DataTemplateSelector
    {
        public DataTemplate Mode0 { get; set; }
        public DataTemplate Mode1 { get; set; }
        public DataTemplate Mode2 { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The int type test already excludes null; a string such as "1" does not match and
            // gets null.
            if ((item != null) && (item is int))
            {
                int val = (int)item;
                if (val == 1 || val == 2)
                {
                    return Mode1;
                }
                if (val == 3)
                {
                    return Mode2;
                }
                return Mode0;
            }
            return null;
        }
    }
}
