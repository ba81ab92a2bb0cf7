/*
 * Single Refresh call shared by assets, positions and position records.
 */
namespace Cubic.AssetReportWindow.Current.Asset
{
	public interface IRefresh
	{
		void Refresh();
	}
}
