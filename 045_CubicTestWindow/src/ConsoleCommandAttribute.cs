/*
 * Marks a static method as a console command, giving its typed Command word and display
 * CommandName; at most one per method.
 */
using System;

namespace Cubic.TestWindow
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    class ConsoleCommandAttribute : Attribute
    {
        public string CommandName { get; set; }
        public string Command { get; set; }

    }
}
