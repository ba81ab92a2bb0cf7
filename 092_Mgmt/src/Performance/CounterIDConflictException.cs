/*
 * ApplicationException subclass that only forwards its message to the base.
 */
using System;

namespace Performance
{
    public class CounterIDConflictException : ApplicationException
    {
        public CounterIDConflictException(string message) : base(message) { }
    }
}
