/*
 * Supplies the current time through Now; the default implementation returns local system time from
 * DateTime.Now.
 */
namespace StrategyTrade.Interfaces
{
    using System;

    public abstract class DateTimeBase
    {
        protected DateTimeBase()
        {
        }

        public abstract DateTime Now { get; }
    }

    internal class DefaultDateTime : DateTimeBase
    {
        public override DateTime Now
        {
            get
            {
                return DateTime.Now;
            }
        }
    }
}
