/*
 * Attributes that sort SymbolField enum members into tick, bid/ask and base-info groups, each
 * carrying a type message string, plus event data that hands a single TickBase.TickItem to
 * handlers. Attributes compare by both concrete type and message.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Cubic.Quotation
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    internal abstract class SymbolFieldTypeAttribute : Attribute
    {
        internal string FieldTypeMessage { get; private set; }

        protected SymbolFieldTypeAttribute(string typemessage) {
            // A null message becomes empty, so FieldTypeMessage is never null and GetHashCode
            // cannot throw.
            this.FieldTypeMessage = typemessage ?? string.Empty;
        }

        public override bool Equals(object obj) {
            if(obj == null) return false;
            var fobj = (obj as SymbolFieldTypeAttribute);
            // Equality needs the same concrete attribute type as well as an ordinal match of the
            // messages. So TickField and BidAskField, both built with "03", are not equal.
            return fobj != null && GetType() == obj.GetType() && string.Equals(fobj.FieldTypeMessage, this.FieldTypeMessage, StringComparison.Ordinal);
        }

        public override int GetHashCode() {
            // Only the message is hashed, which matches Equals, since equal attributes share a
            // message. Different types with the same message simply collide.
            return this.FieldTypeMessage.GetHashCode();
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    class TickFieldAttribute : SymbolFieldTypeAttribute
    {
        internal TickFieldAttribute() : base("03") { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    class BidAskFieldAttribute : SymbolFieldTypeAttribute
    {
        internal BidAskFieldAttribute() : base("03") { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    class BaseInfoFieldAttribute : SymbolFieldTypeAttribute
    {
        internal BaseInfoFieldAttribute() : base("") { }
    }

    public sealed class TickItemEventArgs : EventArgs
    {
        public readonly TickBase.TickItem Item;

        internal TickItemEventArgs(TickBase.TickItem item)
        {
            this.Item = item;
        }
    }
}
