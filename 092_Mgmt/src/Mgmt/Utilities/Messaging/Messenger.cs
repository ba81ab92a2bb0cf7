/*
 * Routes messages to handlers registered per recipient, keyed by the message type given at
 * registration and an optional token. Register wraps each handler in a Registration whose Execute
 * casts the message back to the handler's type. Send filters a snapshot of the list by token,
 * recipient type and message type, then runs the handlers outside the lock. Unregister removes
 * matching entries, one lock on the list guards all three, and Default is one shared instance
 * while other instances keep separate lists.
 */
namespace Mgmt.Utilities.Messaging
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// 消息中心：消息按类型（及可选的 token）送到登记的接收者。不带 token 的 Send 只送给不带
    /// token 的登记；送出前先取登记的快照，处理中可注销。
    /// </summary>
    public class Messenger : IMessenger
    {
        private static readonly Messenger defaultMessenger = new Messenger();

        public static Messenger Default
        {
            get { return defaultMessenger; }
        }

        /// <summary>
        /// Holds strong references to every recipient and handler until a matching Unregister
        /// removes them.
        /// </summary>
        private readonly List<Registration> registrations = new List<Registration>();

        private class Registration : IExecuteWithObject
        {
            public object Recipient;
            public Type MessageType;
            public object Token;
            public bool ReceiveDerivedMessagesToo;
            public Delegate Action;
            /// <summary>
            /// The cast back to the registered TMessage holds because Send only picks registrations
            /// whose type equals the sent type or, when derived messages are accepted, is
            /// assignable from it.
            /// </summary>
            public Action<object> Execute;

            public void ExecuteWithObject(object parameter)
            {
                Execute(parameter);
            }
        }

        public void Register<TMessage>(object recipient, Action<TMessage> action)
        {
            Register(recipient, null, false, action);
        }

        public void Register<TMessage>(object recipient, object token, Action<TMessage> action)
        {
            Register(recipient, token, false, action);
        }

        public void Register<TMessage>(object recipient, bool receiveDerivedMessagesToo, Action<TMessage> action)
        {
            Register(recipient, null, receiveDerivedMessagesToo, action);
        }

        public void Register<TMessage>(object recipient, object token, bool receiveDerivedMessagesToo, Action<TMessage> action)
        {
            var registration = new Registration
            {
                Recipient = recipient,
                MessageType = typeof(TMessage),
                Token = token,
                ReceiveDerivedMessagesToo = receiveDerivedMessagesToo,
                Action = action,
                Execute = m => action((TMessage)m)
            };
            lock (registrations)
            {
                registrations.Add(registration);
            }
        }

        public void Send<TMessage>(TMessage message)
        {
            Send(message, null, r => true);
        }

        public void Send<TMessage, TTarget>(TMessage message)
        {
            Send(message, null, r => r.Recipient is TTarget);
        }

        public void Send<TMessage>(TMessage message, object token)
        {
            Send(message, token, r => true);
        }

        private void Send<TMessage>(TMessage message, object token, Func<Registration, bool> target)
        {
            Registration[] receivers;
            lock (registrations)
            {
                // Tokens compare by Equals, so a tokenless Send (token null) reaches only
                // tokenless registrations. Matching uses the static TMessage, not the runtime
                // type: Send<object>("x") reaches a Register<object> handler but not a
                // Register<string> one, while a Register<object> handler with
                // receiveDerivedMessagesToo also gets Send<string>.
                receivers = registrations.Where(r => Equals(r.Token, token) && target(r)
                    && (r.MessageType == typeof(TMessage) || (r.ReceiveDerivedMessagesToo && r.MessageType.IsAssignableFrom(typeof(TMessage)))))
                    .ToArray();
            }
            // Handlers run after the lock is released and over a copied array, so they can
            // register or unregister without altering the list being read; a registration removed
            // during dispatch still gets this message because it is already in the snapshot.
            foreach (var receiver in receivers)
            {
                receiver.ExecuteWithObject(message);
            }
        }

        public void Unregister(object recipient)
        {
            // Recipients match by reference through object ==, while tokens and actions in the
            // overloads below match by Equals.
            Unregister(r => r.Recipient == recipient);
        }

        public void Unregister<TMessage>(object recipient)
        {
            Unregister(r => r.Recipient == recipient && r.MessageType == typeof(TMessage));
        }

        public void Unregister<TMessage>(object recipient, object token)
        {
            Unregister(r => r.Recipient == recipient && r.MessageType == typeof(TMessage) && Equals(r.Token, token));
        }

        public void Unregister<TMessage>(object recipient, Action<TMessage> action)
        {
            // A delegate equals another with the same target and method, so removal needs the same
            // handler that was registered.
            Unregister(r => r.Recipient == recipient && r.MessageType == typeof(TMessage) && Equals(r.Action, action));
        }

        public void Unregister<TMessage>(object recipient, object token, Action<TMessage> action)
        {
            Unregister(r => r.Recipient == recipient && r.MessageType == typeof(TMessage) && Equals(r.Token, token) && Equals(r.Action, action));
        }

        private void Unregister(Predicate<Registration> match)
        {
            lock (registrations)
            {
                registrations.RemoveAll(match);
            }
        }
    }
}
