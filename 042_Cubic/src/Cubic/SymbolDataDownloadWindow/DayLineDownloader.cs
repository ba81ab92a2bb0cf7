/*
 * Downloads daily bars for a chosen date range and set of symbols and stores them locally. The
 * constructor reads the last downloaded range from a small binary file to propose the next range,
 * then lists the symbols whose exchange ID is '0' or '1', all selected. Download copies the
 * selected symbols on the dispatcher thread, then requests and saves bars one symbol at a time,
 * reporting progress and honouring cancellation. The stored range is rewritten only after every
 * symbol finishes. VerifyData checks the dates and the list, showing a message box on failure;
 * properties raise PropertyChanged for binding.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.IO;
using System.Windows;

using QuadeRia.Common;
using QuadeRia.Common.Utils;
using QuadeRia.Common.Helpers;
using Cubic.Connection;
using Cubic.Quotation;
using Protocol;
using QHDAP;

namespace Cubic.SymbolDataDownloadWindow
{
	public sealed class DayLineDownloader : IDownload, INotifyPropertyChanged
	{
		private readonly ObservableCollection<SymbolItem> symbols = new ObservableCollection<SymbolItem>();

		public DateTime BeginDate
		{
			get { return this.beginDate; }
			set { this.beginDate = value; this.OnPropertyChanged("BeginDate"); }
		}
		private DateTime beginDate;

		public DateTime EndDate
		{
			get { return this.endDate; }
			set { this.endDate = value; this.OnPropertyChanged("EndDate"); }
		}
		private DateTime endDate;

		public ObservableCollection<SymbolItem> Symbols
		{
			get { return this.symbols; }
		}

		/// <summary>
		/// True rebuilds the full list with every item selected; false empties it.
		/// </summary>
		public bool IsAll
		{
			get { return this.isAll; }
			set
			{
				this.isAll = value;
				if (value)
				{
					this.InitSymbols();
				}
				else
				{
					this.Symbols.Clear();
				}
				this.OnPropertyChanged("IsAll");
			}
		}
		private bool isAll = true;

		public bool IsSelect
		{
			get { return this.isSelect; }
			set { this.isSelect = value; this.OnPropertyChanged("IsSelect"); }
		}
		private bool isSelect;

		/// <summary>
		/// Pushes the value onto every listed item's IsSelect.
		/// </summary>
		public bool AllSelect
		{
			get { return this.allSelect; }
			set
			{ 
				this.allSelect = value;
				foreach (var item in this.Symbols)
				{
					item.IsSelect = value;
				}
				this.OnPropertyChanged("AllSelect");
			}
		}
		private bool allSelect = true;

		/// <summary>
		/// If the stored range ends on the 10th and today is the 15th, this proposes the 11th to
		/// the 15th; with no file, or a range already reaching today, both dates are today.
		/// </summary>
		internal DayLineDownloader()
		{
			var range = GetDayLineDate();
			if (range != null && range.Item2 < DateTime.Now.Date)
			{
				this.BeginDate = range.Item2.AddDays(1);
				this.EndDate = DateTime.Now.Date;
			}
			else
			{
				this.BeginDate = this.EndDate = DateTime.Now.Date;
			}

			this.InitSymbols();
		}

		private void InitSymbols()
		{
			this.Symbols.Clear();
			// The list is empty at this point, so this only sets the flag and notifies; the items
			// added below start selected to match.
			this.AllSelect = true;
			var source = from x in QuotationCenter.QuotCenter.AllSymbols
						 where x.ExchID == '0' || x.ExchID == '1'
						 orderby x.SymbolType, x.ServerCode
						 select x;
			foreach (var item in source)
			{
				this.Symbols.Add(new SymbolItem(this) { IsSelect = true, Symbol = item });
			}
		}

		public bool Download(CancellationTokenSource TaskToken, Action<double> UpdateProcessingPercentage)
		{
			List<SymbolBase> tasksymbols = null;
			// The selection is read on the dispatcher's thread into a plain list, and the loop
			// below works on that copy rather than on the bound collection.
			CommonDispatcher.Dispatcher.Invoke(new Action(() =>
				{
					tasksymbols = (from x in this.Symbols where x.IsSelect select x.Symbol).ToList();
				}));
			var count = tasksymbols.Count;
			using (var time = new ProcessTime(string.Format("下载{0}只日线", count), false, 0))
			{
				var index = 0;
				foreach (var foo in tasksymbols)
				{
					// Returning here skips SetDayLineDate, so the stored range stays as it was
					// even though symbols already processed have been saved.
					if (TaskToken != null && TaskToken.Token.IsCancellationRequested) return false;
					var items = DownloadDayLine(foo, this.BeginDate, this.EndDate);
					SaveDayLine(foo, items);
					++index;
					// With 12 symbols, the third finished reports 3 / 12 = 0.25; with none
					// selected the loop never runs.
					if (UpdateProcessingPercentage != null) UpdateProcessingPercentage((double)index / count);
				}
			}
			SetDayLineDate(this.BeginDate, this.EndDate);
			return true;
		}

		public bool VerifyData()
		{
			if (this.BeginDate < new DateTime(1990, 12, 19))
			{
				MessageBox.Show("开始日期不能早于1990年12月19日！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
				return false;
			}
			if (this.BeginDate > this.EndDate)
			{
				MessageBox.Show("开始日期不能晚于结束日期！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
				return false;
			}
			if (this.EndDate > DateTime.Now.Date)
			{
				MessageBox.Show("结束日期不能晚于当前日期！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
				return false;
			}
			// This counts every listed symbol, not only the selected ones.
			if (this.Symbols.Count == 0)
			{
				MessageBox.Show("请选择需要下载日线的商品！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
				return false;
			}
			return true;
		}

		/// <summary>
		/// The file holds two Int32 dates, begin then end, decoded by DateTimeHelper.ToDate; null
		/// means no file yet.
		/// </summary>
		internal static Tuple<DateTime, DateTime> GetDayLineDate()
		{
			Tuple<DateTime, DateTime> range = null;
			var datfile = Path.Combine(DataHelper.DataPath, "DayLine.dat");
			if (!File.Exists(datfile)) return range;
			using (var memStream = new FileStream(datfile, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				using (var reader = new BinaryReader(memStream))
				{
					var begin = DateTimeHelper.ToDate(reader.ReadInt32());
					var end = DateTimeHelper.ToDate(reader.ReadInt32());
					range = new Tuple<DateTime, DateTime>(begin, end);
				}
			}
			return range;
		}

		internal static bool SetDayLineDate(DateTime begin, DateTime end)
		{
			var ret = false;
			// A reversed range writes nothing.
			if (begin > end) return ret;
			var datfile = Path.Combine(DataHelper.DataPath, "DayLine.dat");
			// OpenOrCreate without truncation overwrites the first eight bytes in place.
			using (var memStream = new FileStream(datfile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read))
			{
				using (var writer = new BinaryWriter(memStream))
				{
					writer.Write(DateTimeHelper.DateToInt(begin));
					writer.Write(DateTimeHelper.DateToInt(end));
				}
			}
			return ret;
		}

		/// <summary>
		/// Null symbol gives null; otherwise the list may be empty when the answer or its bar group
		/// is null, so a failed request looks like a range with no bars.
		/// </summary>
		internal static List<DayLineItem> DownloadDayLine(SymbolBase symbol, DateTime begin, DateTime end)
		{
			if (symbol == null) return null;
			var items = new List<DayLineItem>();
			var req = new MKTGetKDataREQ();
			req.QuotationSource = symbol.Market.Code;
			req.StkID = symbol.ServerCode;
			// Same request shape is kept for every symbol; only market, code and dates vary.
			req.ActionFlag = '\u0002';
			req.BeginDate = DataHelper.DateTimeToDate(begin);
			req.EndDate = DataHelper.DateTimeToDate(end);
			var ans = ConnectionHelper.Request<MKTGetKDataANS>(ConnectionCenter.ConnCenter, symbol.Market.ConnectionService, req, Cubic.Connection.Timeout.Short);
			if (ans != null && ans.KDataDetail2Group != null)
			{
				foreach (var item in ans.KDataDetail2Group)
				{
					items.Add(new DayLineItem(DateTimeHelper.ToDate((int)item.KnockTime), (int)item.SequenceNo, item.OpenPrice, item.HighPrice, item.Lowprice, item.Closeprice, item.TotalVolume, item.TotalKnockAmt, item.knockAvgPrice));
				}
			}
			return items;
		}

		/// <summary>
		/// An empty list changes nothing but still returns true; only null arguments return false.
		/// </summary>
		internal static bool SaveDayLine(SymbolBase symbol, List<DayLineItem> items)
		{
			if (symbol == null || items == null) return false;
			if (items.Count > 0)
			{
				var range = DataHelper.KDataProxy.GetDayLineBeginAndEnd(symbol.ServerCode);
				// When the earliest new bar is after the last stored date, the bars are appended;
				// if they overlap, or nothing is stored yet, the full save path is taken instead.
				if (range != null && (from x in items select x.OccurTime).Min() > range.Item2)
				{
					DataHelper.KDataProxy.AddNewDayLine(symbol.ServerCode, items);
				}
				else
				{
					DataHelper.KDataProxy.SaveDayLine(symbol.ServerCode, items, true);
				}
			}
			return true;
		}

		#region INotifyPropertyChanged成员
		public event PropertyChangedEventHandler PropertyChanged;
		private void OnPropertyChanged(string name)
		{
			// The handler is copied first so a subscriber removed between the check and the call
			// cannot cause a null invocation.
			var handler = this.PropertyChanged;
			if (handler != null) handler(this, new PropertyChangedEventArgs(name));
		}
		#endregion
	}
}
