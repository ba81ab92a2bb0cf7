/*
 * Routed event args for a property change on a control, carrying the property name plus its old
 * and new values.
 */
using System;
using System.Windows;

namespace Cubic.Wizard
{ 
    public class ControlBasePropertyChangedEventArgs : RoutedEventArgs
    {
        public DependencyPropertyChangedEventArgs Args { get; protected set; }

        public Object NewValue { get; protected set; }

        public Object OldValue { get; protected set; }

        public String PropertyName { get; protected set; }

        public ControlBasePropertyChangedEventArgs(RoutedEvent routedEvent, Object source, DependencyPropertyChangedEventArgs args) : base(routedEvent, source)
        {
            // Only this constructor fills Args; the name-based one leaves it at its default value.
            Args = args;
            NewValue = args.NewValue;
            OldValue = args.OldValue;
            PropertyName = args.Property.Name;
        }

        /// <summary>
        /// Used when there is no DependencyPropertyChangedEventArgs, such as for plain CLR
        /// properties.
        /// </summary>
        public ControlBasePropertyChangedEventArgs(RoutedEvent routedEvent, Object source, string propertyName, Object oldValue, Object newValue) : base(routedEvent, source)
        {
            PropertyName = propertyName;
            NewValue = newValue;
            OldValue = oldValue;
        }
    }

}
