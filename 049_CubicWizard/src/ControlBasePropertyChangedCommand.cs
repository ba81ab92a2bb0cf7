/*
 * Command type whose delegate takes the ControlBase that changed and the event args describing the
 * change.
 */
using System;
using System.Windows;

namespace Cubic.Wizard
{
    public class ControlBasePropertyChangedCommand : QuadeRia.Common.Commands.DelegateCommand<ControlBase, ControlBasePropertyChangedEventArgs>
    {
        public ControlBasePropertyChangedCommand([System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")] Action<ControlBase, ControlBasePropertyChangedEventArgs> executeMethod) : base(executeMethod)
        {
        }
    }
}
