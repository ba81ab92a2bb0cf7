/*
 * Attribute for classes or properties naming an auto-trigger and its direction. The single
 * constructor argument sets both TriggerName and PropertyName, and the mode defaults to TwoWay.
 */
using System;
namespace Cubic.Wizard
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class AutoTriggerAttribute : Attribute
    {
        public String TriggerName { get; set; }
        public String PropertyName { get; set; }
        public AutoTriggerMode Mode { get; set; }

        public AutoTriggerAttribute(String name = "", AutoTriggerMode mode = AutoTriggerMode.TwoWay)
        {
            TriggerName = name;
            PropertyName = name;
            Mode = mode;
        }
    }
}
