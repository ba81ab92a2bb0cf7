/*
 * Caches one history asset per account. The asset is created through HistoryAssetFactory on the
 * first request, and later requests return the same object.
 */
using System.Collections.Generic;
using System.Linq;
using Cubic.Account;
using Cubic.AssetReportWindow.History;
using Cubic.AssetReportWindow.History.Accounts;
using QuadeRia.Common;

namespace Cubic.AssetReportWindow.Core
{
    class HistoryAssetManager
    {
        readonly HistoryAssetFactory Factory = new HistoryAssetFactory();
        readonly List<IHistoryAsset> Assets = new List<IHistoryAsset>();

        internal HistoryAssetManager()
        {
        }

        internal IHistoryAsset GetAsset(AccountInfo acct)
        {
            if (acct == null)
                return null;

            // Matches by reference, so two distinct AccountInfo objects for the same account get
            // separate assets. When the factory returns null, nothing is cached and the next call
            // tries again.
            var asset = this.Assets.FirstOrDefault(x => ReferenceEquals(x.Account, acct));
            if (asset == null)
            {
                asset = this.Factory.CreateAccount(acct);
                if (asset != null)
                    this.Assets.Add(asset);
            }
            return asset;
        }
    }
}
