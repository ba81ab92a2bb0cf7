/*
 * A floating window that edits buy and sell strategy settings through bindable properties. The
 * constructor loads WeightStrategy.xaml, finds the ContentControl named "content" and gives it a
 * template chosen by BSType. The template is chosen again each time BSTypeChanged is raised. Those
 * steps must stay in order: the element lookup needs the loaded tree, and the template switch
 * needs the found control. The confirm command sets IsSure and closes the window, so the caller
 * can read the flag afterwards.
 */
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using QuadeRia.Controls;
using Cubic.Wizard;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cubic.WeightGroupOrderWindow
{
    public class WeightStrategy : FloatingWindow
    {
        /// <summary>
        /// Result and each property below register with Journal and BindsTwoWayByDefault, so a
        /// binding in the XAML writes edits back to its source without Mode=TwoWay. All of them
        /// share DefaultPropertyChangedCallback, which is defined outside this class.
        /// </summary>
        public static readonly DependencyProperty ResultProperty = DependencyProperty.Register("Result", typeof(string), typeof(WeightStrategy), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public string Result
        {
            get { return (string)GetValue(ResultProperty); }
            set { SetValue(ResultProperty, value); }
        }

        public static readonly DependencyProperty BuyStrategyProperty = DependencyProperty.Register("BuyStrategy", typeof(string), typeof(WeightStrategy), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public string BuyStrategy
        {
            get { return (string)GetValue(BuyStrategyProperty); }
            set { SetValue(BuyStrategyProperty, value); }
        }
        /// <summary>
        /// Each such event is declared next to its property. In this class, only BSTypeChanged gets
        /// a subscriber.
        /// </summary>
        public event PropertyChangedHandler BuyStrategyChanged;

        public static readonly DependencyProperty SellStrategyProperty = DependencyProperty.Register("SellStrategy", typeof(string), typeof(WeightStrategy), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public string SellStrategy
        {
            get { return (string)GetValue(SellStrategyProperty); }
            set { SetValue(SellStrategyProperty, value); }
        }
        public event PropertyChangedHandler SellStrategyChanged;

        public static readonly DependencyProperty BuyWithUnitProperty = DependencyProperty.Register("BuyWithUnit", typeof(int), typeof(WeightStrategy), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public int BuyWithUnit
        {
            get { return (int)GetValue(BuyWithUnitProperty); }
            set { SetValue(BuyWithUnitProperty, value); }
        }
        public event PropertyChangedHandler BuyWithUnitChanged;

        public static readonly DependencyProperty SellWithUnitProperty = DependencyProperty.Register("SellWithUnit", typeof(int), typeof(WeightStrategy), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public int SellWithUnit
        {
            get { return (int)GetValue(SellWithUnitProperty); }
            set { SetValue(SellWithUnitProperty, value); }
        }
        public event PropertyChangedHandler SellWithUnitChanged;

        /// <summary>
        /// BSType picks the layout. 'B', 'S' and 'Z' each have their own template, and any other
        /// char, including the default space, falls through to allTemplate.
        /// </summary>
        public static readonly DependencyProperty BSTypeProperty = DependencyProperty.Register("BSType", typeof(char), typeof(WeightStrategy), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public char BSType
        {
            get { return (char)GetValue(BSTypeProperty); }
            set { SetValue(BSTypeProperty, value); }
        }
        public event PropertyChangedHandler BSTypeChanged;

        public static readonly DependencyProperty BuyWithdrawIntervalProperty = DependencyProperty.Register("BuyWithdrawInterval", typeof(int), typeof(WeightStrategy), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public int BuyWithdrawInterval
        {
            get { return (int)GetValue(BuyWithdrawIntervalProperty); }
            set { SetValue(BuyWithdrawIntervalProperty, value); }
        }
        public event PropertyChangedHandler BuyWithdrawIntervalChanged;

        public static readonly DependencyProperty SellWithdrawIntervalProperty = DependencyProperty.Register("SellWithdrawInterval", typeof(int), typeof(WeightStrategy), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public int SellWithdrawInterval
        {
            get { return (int)GetValue(SellWithdrawIntervalProperty); }
            set { SetValue(SellWithdrawIntervalProperty, value); }
        }
        public event PropertyChangedHandler SellWithdrawIntervalChanged;

        public WeightStrategy()
        {
            // This must run first, because it builds the element tree from WeightStrategy.xaml
            // that GetElementByName then searches for "content".
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("WeightStrategy.xaml", UriKind.Relative));
            this.BSTypeChanged += new PropertyChangedHandler(WeightStrategy_BSTypeChanged);
            this.myControl = this.GetElementByName<ContentControl>("content");
            // Called directly once, because construction raises no change for the default ' '.
            // With that default, this applies allTemplate and leaves Height alone.
            WeightStrategy_BSTypeChanged();
        }

        /// <summary>
        /// Once set, nothing here resets it. A caller reads it after the window closes to tell a
        /// confirm from any other way of closing.
        /// </summary>
        public bool IsSure;

        private ContentControl myControl;

        /// <summary>
        /// Needs myControl already assigned, since every branch writes its Template.
        /// TryFindResource returns null for a missing key, and the as cast yields null for a
        /// resource that is not a ControlTemplate, so either case leaves the control with no
        /// template.
        /// </summary>
        private void WeightStrategy_BSTypeChanged()
        {
            if (BSType == 'B')
            {
                myControl.Template = this.TryFindResource("buyTemplate") as ControlTemplate;
                this.Height = 160;
            }
            else if (BSType == 'S')
            {
                myControl.Template = this.TryFindResource("sellTemplate") as ControlTemplate;
                this.Height = 160;
            }
            else if (BSType == 'Z')
            {
                myControl.Template = this.TryFindResource("allTemplate1") as ControlTemplate;
                this.Height = 420;
            }
            else
            {
                // Height is not set in this branch, so it keeps its last value. For example, after
                // 'Z' sets 420, switching to any other unlisted code leaves the window at 420.
                myControl.Template = this.TryFindResource("allTemplate") as ControlTemplate;
            }
        }

        public ICommand SureButtonCommand
        {
            get
            {
                // A new DelegateCommand is built on each read of the property. Running it sets
                // IsSure before Close, so the flag is already true by the time the window closes.
                return new DelegateCommand(
                   delegate
                   {
                       this.IsSure = true;
                       this.Close();
                   }
                );
            }
        }
    }
}
