/*
 * Assembly attribute whose constructor calls TagManager.Initialize, which forces the tag tables'
 * static setup to run.
 */
using System;
using System.Diagnostics;

[AttributeUsage(AttributeTargets.Assembly)]
[DebuggerNonUserCode]
internal sealed class DictAssemblyInitializeAttribute : Attribute
{
    public DictAssemblyInitializeAttribute()
    {
        QUABETRO.TagManager.Initialize();
    }
}
