using System;
using System.Windows;
using System.Windows.Controls;

namespace QuadeRia.Common.Controls
{
    /// <summary>
    /// Holds a control that is created only when it is first to be shown (MakeSureLoaded), then
    /// raises ControlLoadedEvent so that enclosing controls can take in the new content.
    /// </summary>
    public class LazyLoadedControl : ContentControl
    {
        public static readonly RoutedEvent ControlLoadedEvent =
            EventManager.RegisterRoutedEvent("ControlLoaded", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LazyLoadedControl));

        /// <summary>
        /// The type of the content, created with its default constructor.
        /// </summary>
        public static readonly DependencyProperty ContentTypeProperty =
            DependencyProperty.Register("ContentType", typeof(Type), typeof(LazyLoadedControl));

        public Type ContentType
        {
            get { return (Type)GetValue(ContentTypeProperty); }
            set { SetValue(ContentTypeProperty, value); }
        }

        /// <summary>
        /// Creates the content if it is not there yet.
        /// </summary>
        public void MakeSureLoaded()
        {
            if (Content != null || ContentType == null)
            {
                return;
            }
            Content = Activator.CreateInstance(ContentType);
            RaiseEvent(new RoutedEventArgs(ControlLoadedEvent, this));
        }
    }
}
