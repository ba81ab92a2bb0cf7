/*
 * ICommand implementations backed by delegates. DelegateCommandBase keeps the execute delegate,
 * exposes its Target, and ties CanExecuteChanged to CommandManager.RequerySuggested unless told
 * not to. Its four subclasses take zero to three typed arguments. They unpack the command
 * parameter through Arg once for CanExecute and again for Execute.
 */
using System;
using System.Globalization;
using System.Windows.Input;

namespace QuadeRia.Common.Commands
{
    /// <summary>
    /// A command whose execute delegate belongs to an object (Target), e.g. a window.
    /// </summary>
    public interface IDelegateCommand : ICommand
    {
        object Target { get; }
    }

    /// <summary>
    /// Base of the delegate commands. Unless automatic requery is disabled, CanExecuteChanged
    /// follows CommandManager.RequerySuggested, so WPF asks CanExecute again after input.
    /// </summary>
    public abstract class DelegateCommandBase : IDelegateCommand
    {
        private readonly Delegate execute;
        private readonly bool isAutomaticRequeryDisabled;
        private EventHandler canExecuteChanged;

        protected DelegateCommandBase(Delegate execute, bool isAutomaticRequeryDisabled)
        {
            // Rejected here so that Target can read execute.Target without a null check.
            if (execute == null)
                throw new ArgumentNullException("execute");
            this.execute = execute;
            this.isAutomaticRequeryDisabled = isAutomaticRequeryDisabled;
        }

        public object Target
        {
            // Null when the delegate points to a static method.
            get { return execute.Target; }
        }

        public event EventHandler CanExecuteChanged
        {
            add
            {
                // Add and remove mirror each other, so unsubscribing also detaches the handler
                // from RequerySuggested.
                if (!isAutomaticRequeryDisabled)
                    CommandManager.RequerySuggested += value;
                canExecuteChanged += value;
            }
            remove
            {
                if (!isAutomaticRequeryDisabled)
                    CommandManager.RequerySuggested -= value;
                canExecuteChanged -= value;
            }
        }

        public abstract bool CanExecute(object parameter);

        public abstract void Execute(object parameter);

        /// <summary>
        /// Argument index of count from the command parameter: an object[] parameter is spread
        /// over the arguments; any other parameter is the first argument. The argument is
        /// converted to the type the delegate takes (e.g. a string from XAML to double).
        /// </summary>
        protected static T Arg<T>(object parameter, int index, int count)
        {
            object value = parameter;
            object[] values = parameter as object[];
            // Examples with count 2: the parameter object[] { "1.5", 7 } gives "1.5" for index 0
            // and 7 for index 1. A plain "1.5" gives "1.5" for index 0 and null for index 1. With
            // count 1, an object[] that already is T is passed whole.
            if (values != null && !(count == 1 && parameter is T))
                value = index < values.Length ? values[index] : null;
            else if (index > 0)
                value = null;
            // A missing or null argument becomes default(T): 0 for int, and null for int? or
            // string.
            if (value == null)
                return default(T);
            if (value is T)
                return (T)value;
            // Nullable types convert to their underlying type, whose boxed value then casts back
            // to T.
            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            // Enums parse from the value's text. Other types convert with the invariant culture,
            // so "1.5" reads the same under any UI culture. A value that cannot be converted
            // throws out of CanExecute or Execute.
            return (T)(type.IsEnum ? Enum.Parse(type, value.ToString()) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
        }
    }

    public class DelegateCommand : DelegateCommandBase
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        public DelegateCommand(Action execute, Func<bool> canExecute = null, bool isAutomaticRequeryDisabled = false)
            : base(execute, isAutomaticRequeryDisabled)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public override bool CanExecute(object parameter)
        {
            // No canExecute delegate means the command is always enabled, and the parameter is
            // ignored.
            return canExecute == null || canExecute();
        }

        public override void Execute(object parameter)
        {
            execute();
        }
    }

    public class DelegateCommand<T> : DelegateCommandBase
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute = null, bool isAutomaticRequeryDisabled = false)
            : base(execute, isAutomaticRequeryDisabled)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public override bool CanExecute(object parameter)
        {
            // A single argument is the parameter itself, or the first element of an object[] that
            // is not already T.
            return canExecute == null || canExecute(Arg<T>(parameter, 0, 1));
        }

        public override void Execute(object parameter)
        {
            // The conversion runs again here, independently of CanExecute.
            execute(Arg<T>(parameter, 0, 1));
        }
    }

    public class DelegateCommand<T1, T2> : DelegateCommandBase
    {
        private readonly Action<T1, T2> execute;
        private readonly Func<T1, T2, bool> canExecute;

        public DelegateCommand(Action<T1, T2> execute, Func<T1, T2, bool> canExecute = null, bool isAutomaticRequeryDisabled = false)
            : base(execute, isAutomaticRequeryDisabled)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public override bool CanExecute(object parameter)
        {
            // Each argument is unpacked separately; an array shorter than two gives default for
            // the missing one.
            return canExecute == null || canExecute(Arg<T1>(parameter, 0, 2), Arg<T2>(parameter, 1, 2));
        }

        public override void Execute(object parameter)
        {
            execute(Arg<T1>(parameter, 0, 2), Arg<T2>(parameter, 1, 2));
        }
    }

    public class DelegateCommand<T1, T2, T3> : DelegateCommandBase
    {
        private readonly Action<T1, T2, T3> execute;
        private readonly Func<T1, T2, T3, bool> canExecute;

        public DelegateCommand(Action<T1, T2, T3> execute, Func<T1, T2, T3, bool> canExecute = null, bool isAutomaticRequeryDisabled = false)
            : base(execute, isAutomaticRequeryDisabled)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public override bool CanExecute(object parameter)
        {
            // Works like the two-argument form with three positions; extra array elements are
            // ignored.
            return canExecute == null || canExecute(Arg<T1>(parameter, 0, 3), Arg<T2>(parameter, 1, 3), Arg<T3>(parameter, 2, 3));
        }

        public override void Execute(object parameter)
        {
            execute(Arg<T1>(parameter, 0, 3), Arg<T2>(parameter, 1, 3), Arg<T3>(parameter, 2, 3));
        }
    }
}
