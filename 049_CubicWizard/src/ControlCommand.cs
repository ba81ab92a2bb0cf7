/*
 * Commands that bind to a ControlBase through SetControl and can chain to another IControlCommand
 * set through SetBase. The generic form passes the command itself together with a typed parameter
 * to its delegate. The non-generic form passes only the command. Name is free text and defaults to
 * empty.
 */
using System;
using System.Windows;
using System.Diagnostics.CodeAnalysis;
using QuadeRia.Common.Commands;

namespace Cubic.Wizard
{
    public class ControlCommand<T1> : DelegateCommand<ControlCommand<T1>, T1>, IControlCommand
    {
        public ControlBase Control { get; protected set; }

        public IControlCommand Base { get; protected set; }

        public String Name { get; set; }

        public ControlCommand([SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")] Action<ControlCommand<T1>, T1> executeMethod, Func<ControlCommand<T1>, T1, bool> canExecuteMethod = null, bool isAutomaticRequeryDisabled = false, String name = "") : base(executeMethod, canExecuteMethod, isAutomaticRequeryDisabled)
        {
            Name = name;
        }

        public override bool CanExecute(Object parameter)
        {
            // Packs the command and the parameter into a two-element array for the two-argument
            // base delegate, so the delegate sees which command invoked it.
            return base.CanExecute(new Object[] { this, parameter });
        }

        public override void Execute(Object parameter)
        {
            base.Execute(new Object[] { this, parameter });
        }

        public virtual void ExecuteBaseCommand(T1 parameter)
        {
            // Forwards the parameter to the chained command; this does nothing when no base has
            // been set.
            if (Base != null)
                Base.Execute(parameter);
        }

        public void SetControl(ControlBase cb)
        {
            Control = cb;
        }

        public void SetBase(Wizard.IControlCommand cc)
        {
            Base = cc;
        }
        
    }

    public class ControlCommand : DelegateCommand<ControlCommand>, IControlCommand
    {
        public ControlBase Control { get; protected set; }

        public IControlCommand Base { get; protected set; }

        public String Name { get; set; }

        public ControlCommand([SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")] Action<ControlCommand> executeMethod, Func<ControlCommand, bool> canExecuteMethod = null, bool isAutomaticRequeryDisabled = false, String name = "") : base(executeMethod, canExecuteMethod, isAutomaticRequeryDisabled)
        {
            Name = name;
        }

        public override bool CanExecute(Object parameter)
        {
            // The incoming parameter is dropped, and only the command itself is passed to the
            // delegate.
            return base.CanExecute(new Object[] { this });
        }

        public override void Execute(Object parameter)
        {
            base.Execute(new Object[] { this });
        }

        public virtual void ExecuteBaseCommand()
        {
            // The chained command is executed with a null parameter.
            if (Base != null)
                Base.Execute(null);
        }

        public void SetControl(ControlBase cb)
        {
            Control = cb;
        }

        public void SetBase(Wizard.IControlCommand cc)
        {
            Base = cc;
        }
    }
}
