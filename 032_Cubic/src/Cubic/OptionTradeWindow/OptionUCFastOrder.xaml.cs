/*
 * Quick option-order window whose symbol, quantity and open/close flag are WPF dependency
 * properties. Each is two-way by default, journaled, and sends changes to
 * ControlBase.DefaultPropertyChangedCallback. The constructor loads the XAML layout and subscribes
 * to ParametersChanged. Each non-blank Parameters string is then unpacked into those properties,
 * so the window opens already filled in.
 */
namespace Cubic.OptionTradeWindow
{
    using Cubic.Wizard;
    using QuadeRia.Common.Helpers;
    using System;
    using System.Windows;

    public class OptionUCFastOrder : WindowBase
    {
        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID", typeof(string), typeof(OptionUCFastOrder), new FrameworkPropertyMetadata(null, (FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal), new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
        public static readonly DependencyProperty AmountProperty = DependencyProperty.Register("Amount", typeof(long), typeof(OptionUCFastOrder), new FrameworkPropertyMetadata(0L, (FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal), new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
        /// <summary>
        /// OCFlag starts as 'A' and is switched to 'C' only when parameters arrive.
        /// </summary>
        public static readonly DependencyProperty OCFlagProperty = DependencyProperty.Register("OCFlag", typeof(char), typeof(OptionUCFastOrder), new FrameworkPropertyMetadata('A', (FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal), new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));

        public event PropertyChangedHandler AmountChanged;

        public event PropertyChangedHandler OCFlagChanged;

        public event PropertyChangedHandler SymbolIDChanged;

        public OptionUCFastOrder()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("OptionUCFastOrder.xaml", UriKind.Relative));
            base.ParametersChanged += new PropertyChangedHandler(this.DefaultWindow_ParametersChanged);
        }

        /// <summary>
        /// Parameters are '^'-separated: "X^5" sets SymbolID to "X", Amount to 5 and OCFlag to 'C'.
        /// A lone "X" sets only SymbolID and OCFlag, and fields past the second are ignored. Blank
        /// or null parameters change nothing.
        /// </summary>
        private void DefaultWindow_ParametersChanged()
        {
            if (!string.IsNullOrWhiteSpace(base.Parameters))
            {
                string[] strArray = base.Parameters.Split(new char[] { '^' });
                if (strArray.Length > 0)
                {
                    this.SymbolID = strArray[0];
                }
                if (strArray.Length > 1)
                {
                    // long.Parse throws FormatException on a non-numeric second field, so the
                    // sender must put a whole number there.
                    this.Amount = long.Parse(strArray[1]);
                }
                // Set on every non-blank parameter string, even one that has no amount.
                this.OCFlag = 'C';
            }
        }

        /// <summary>
        /// CLR wrappers over the dependency properties. Bindings and styles go straight through
        /// GetValue/SetValue, so logic added to these accessors would be skipped by them.
        /// </summary>
        public long Amount
        {
            get
            {
                return (long) base.GetValue(AmountProperty);
            }
            set
            {
                base.SetValue(AmountProperty, value);
            }
        }

        public char OCFlag
        {
            get
            {
                return (char) base.GetValue(OCFlagProperty);
            }
            set
            {
                base.SetValue(OCFlagProperty, value);
            }
        }

        public string SymbolID
        {
            get
            {
                return (string) base.GetValue(SymbolIDProperty);
            }
            set
            {
                base.SetValue(SymbolIDProperty, value);
            }
        }
    }
}
