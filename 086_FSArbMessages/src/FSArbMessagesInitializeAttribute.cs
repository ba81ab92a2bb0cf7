/*
 * When this assembly attribute is instantiated, for example when read through reflection, it
 * triggers FSArbMessages registration.
 */
using System;

[AttributeUsage(AttributeTargets.Assembly)]
internal class FSArbMessagesInitializeAttribute : Attribute
{
    public FSArbMessagesInitializeAttribute()
    {
        FSArbMessages.MessageManager.Initialize();
    }
}
