/*
 * Code-behind for a dialog that edits three preset amounts and a default amount. The values are
 * held as two-way-bindable dependency properties. The constructor loads the markup, clears
 * SaveSuccess and hooks a rounding handler to each amount's change event. A caller fills the
 * fields with InitAmount. Once the window closes, SaveSuccess tells whether the save command
 * closed it. The save and cancel commands both close the window and differ only in the flag they
 * leave.
 */
using System;
using System.Windows;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace Cubic.Business
{
    public class AmountResetWindow : WindowBase
    {
        public AmountResetWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("AmountResetWindow.xaml", UriKind.Relative));
            // Starts false, so closing the window any way other than the save command reports no
            // save.
            SaveSuccess = false;
            Amount1Changed += AmountResetWindow_Amount1Changed;
            Amount2Changed += AmountResetWindow_Amount2Changed;
            Amount3Changed += AmountResetWindow_Amount3Changed;
        }

        /// <summary>
        /// Amounts above 10000 are cut down to a whole multiple of 10000 by integer division. For
        /// example, 12345 / 10000 = 1, and 1 * 10000 gives 10000; 29999 becomes 20000. Values of
        /// 10000 or less, including zero and negatives, are left unchanged. A rounded value is
        /// already a multiple, so running the rule again on it assigns the same value.
        /// </summary>
        private void AmountResetWindow_Amount3Changed()
        {
            if (Amount3 > 10000)
            {
                Amount3 = (Amount3 / 10000) * 10000;
            }
        }

        /// <summary>
        /// Same truncation rule as for Amount3, applied to Amount2.
        /// </summary>
        private void AmountResetWindow_Amount2Changed()
        {
            if (Amount2 > 10000)
            {
                Amount2 = (Amount2 / 10000) * 10000;
            }
        }

        /// <summary>
        /// Same truncation rule as for Amount3, applied to Amount1.
        /// </summary>
        private void AmountResetWindow_Amount1Changed()
        {
            if (Amount1 > 10000)
            {
                Amount1 = (Amount1 / 10000) * 10000;
            }
        }

        public int DefaultAmount
        {
            get { return (int)GetValue(DefaultAmountProperty); }
            set { SetValue(DefaultAmountProperty, value); }
        }
        /// <summary>
        /// Default 0 and two-way binding by default, so edits in bound controls flow back into this
        /// property. It uses the shared ControlBase change callback.
        /// </summary>
        public static readonly DependencyProperty DefaultAmountProperty =
            DependencyProperty.Register("DefaultAmount", typeof(int), typeof(AmountResetWindow),
                                        new FrameworkPropertyMetadata(0,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                                      ControlBase.DefaultPropertyChangedCallback));
        public event PropertyChangedHandler DefaultAmountChanged;

        /// <summary>
        /// Amount1 to Amount3 are registered with the same metadata as DefaultAmount. Each has its
        /// own change event, which the constructor wires to a rounding handler.
        /// </summary>
        public int Amount1
        {
            get { return (int)GetValue(Amount1Property); }
            set { SetValue(Amount1Property, value); }
        }
        public static readonly DependencyProperty Amount1Property =
            DependencyProperty.Register("Amount1", typeof(int), typeof(AmountResetWindow),
                                        new FrameworkPropertyMetadata(0,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                                      ControlBase.DefaultPropertyChangedCallback));
        public event PropertyChangedHandler Amount1Changed;

        public int Amount2
        {
            get { return (int)GetValue(Amount2Property); }
            set { SetValue(Amount2Property, value); }
        }
        public static readonly DependencyProperty Amount2Property =
            DependencyProperty.Register("Amount2", typeof(int), typeof(AmountResetWindow),
                                        new FrameworkPropertyMetadata(0,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                                      ControlBase.DefaultPropertyChangedCallback));

        public event PropertyChangedHandler Amount2Changed;

        public int Amount3
        {
            get { return (int)GetValue(Amount3Property); }
            set { SetValue(Amount3Property, value); }
        }
        public static readonly DependencyProperty Amount3Property =
            DependencyProperty.Register("Amount3", typeof(int), typeof(AmountResetWindow),
                                        new FrameworkPropertyMetadata(0,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                                      ControlBase.DefaultPropertyChangedCallback));
        public event PropertyChangedHandler Amount3Changed;

        /// <summary>
        /// Plain CLR property, not a dependency property, so it is not bindable; the caller reads
        /// it after the window closes.
        /// </summary>
        public bool SaveSuccess { get; set; }

        /// <summary>
        /// Each read builds a new command object. Running it marks the edit as saved and closes the
        /// hosting window.
        /// </summary>
        public IControlCommand AmountResetSaveCommand
        {
            get
            {
                return new ControlCommand(cc =>
                    {
                        SaveSuccess = true;
                        Window.Close();
                    });
            }
        }

        /// <summary>
        /// Counterpart of the save command: it clears SaveSuccess before closing, so the caller
        /// sees no save.
        /// </summary>
        public IControlCommand AmountResetCancerCommand
        {
            get
            {
                return new ControlCommand(cc =>
                    {
                        SaveSuccess = false;
                        this.Window.Close();
                    });
            }
        }

        /// <summary>
        /// Values go through the same properties as user edits, so any change handling on them
        /// applies to the initial values as well.
        /// </summary>
        public void InitAmount(int amount1, int amount2, int amount3, int defaultamount)
        {
            Amount1 = amount1;
            Amount2 = amount2;
            Amount3 = amount3;
            DefaultAmount = defaultamount;
        }
    }
}
