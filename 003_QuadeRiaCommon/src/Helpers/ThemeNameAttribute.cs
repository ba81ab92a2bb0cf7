using System;

namespace QuadeRia.Common.Helpers
{
    /// <summary>
    /// Names the theme that a theme assembly holds.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ThemeNameAttribute : Attribute
    {
        public ThemeNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
