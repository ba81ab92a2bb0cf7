/*
 * Marks an assembly with the developer ID that DeveloperManager uses to find its licence file.
 */
using System;

namespace DM
{
    [AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = false)]
    public sealed class RWDeveloperIDAttribute : System.Attribute
    {
        public RWDeveloperIDAttribute(String devid)
        {
            DeveloperID = devid;
        }

        public String DeveloperID { get; private set; }
    }
}
