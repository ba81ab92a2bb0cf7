/*
 * Event data that names an account and carries the IsOnlyQuotation flag exactly as the raiser
 * passes it.
 */
using System;

namespace Cubic.Account
{
    public sealed class AccountInfoUpdateArgs : EventArgs
    {
        public AccountInfo UpdateAccount { get; private set; }

        public bool IsOnlyQuotation { get; private set; }

        public AccountInfoUpdateArgs(AccountInfo acct, bool isOnlyQuotation)
        {
            this.UpdateAccount = acct;
            this.IsOnlyQuotation = isOnlyQuotation;
        }
    }
}
