/*
 * Event data that names one asset, fixed when it is built.
 */
using System;

namespace Cubic.AssetReportWindow.Current.Asset
{
	public sealed class AssetUpdateArgs : EventArgs
	{
		public IAsset Asset { get; private set; }

		internal AssetUpdateArgs(IAsset asset)
		{
			Asset = asset;
		}
	}
}
