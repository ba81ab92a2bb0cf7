/*
 * Turns logged-in account data into the asset object that matches the account's attribute letter.
 */
using System;
using System.Collections.Generic;
using Cubic.Account;
using Cubic.AssetReportWindow.Current.Asset;

namespace Cubic.AssetReportWindow.Current.Accounts
{
    internal class AccountFactory
    {
        /// <summary>
        /// Keys are attribute letters; each builder casts to its own info type, so an info object
        /// of another type reaches the constructor as null.
        /// </summary>
        private static readonly Dictionary<char, Func<AccountInfo, IAsset>> BuilderMap =
            new Dictionary<char, Func<AccountInfo, IAsset>>()
            {
                { 'S', x => new Stock.SAccount(x as SAccountInfo) },
                { 'C', x => new Credit.CAccount(x as CAccountInfo) },
                { 'F', x => new Future.FAccount(x as FAccountInfo) },
                { 'O', x => new Option.OAccount(x as OAccountInfo) }
            };

        internal IAsset CreateAccount(AccountInfo acct)
        {
            // Accounts that are null or fail the login check get no asset object.
            if (acct == null || !acct.IsLoginCheck)
            {
                return null;
            }
            Func<AccountInfo, IAsset> builder;
            if (BuilderMap.TryGetValue(acct.AcctAttribute, out builder))
            {
                return builder(acct);
            }
            // An attribute letter with no builder, such as 'A', also yields null.
            return null;
        }
    }
}
