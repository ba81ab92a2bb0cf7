/*
 * Holds a tab's header text and content container, and raises PropertyChanged when the content is
 * replaced. Each header change raises a bubbling HeaderValidate event on the owning TabControl,
 * and a handler can veto the change. The content is exposed as the element's only visual child.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Cubic.Wizard
{
    /// <summary>
    /// Represents an individual tab item in a wizard.
    /// Tracks header, content, and header validation.
    /// </summary>
    public class TabItem:UIElement,INotifyPropertyChanged
    {
        #region Fields
        private Container _Content;

        #endregion

        #region Dependencies
        public static readonly RoutedEvent HeaderValidateEvent = EventManager.RegisterRoutedEvent("HeaderValidate", RoutingStrategy.Bubble, typeof(ItemValidateHandler), typeof(TabItem));
        public event ItemValidateHandler HeaderValidate
        {
            add { AddHandler(HeaderValidateEvent, value); }
            remove { RemoveHandler(HeaderValidateEvent, value); }
        }

        /// <summary>
        /// The callback starts with Validate false, so the header is reverted only when a handler
        /// marks the event Handled without setting Validate to true.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(TabItem), new FrameworkPropertyMetadata(new PropertyChangedCallback((s,e)=>
            {
                var tab = s as TabItem;
                if (tab == null) return;
                var args = new ItemValidateArgs(HeaderValidateEvent);
                args.Validate = false;
                args.OldValue = e.OldValue;
                args.NewValue = e.NewValue;
                if (tab.TabControl != null)
                    tab.TabControl.RaiseEvent(args);
                // Writing the old value back runs this callback again with the old and new values
                // swapped.
                if (!args.Validate && args.Handled) tab.Header = e.OldValue as string;
            })));
        [Serializable(true)]
        public string Header
        {

            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value);}
        }
        #endregion
        public Container Content
        {
            get {return _Content; }
            // PropertyChanged is raised on every assignment, even when the same container is
            // assigned again.
            set { _Content = value; OnPropertyChanged("Content"); }
        }

        public object DataContext { get; set; }

        #region Events
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                this.PropertyChanged(this,new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        /// <summary>
        /// Only the constructor that takes a control sets this. With the parameterless constructor
        /// it stays null, no event is raised, and header changes always stand.
        /// </summary>
        private TabControl TabControl { get; set; }
        #region Override
        public TabItem(TabControl control)
            : this()
        {
            this.TabControl = control;
        }
        public TabItem() { }
        /// <summary>
        /// Index 0 maps to Content, matching VisualChildrenCount, which reports one child only when
        /// Content is not null.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            if (index == 0)
                return Content;
            return base.GetVisualChild(index);
        }

        protected override int VisualChildrenCount
        {
            get { return Content == null ? 0 : 1;}
        }
        #endregion

    }
}
