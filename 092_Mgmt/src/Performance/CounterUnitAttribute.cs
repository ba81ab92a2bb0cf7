/*
 * Marks a field of a counter class as one counter, giving the name, help text and counter type
 * that CounterContainer uses to create and open it. Each field allows at most one.
 */
using System;
using System.Diagnostics;

namespace Performance
{
    /// <summary>
    /// The attribute is applied certain counter
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class CounterUnitAttribute : Attribute
    {
        /// <summary>
        /// ID and DisplayName are stored, but CounterContainer reads neither of them.
        /// </summary>
        public CounterUnitAttribute(string name, string help, PerformanceCounterType type, int id, string displayName = null)
        {
            Name = name;
            Help = help;
            Type = type;
            ID = id;
            DisplayName = displayName;
        }

        public int ID { get; set; }

        public string Help { get; set; }

        public string Name { get; set; }
        public string DisplayName { get; set; }

        public PerformanceCounterType Type { get; set; }
    }
}
