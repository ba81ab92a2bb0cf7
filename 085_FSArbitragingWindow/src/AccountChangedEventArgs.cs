/*
 * Event data that pairs an FSArbAccount with a single character for the kind of change; both are
 * set once in the constructor and are read-only outside the class.
 */
namespace FSArbitragingWindow
{
    using System;

    internal class AccountChangedEventArgs : EventArgs
    {
        internal AccountChangedEventArgs(FSArbAccount account, char changedtype)
        {
            this.Account = account;
            this.ChangedType = changedtype;
        }

        internal FSArbAccount Account { get; private set; }

        internal char ChangedType { get; private set; }
    }
}
