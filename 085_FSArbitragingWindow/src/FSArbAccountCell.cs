/*
 * A WPF content control that swaps its content template according to an operating mode. Three
 * template dependency properties hold the layouts for normal, add and update display, and Status
 * chooses among them. The constructor binds ContentTemplate to NormalTemplate. Each Status change
 * replaces that binding with a one-way binding to the matching template property, so later edits
 * to the chosen template still reach the displayed content.
 */
namespace FSArbitragingWindow
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    public class FSArbAccountCell : ContentControl
    {
        public static readonly DependencyProperty NormalTemplateProperty= DependencyProperty.Register("NormalTemplate", typeof(DataTemplate), typeof(FSArbAccountCell), new UIPropertyMetadata(null));
        public static readonly DependencyProperty AddTemplateProperty= DependencyProperty.Register("AddTemplate", typeof(DataTemplate), typeof(FSArbAccountCell), new UIPropertyMetadata(null));
        public static readonly DependencyProperty UpdateTemplateProperty= DependencyProperty.Register("UpdateTemplate", typeof(DataTemplate), typeof(FSArbAccountCell), new UIPropertyMetadata(null));
        /// <summary>
        /// The default is Normal, so a new cell keeps the constructor's NormalTemplate binding; the
        /// callback runs only when the value really changes, so setting Normal on a fresh cell does
        /// not rebind.
        /// </summary>
        public static readonly DependencyProperty StatusProperty= DependencyProperty.Register("Status", typeof(OperateMode), typeof(FSArbAccountCell), new FrameworkPropertyMetadata(OperateMode.Normal, new PropertyChangedCallback(OnStatusChanged)));

        public FSArbAccountCell()
        {
            // A binding is used rather than a one-time copy, so a NormalTemplate assigned after
            // construction, for example from XAML, is still shown.
            Binding binding = new Binding("NormalTemplate");
            binding.Source = this;
            binding.Mode = BindingMode.OneWay;
            base.SetBinding(ContentControl.ContentTemplateProperty, binding);
            // The cell itself takes no keyboard focus; this setting does not change the controls
            // its template creates.
            base.Focusable = false;
        }

        private static void OnStatusChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            FSArbAccountCell cell = o as FSArbAccountCell;
            if (cell == null)
            {
                return;
            }
            // The cast holds because the property is registered with type OperateMode.
            OperateMode mode = (OperateMode) e.NewValue;
            Binding binding = new Binding();
            binding.Source = cell;
            binding.Mode = BindingMode.OneWay;
            // Any mode other than Add or Update, Normal included, falls back to NormalTemplate;
            // for example, changing Status from Add to Normal rebinds to NormalTemplate.
            if (mode == OperateMode.Add)
            {
                binding.Path = new PropertyPath("AddTemplate");
            }
            else if (mode == OperateMode.Update)
            {
                binding.Path = new PropertyPath("UpdateTemplate");
            }
            else
            {
                binding.Path = new PropertyPath("NormalTemplate");
            }
            // SetBinding replaces the earlier binding on ContentTemplate, so only one template
            // source is active at a time.
            cell.SetBinding(ContentControl.ContentTemplateProperty, binding);
        }

        public DataTemplate NormalTemplate
        {
            get
            {
                return (DataTemplate) base.GetValue(FSArbAccountCell.NormalTemplateProperty);
            }
            set
            {
                base.SetValue(FSArbAccountCell.NormalTemplateProperty, value);
            }
        }

        public DataTemplate AddTemplate
        {
            get
            {
                return (DataTemplate) base.GetValue(FSArbAccountCell.AddTemplateProperty);
            }
            set
            {
                base.SetValue(FSArbAccountCell.AddTemplateProperty, value);
            }
        }

        public DataTemplate UpdateTemplate
        {
            get
            {
                return (DataTemplate) base.GetValue(FSArbAccountCell.UpdateTemplateProperty);
            }
            set
            {
                base.SetValue(FSArbAccountCell.UpdateTemplateProperty, value);
            }
        }

        public OperateMode Status
        {
            get
            {
                return (OperateMode) base.GetValue(FSArbAccountCell.StatusProperty);
            }
            set
            {
                base.SetValue(FSArbAccountCell.StatusProperty, value);
            }
        }
    }
}
