/*
 * Content control that picks its ContentTemplate from three template properties according to
 * Status: Add, Update, or Normal for every other value. Each choice binds ContentTemplate one-way
 * to the chosen template property on the control itself, so reassigning that template later still
 * updates the display.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace PairsTradingWindow.Control
{
    public class AccountPairCell : ContentControl
    {
        public static readonly DependencyProperty NormalTemplateProperty =
            DependencyProperty.Register("NormalTemplate", typeof(DataTemplate), typeof(AccountPairCell), new UIPropertyMetadata(null));

        public DataTemplate NormalTemplate
        {
            get { return (DataTemplate)GetValue(NormalTemplateProperty); }
            set { SetValue(NormalTemplateProperty, value); }
        }

        public static readonly DependencyProperty AddTemplateProperty =
            DependencyProperty.Register("AddTemplate", typeof(DataTemplate), typeof(AccountPairCell), new UIPropertyMetadata(null));

        public DataTemplate AddTemplate
        {
            get { return (DataTemplate)GetValue(AddTemplateProperty); }
            set { SetValue(AddTemplateProperty, value); }
        }

        public static readonly DependencyProperty UpdateTemplateProperty =
            DependencyProperty.Register("UpdateTemplate", typeof(DataTemplate), typeof(AccountPairCell), new UIPropertyMetadata(null));

        public DataTemplate UpdateTemplate
        {
            get { return (DataTemplate)GetValue(UpdateTemplateProperty); }
            set { SetValue(UpdateTemplateProperty, value); }
        }

        /// <summary>
        /// Defaults to Normal. The callback runs only when the value changes, which is why the
        /// constructor binds NormalTemplate itself.
        /// </summary>
        public static readonly DependencyProperty StatusProperty =
            DependencyProperty.Register("Status", typeof(OperatePairMode), typeof(AccountPairCell), new FrameworkPropertyMetadata(OperatePairMode.Normal, PropertyChanged));

        public OperatePairMode Status
        {
            get { return (OperatePairMode)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }

        /// <summary>
        /// Builds a new one-way binding with this control as the source and replaces the previous
        /// ContentTemplate binding. Example: setting Status to Update binds UpdateTemplate; setting
        /// it back to Normal, or to any unlisted mode, rebinds NormalTemplate.
        /// </summary>
        private static void PropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
            {
                AccountPairCell instance = o as AccountPairCell;
                if (instance != null)
                {
                    OperatePairMode status = (OperatePairMode)e.NewValue;
                    Binding binding = new Binding();
                    binding.Source = instance;
                    binding.Mode = BindingMode.OneWay;
                    if (status == OperatePairMode.Add)
                    {
                        binding.Path = new PropertyPath("AddTemplate");
                        instance.SetBinding(ContentControl.ContentTemplateProperty, binding);
                    }
                    else if (status == OperatePairMode.Update)
                    {
                        binding.Path = new PropertyPath("UpdateTemplate");
                        instance.SetBinding(ContentControl.ContentTemplateProperty, binding);
                    }
                    else
                    {
                        binding.Path = new PropertyPath("NormalTemplate");
                        instance.SetBinding(ContentControl.ContentTemplateProperty, binding);
                    }
                }
            }

        public AccountPairCell()
        {
            // Sets the starting binding for the default Normal status, since no change callback
            // fires for a default value.
            Binding binding = new Binding("NormalTemplate");
            binding.Source = this;
            binding.Mode = BindingMode.OneWay;
            this.SetBinding(ContentControl.ContentTemplateProperty, binding);

            // Keeps the cell wrapper itself out of keyboard focus; controls inside the template
            // can still take focus.
            this.Focusable = false;
        }
    }
}
