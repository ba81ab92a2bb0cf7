/*
 * Window whose only state is the Para string dependency property, two-way by default and
 * journaled. Its constructor loads SimpleOrder.xaml and listens for ParametersChanged, moving each
 * non-blank Parameters value into Para.
 */
namespace Cubic.OptionTradeWindow
{
    using Cubic.Wizard;
    using QuadeRia.Common.Helpers;
    using System;
    using System.Windows;

    public class SimpleOrder : WindowBase
    {
        public static readonly DependencyProperty ParaProperty = DependencyProperty.Register("Para", typeof(string), typeof(SimpleOrder), new FrameworkPropertyMetadata(null, (FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal), new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));

        public event PropertyChangedHandler ParaChanged;

        public SimpleOrder()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("SimpleOrder.xaml", UriKind.Relative));
            base.ParametersChanged += new PropertyChangedHandler(this.SimpleOrder_ParametersChanged);
        }

        private void SimpleOrder_ParametersChanged()
        {
            if (!string.IsNullOrWhiteSpace(base.Parameters))
            {
                this.Para = base.Parameters;
                // Clearing Parameters leaves the value only in Para. If this raises
                // ParametersChanged again, the blank check makes that second call do nothing.
                base.Parameters = null;
            }
        }

        public string Para
        {
            get
            {
                return (string) base.GetValue(ParaProperty);
            }
            set
            {
                base.SetValue(ParaProperty, value);
            }
        }
    }
}
