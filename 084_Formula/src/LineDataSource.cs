/*
 * Holds line data in a dictionary keyed by bar number, along with the stock's name, id, exchange,
 * period and ex-dividend settings. Its Tick and Updated events attach and detach handlers without
 * a lock. Each one reads the current delegate, combines or removes the handler, and writes the
 * result back with CompareExchange, retrying if another thread changed the field in between.
 * RealCount is the dictionary's count, and Dispose clears the entries. ExdividendInfo holds the
 * figures of one ex-dividend event, settable only inside the assembly.
 */
using System;
using System.Collections.Generic;

namespace Formula
{
	[System.Diagnostics.DebuggerNonUserCode]
	public class LineDataSourceEventArgs : EventArgs
	{
		public ILineDataSource DataSource { get; private set; }

		[System.Diagnostics.DebuggerStepThrough]
		public LineDataSourceEventArgs(ILineDataSource dataSource)
		{
			DataSource = dataSource;
		}
	}

	public class LineDataSource : Dictionary<int, LineData>, ILineDataSource
	{
		/// <summary>
		/// Backing delegates for the events; they change only through the CompareExchange loops
		/// below.
		/// </summary>
		Action<ILineDataSource, bool> _Tick;
		Action<ILineDataSource> _Updated;

		public string StkName { get; set; }
		public string StkID { get; set; }
		public string ExchID { get; set; }
		public Formula.Period Period { get; set; }
		public int PeriodN { get; set; }

		public int LeftShiftCount { get; set; }

		public event Action<ILineDataSource, bool> Tick
		{
			add
			{
				Action<ILineDataSource, bool> initValue = _Tick,
					newValue = null,
					comparand = null;

				do
				{
					comparand = initValue;
					newValue = (Action<ILineDataSource, bool>)Delegate.Combine(comparand, value);
					// The write succeeds only if _Tick still equals comparand. The call returns
					// the value it found, so any difference means another thread got in first, and
					// the loop retries with that newer delegate.
					initValue = System.Threading.Interlocked.CompareExchange(ref _Tick, newValue, comparand);
				}
				while (initValue != comparand);
			}
			remove
			{
				Action<ILineDataSource, bool> initValue = _Tick,
					newValue = null,
					comparand = null;

				do
				{
					comparand = initValue;
					// Delegate.Remove drops the last occurrence of the handler; removing one that
					// is not attached leaves the list unchanged.
					newValue = (Action<ILineDataSource, bool>)Delegate.Remove(comparand, value);
					initValue = System.Threading.Interlocked.CompareExchange(ref _Tick, newValue, comparand);
				}
				while (initValue != comparand);
			}
		}

		public event Action<ILineDataSource> Updated
		{
			add
			{
				Action<ILineDataSource> initValue = _Updated,
					newValue = null,
					comparand = null;

				do
				{
					comparand = initValue;
					// Same retry pattern as Tick, for the Updated handler list.
					newValue = (Action<ILineDataSource>)Delegate.Combine(comparand, value);
					initValue = System.Threading.Interlocked.CompareExchange(ref _Updated, newValue, comparand);
				}
				while (initValue != comparand);
			}
			remove
			{
				Action<ILineDataSource> initValue = _Updated,
					newValue = null,
					comparand = null;

				do
				{
					comparand = initValue;
					newValue = (Action<ILineDataSource>)Delegate.Remove(comparand, value);
					initValue = System.Threading.Interlocked.CompareExchange(ref _Updated, newValue, comparand);
				}
				while (initValue != comparand);
			}
		}

		public int RealCount
		{
			get
			{
				return Count;
			}
		}

		public void Dispose()
		{
			// Only the entries are cleared; the identity fields and event handlers stay as they
			// are.
			Clear();
		}

		public ExdividendType ExType { get; set; }
		public List<ExdividendInfo> ExdividendInfos { get; set; }

		public LineDataSource()
		{
			// Ex-dividend mode defaults to Dividend; ExdividendInfos stays null until it is
			// assigned.
			this.ExType = ExdividendType.Dividend;
		}
	}


	public class ExdividendInfo
	{
		/// <summary>
		/// Arguments are stored unchanged, with no validation.
		/// </summary>
		public ExdividendInfo(char exchId, string stkId, DateTime exdate, Double bonusStkRatio, Double convertStkRatio, Double cashRatio, Double addIssueRatio, Double addIssuePrice, Double rationedStkRatio, Double rationedStkPrice, string exType)
		{
			ExchId = exchId;
			StkId = stkId;
			ExDate = exdate;
			BonusStkRatio = bonusStkRatio;
			ConvertStkRatio = convertStkRatio;
			CashRatio = cashRatio;
			AddIssueRatio = addIssueRatio;
			AddIssuePrice = addIssuePrice;
			RationedStkRatio = rationedStkRatio;
			RationedStkPrice = rationedStkPrice;
			ExType = exType;
		}

		public Char ExchId { get; internal set; }
		public String StkId { get; internal set; }
		public DateTime ExDate { get; internal set; }
		public Double BonusStkRatio { get; internal set; }
		public Double ConvertStkRatio { get; internal set; }
		public Double CashRatio { get; internal set; }
		public Double AddIssueRatio { get; internal set; }
		public Double AddIssuePrice { get; internal set; }
		public Double RationedStkRatio { get; internal set; }
		public Double RationedStkPrice { get; internal set; }
		public String ExType { get; internal set; }
	}
}
