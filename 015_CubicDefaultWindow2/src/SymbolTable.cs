/*
 * Index table whose row selection publishes the chosen symbol's ServerCode as IndexID. The
 * property's change callback then raises IndexIDChanged, so listeners hear only real changes.
 */
using System.Windows;
using System.Windows.Controls;
using Cubic.Quotation;
using Cubic.Wizard;

namespace Cubic.DefaultWindow2
{
    /// <summary>
    /// 首页的指数表：选中一行即把该指数作为 IndexID 告诉 DefaultWindow（它找名为 indexSymbolTable 的表并听
    /// IndexIDChanged）。
    /// </summary>
    public class SymbolTable : DataGrid
    {
        public static readonly DependencyProperty IndexIDProperty = DependencyProperty.Register("IndexID", typeof(string), typeof(SymbolTable),
            new FrameworkPropertyMetadata(null, (d, e) =>
            {
                // The delegate is copied before the null check, so a handler removed in between
                // cannot cause a null call.
                var handler = ((SymbolTable)d).IndexIDChanged;
                if (handler != null)
                {
                    handler();
                }
            }));

        public SymbolTable()
        {
            AutoGenerateColumns = false;
            IsReadOnly = true;
            // Reselecting the same index, or clearing the selection, leaves IndexID unchanged, so
            // no event fires.
            SelectionChanged += (s, e) =>
            {
                var symbol = SelectedItem as SymbolBase;
                if (symbol != null)
                {
                    IndexID = symbol.ServerCode;
                }
            };
        }

        public string IndexID
        {
            get { return (string)GetValue(IndexIDProperty); }
            set { SetValue(IndexIDProperty, value); }
        }

        public event PropertyChangedHandler IndexIDChanged;
    }
}
