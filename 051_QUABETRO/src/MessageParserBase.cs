/*
 * Dispatches decoded messages to handlers. Every public Crack overload ends in the four-argument
 * Crack, which switches on the header's message code. This base class only recognises code 0, the
 * dynamic message, and passes it to OnDynamicMessage and then to OnMessage. Any other code returns
 * false unless a derived class overrides Crack.
 */
using System;

namespace QUABETRO
{
    [System.Diagnostics.DebuggerNonUserCode]
    public abstract class MessageParserBase
    {
        public abstract void OnMessage(IMessage message);

        public virtual bool Crack(Header header, byte[] buff, int index, IMessage msg)
        {
            var code = (UInt32)header.MsgCode;
            switch (code)
            {
                case 0:
                    // An already decoded DynamicMessage is used as is. Otherwise the message is
                    // parsed from buff starting at index, and a non-positive read result means
                    // failure.
                    DynamicMessage dynMessage = msg as DynamicMessage;
                    if (dynMessage == null)
                    {
                        dynMessage = new DynamicMessage();
                        if (dynMessage.ReadFromBuffer(buff, index, false) <= 0)
                            return false;
                    }
                    OnDynamicMessage(dynMessage);
                    break;
                default:
                    return false;
            }
            return true;
        }

        public virtual bool Crack(Header header, byte[] buff, int index)
        {
            if (header == null || buff == null)
                return false;
            return Crack(header, buff, index, null);
        }

        public virtual bool Crack(IMessage message)
        {
            return Crack(null, message);
        }

        public virtual bool Crack(Header header, IMessage message)
        {
            if (header == null && message == null)
                return false;

            // When only the message is given, a header is built from its Code, so the switch still
            // sees the correct message code.
            if (header == null)
            {
                header = new Header();
                header.MsgCode = message.Code;
            }
            return Crack(header, null, 0, message);
        }

        public virtual bool Crack(Package pkg)
        {
            if (pkg == null)
                return false;
            return Crack(pkg.Header, pkg.Message);
        }

        public virtual void OnDynamicMessage(DynamicMessage message)
        {
            OnMessage(message);
        }
    }
}
