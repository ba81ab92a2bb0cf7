/*
 * Marks ICommand properties as hotkey actions and holds the parameter types their arguments are
 * converted to.
 */
using System;

namespace Cubic.Wizard
{
    /// <summary>
    /// 快捷键属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class HotkeyActionAttribute : Attribute
    {
        public Type[] Types { get; set; }
        public HotkeyActionAttribute(params Type[] types)
        {
            Types = types;
        }
    }
}
