/*
 * Contracts for the live asset view. An account exposes its totals, an auto-sorted collection of
 * positions and an update event. Each position exposes its records and a summary, and all three
 * levels can be told to refresh through IRefresh.
 */
using QuadeRia.Common.Collections.ObjectModel;
using Cubic.Account;
using Cubic.AssetReportWindow.Core;
using Cubic.AssetReportWindow.Current.Position;
using System;
using System.Collections.Generic;
namespace Cubic.AssetReportWindow.Current.Asset
{
	public interface IAsset : IRefresh
	{
		AccountTypeInfo TypeInfo
		{
			get;
		}
		AccountInfo Account
		{
			get;
		}
		double TotalAsset
		{
			get;
		}
		double UsableAmt
		{
			get;
		}
		double TradeFrozenAmt
		{
			get;
		}
		double CapitalRatio
		{
			get;
		}
		AutoSortedObservableCollection<IPosition> Positions
		{
			get;
		}
		PositionExportData GetExportData();
		void Dispose();
		event EventHandler<AssetUpdateArgs> AssetUpdate;
	}
	/// <summary>
	/// Implementing IComparable lets the auto-sorted Positions collection put positions in order.
	/// </summary>
	public interface IPosition : IComparable<IPosition>, IRefresh
	{
		IEnumerable<IPositionRecord> Records
		{
			get;
		}
		PositionSummary Summary
		{
			get;
		}
		string GetPositionTypeName();
		Cubic.AssetReportWindow.Core.Table GetExportTable();
	}
	public interface IPositionRecord : IRefresh
	{
		Cubic.Account.Position.PositionRecordBase Record
		{
			get;
		}
	}
}
