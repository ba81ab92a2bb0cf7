/*
 * Declares an option history summary class that has no members.
 */
namespace Cubic.AssetReportWindow.History.Accounts.Option
{
	internal class OHistoryAssetSummary
	{
	}
}
