/*
 * An assembly attribute whose construction runs the message manager's initialization.
 */
using System;

[AttributeUsage(AttributeTargets.Assembly)]
class MessageInitializeAttribute : Attribute
{
    public MessageInitializeAttribute()
    {
        global::Protocol.MessageManager.Initialize();
    }
}
