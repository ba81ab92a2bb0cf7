using System;
using System.Diagnostics;
using Mgmt.Models;

namespace Performance
{
    /// <summary>
    /// The group of counters
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CounterCategoryAttribute : Attribute
    {
        /// <summary>
        /// isCustomCounter defaults to true; pass false for Windows built-in categories, whose
        /// counters are then opened read-only.
        /// </summary>
        public CounterCategoryAttribute(string name, string help, PerformanceCounterCategoryType type, ServerType targetServerType, bool isCustomCounter = true)
        {
            Name = name;
            Help = help;
            Type = type;
            TargetServerType = targetServerType;
            IsCustomCounter = isCustomCounter;
        }

        public string Name { get; set; }

        public string Help { get; set; }

        public PerformanceCounterCategoryType Type { get; set; }

        /// <summary>
        /// If this counter is a Windows built-in counter, then the target server type must be explicitly specified
        /// </summary>
        public ServerType TargetServerType { get; set; }

        public bool IsCustomCounter { get; set; }
    }
}
