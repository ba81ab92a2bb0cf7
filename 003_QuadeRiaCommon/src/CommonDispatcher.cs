/*
 * Wraps a WPF Dispatcher behind IDispatcher so callers can hand work to the main thread through
 * one static accessor. The Dispatcher property chooses the thread: the Application's dispatcher
 * when there is one, else the wrapper already cached, else the calling thread's. Every IDispatcher
 * method passes its arguments straight to the wrapped Dispatcher's matching Invoke or BeginInvoke.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace QuadeRia.Common
{
    /// <summary>
    /// A dispatcher that runs work on one thread.
    /// </summary>
    public interface IDispatcher
    {
        void Invoke(Action callback);
        void Invoke(Action callback, DispatcherPriority priority);
        object Invoke(Delegate method, params object[] args);
        object Invoke(Delegate method, DispatcherPriority priority, params object[] args);
        DispatcherOperation BeginInvoke(Delegate method, params object[] args);
        DispatcherOperation BeginInvoke(Delegate method, DispatcherPriority priority, params object[] args);
        DispatcherOperation BeginInvoke(DispatcherPriority priority, Delegate method);
    }

    /// <summary>
    /// The dispatcher of the program's main (UI) thread, for work that other threads hand to it.
    /// </summary>
    public class CommonDispatcher : IDispatcher
    {
        /// <summary>
        /// The one shared wrapper. Dispatcher replaces it when the chosen dispatcher changes, and
        /// references that callers took earlier keep the old one.
        /// </summary>
        private static CommonDispatcher current;

        private readonly System.Windows.Threading.Dispatcher dispatcher;

        private CommonDispatcher(System.Windows.Threading.Dispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        /// <summary>
        /// The main thread's dispatcher: the application's, or, before there is an application,
        /// that of the thread that asks first.
        /// </summary>
        public static IDispatcher Dispatcher
        {
            get
            {
                var app = Application.Current;
                // Before an Application exists, the first caller's thread is kept, so a second
                // thread gets that cached dispatcher instead of its own; once Application.Current
                // is set, its dispatcher takes over.
                var main = app != null ? app.Dispatcher
                    : current != null ? current.dispatcher : System.Windows.Threading.Dispatcher.CurrentDispatcher;
                // Comparing dispatchers, and not only testing for null, swaps the wrapper when an
                // Application appears after another thread's dispatcher was cached.
                if (current == null || current.dispatcher != main)
                {
                    current = new CommonDispatcher(main);
                }
                return current;
            }
        }

        /// <summary>
        /// True when the calling thread is the wrapped dispatcher's own thread.
        /// </summary>
        internal bool CheckAccess()
        {
            return dispatcher.CheckAccess();
        }

        public void Invoke(Action callback)
        {
            // Blocks the caller until the callback has run on the dispatcher's thread.
            dispatcher.Invoke(callback);
        }

        public void Invoke(Action callback, DispatcherPriority priority)
        {
            dispatcher.Invoke(callback, priority);
        }

        public object Invoke(Delegate method, params object[] args)
        {
            return dispatcher.Invoke(method, args);
        }

        public object Invoke(Delegate method, DispatcherPriority priority, params object[] args)
        {
            return dispatcher.Invoke(method, priority, args);
        }

        public DispatcherOperation BeginInvoke(Delegate method, params object[] args)
        {
            // Queues the call and returns at once; the returned DispatcherOperation can be waited
            // on or aborted.
            return dispatcher.BeginInvoke(method, args);
        }

        public DispatcherOperation BeginInvoke(Delegate method, DispatcherPriority priority, params object[] args)
        {
            return dispatcher.BeginInvoke(method, priority, args);
        }

        public DispatcherOperation BeginInvoke(DispatcherPriority priority, Delegate method)
        {
            return dispatcher.BeginInvoke(priority, method);
        }
    }
}
