/*
 * Contract for a message bus. Recipients register typed handlers, which can be filtered by a token
 * or widened to derived message types. Senders broadcast a message, optionally with a token or a
 * second type argument. The Unregister overloads remove handlers by recipient, message type, token
 * or action.
 */
namespace Mgmt.Utilities.Messaging
{
    using System;

    public interface IMessenger
    {
        // Methods
        void Register<TMessage>(object recipient, Action<TMessage> action);
        void Register<TMessage>(object recipient, object token, Action<TMessage> action);
        void Register<TMessage>(object recipient, object token, bool receiveDerivedMessagesToo, Action<TMessage> action);
        void Register<TMessage>(object recipient, bool receiveDerivedMessagesToo, Action<TMessage> action);
        void Send<TMessage>(TMessage message);
        void Send<TMessage, TTarget>(TMessage message);
        void Send<TMessage>(TMessage message, object token);
        void Unregister(object recipient);
        void Unregister<TMessage>(object recipient);
        void Unregister<TMessage>(object recipient, object token);
        void Unregister<TMessage>(object recipient, Action<TMessage> action);
        void Unregister<TMessage>(object recipient, object token, Action<TMessage> action);
    }
}
