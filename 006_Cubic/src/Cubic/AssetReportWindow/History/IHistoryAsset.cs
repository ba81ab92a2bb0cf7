/*
 * Contract for one account's history view. It runs a date-range query directly or with a callback
 * receiving the asset, exposes positions, summaries and a selected summary, and exports tables to
 * an Excel path.
 */
using Cubic.Account;
using Cubic.AssetReportWindow.Core;
using System;
using System.Collections.Generic;
namespace Cubic.AssetReportWindow.History
{
	public interface IHistoryAsset
	{
		AccountTypeInfo TypeInfo
		{
			get;
		}
		AccountInfo Account
		{
			get;
		}
		IEnumerable<IPosition> Positions
		{
			get;
		}
		IEnumerable<HistoryAssetSummary> Summaries
		{
			get;
		}
		HistoryAssetSummary SelectedSummary
		{
			get;
			set;
		}
		void Query(DateTime begin, DateTime end);
		void QueryAsync(DateTime begin, DateTime end, Action<IHistoryAsset> callback);
		void GetCurrentExportTable(string excelpath);
		void GetAllExportTable(string excelpath);
	}
}
