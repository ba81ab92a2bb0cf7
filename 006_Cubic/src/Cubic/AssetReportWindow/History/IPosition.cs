/*
 * Contract for one kind of history position: its records, the symbols seen, a date and symbol
 * filter, and exports of the current records or of all records as a Table.
 */
using Cubic.AssetReportWindow.Core;
using Cubic.AssetReportWindow.History.Quotation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace Cubic.AssetReportWindow.History
{
	public interface IPosition
	{
		DateTime? FilterDate
		{
			get;
			set;
		}
		string FilterSymbolID
		{
			get;
			set;
		}
		string PositionTypeName
		{
			get;
		}
		IEnumerable<HistoryPositionRecordBase> Records
		{
			get;
		}
		ObservableCollection<SymbolItem> AllSymbols
		{
			get;
		}
		void Filter(DateTime? date, string servercode);
		Table GetCurrentExportTable();
		Table GetAllExportTable();
	}
}
