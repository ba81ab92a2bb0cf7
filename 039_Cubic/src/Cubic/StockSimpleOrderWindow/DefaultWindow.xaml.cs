/*
 * Loads its XAML layout by relative URI and exposes Para, a string property that binds two-way by
 * default and is journaled. When data is initialized, the window takes any pending non-blank
 * Parameters value and also any later one, moves it into Para and clears Parameters.
 */
using System;
using System.Windows;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace Cubic.StockSimpleOrderWindow
{
    public class DefaultWindow : WindowBase
    {
        public static readonly DependencyProperty ParaProperty =
        DependencyProperty.Register("Para", typeof(string), typeof(DefaultWindow),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public string Para
        {
            get
            {
                return (string)GetValue(ParaProperty);
            }
            set
            {
                this.SetValue(ParaProperty, value);
            }
        }

        public event PropertyChangedHandler ParaChanged;

        public DefaultWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("DefaultWindow.xaml", UriKind.Relative));
        }

        protected override void OnInitializeData()
        {
            ParametersChanged += new PropertyChangedHandler(DefaultWindow_ParametersChanged);
            // WindowCreator sets Parameters before this runs: apply what is already there.
            DefaultWindow_ParametersChanged();
            base.OnInitializeData();
        }

        private void DefaultWindow_ParametersChanged()
        {
            // A null, empty or whitespace-only value leaves both Para and Parameters unchanged.
            if (!string.IsNullOrWhiteSpace(Parameters))
            {
                Para = Parameters;
                // If clearing raises ParametersChanged again, the blank check above makes that
                // second call do nothing.
                Parameters = null;
            }
        }
    }
}
