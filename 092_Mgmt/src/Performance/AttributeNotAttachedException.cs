/*
 * ApplicationException subclass whose constructor only forwards the message to its base.
 */
using System;

namespace Performance
{
    public class AttributeNotAttachedException : ApplicationException
    {
        public AttributeNotAttachedException(string message) : base(message) { }
    }
}
