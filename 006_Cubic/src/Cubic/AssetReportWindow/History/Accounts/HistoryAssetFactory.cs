/*
 * Picks the history account class from an account's AcctAttribute character: 'S', 'C' and 'F' map
 * to SAccount, CAccount and FAccount.
 */
using Cubic.Account;
using Cubic.AssetReportWindow.History.Accounts.Credit;
using Cubic.AssetReportWindow.History.Accounts.Future;
using Cubic.AssetReportWindow.History.Accounts.Stock;
using System;
using System.Collections.Generic;
namespace Cubic.AssetReportWindow.History.Accounts
{
	internal sealed class HistoryAssetFactory
	{
		/// <summary>
		/// Each builder casts with as, so an AccountInfo of the wrong subtype reaches the
		/// constructor as null.
		/// </summary>
		private static readonly Dictionary<char, Func<AccountInfo, IHistoryAsset>> BuilderMap = new Dictionary<char, Func<AccountInfo, IHistoryAsset>>
		{
			{
				'S',
				(AccountInfo x) => new SAccount(x as SAccountInfo)
			},
			{
				'C',
				(AccountInfo x) => new CAccount(x as CAccountInfo)
			},
			{
				'F',
				(AccountInfo x) => new FAccount(x as FAccountInfo)
			}
		};
		internal IHistoryAsset CreateAccount(AccountInfo acct)
		{
			IHistoryAsset result;
			// A null account, an account whose IsLoginCheck is false, and an unmapped attribute
			// all give null.
			if (acct == null || !acct.IsLoginCheck)
			{
				result = null;
			}
			else
			{
				Func<AccountInfo, IHistoryAsset> func;
				if (HistoryAssetFactory.BuilderMap.TryGetValue(acct.AcctAttribute, out func))
				{
					result = func(acct);
				}
				else
				{
					result = null;
				}
			}
			return result;
		}
	}
}
