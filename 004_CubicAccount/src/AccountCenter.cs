using System;
using RootLib;
using RootLib.Log;
using Protocol;
using QUABETRO;
using Cubic.Connection;
using Traits;
using NorraBex.Service;
using Cubic.GlobalInfo;
using static Cubic.GlobalInfo.RequestCenter;
using QuadeRia.Common.DotNetExt;
using global::AQifDataSwitcher;
using Cubic.GlobalInfo.SubscribeCenter;

namespace Cubic.Account
{
    /// <summary>
    /// Wraps a raw business message received for an account.
    /// </summary>
    public class AccountRTSEventArgs : EventArgs
    {
        public IBusinessMessage Message { get; private set; }

        internal AccountRTSEventArgs(IBusinessMessage message)
        {
            this.Message = message;
        }
    }

    /// <summary>
    /// Carries the account whose status changed.
    /// </summary>
    public class AccountStatusChangedArgs : EventArgs
    {
        /// <summary>
        /// 新的账户
        /// </summary>
        public AccountInfo NewAccount { get; private set; }

        internal AccountStatusChangedArgs(AccountInfo acct)
        {
            this.NewAccount = acct;
        }
    }
}
