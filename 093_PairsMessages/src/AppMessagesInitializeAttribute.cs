/*
 * Constructing this assembly attribute calls the empty Initialize, which forces MessageManager's
 * static constructor and so registers the Pairs messages.
 */
using System;
using QUABETRO;
using Protocol;

[AttributeUsage(AttributeTargets.Assembly)]
class AppMessagesInitializeAttribute : Attribute
{
    public AppMessagesInitializeAttribute()
    {
        PairsMessages.MessageManager.Initialize();
    }
}
