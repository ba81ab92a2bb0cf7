using System;

namespace Cubic.Wizard
{
    /// <summary>
    /// Property-only marker; Visible defaults to true when no argument is given.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DesignVisibleAttribute : System.Attribute
    {
        public Boolean Visible { get; private set; }

        public DesignVisibleAttribute(Boolean visible = true)
        {
            Visible = visible;
        }
    }

}
