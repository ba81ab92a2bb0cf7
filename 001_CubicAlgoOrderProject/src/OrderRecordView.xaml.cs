/*
 * Window code-behind that loads its markup on construction and exposes three bindable dependency
 * properties: a collection of batch serial numbers, a check flag and an authorization code. All
 * three are registered as two-way by default and journaled, and share a common change callback
 * from ControlBase. The constructor loads the markup, subscribes a handler to the window's own
 * BatchSerialNosChanged event and seeds AuthCode from the global user context.
 */
namespace Cubic.AlgoOrderProject
{
    using Cubic.GlobalInfo;
    using Cubic.Wizard;
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using QuadeRia.Common.Helpers;

    public class OrderRecordView : WindowBase
    {
        /// <summary>
        /// The default is null, so BatchSerialNos holds no collection until a binding or caller
        /// assigns one, and readers must allow for null.
        /// </summary>
        public static readonly DependencyProperty BatchSerialNosProperty = DependencyProperty.Register("BatchSerialNos", typeof(ObservableCollection<long>), typeof(OrderRecordView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(OrderRecordView), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
        public static readonly DependencyProperty AuthCodeProperty = DependencyProperty.Register("AuthCode", typeof(string), typeof(OrderRecordView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));

        /// <summary>
        /// The wrapper only calls GetValue and SetValue; WPF bindings set the dependency property
        /// directly, so logic added to this setter would not run for bound updates.
        /// </summary>
        public ObservableCollection<long> BatchSerialNos
        {
            get
            {
                return (ObservableCollection<long>)GetValue(BatchSerialNosProperty);
            }
            set
            {
                this.SetValue(BatchSerialNosProperty, value);
            }
        }
        public bool IsChecked
        {
            get
            {
                return (bool)GetValue(IsCheckedProperty);
            }
            set
            {
                this.SetValue(IsCheckedProperty, value);
            }
        }
        public string AuthCode
        {
            get
            {
                return (string)GetValue(AuthCodeProperty);
            }
            set
            {
                this.SetValue(AuthCodeProperty, value);
            }
        }
        public OrderRecordView()
        {
            // The markup is loaded first so the elements and resources it defines exist before the
            // following lines run.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("OrderRecordView.xaml", UriKind.Relative));
            BatchSerialNosChanged += new PropertyChangedHandler(OrderRecordView_BatchSerialNosChanged);
            // AuthCode is copied once at construction; a later change in the user context does not
            // reach this window unless the property is set again.
            AuthCode = GlobalContext.UserContext.AuthCode;
        }
        private void OrderRecordView_BatchSerialNosChanged()
        {
        }
        public event PropertyChangedHandler BatchSerialNosChanged;
    }
}
