/*
 * Keeps a chart's bar list (Items, keyed by bar sequence) in step with a live tick subscription
 * and with history bars fetched from the quotation server. Ticks from the subscription become
 * one-tick ChartItems in OnSymbolTick. They are buffered in BroadcastItems until the first history
 * load finishes, and after that go to AddTickData. AddTickData merges a tick into the last bar,
 * appends a new bar, fills skipped intervals with flat simulated bars, or reloads history through
 * GetKDatas when tick numbers jump. GetItemsFromResponse converts server answers, pads missing
 * bars, renumbers minute bars, writes them into Items, sets Initialized, replays buffered ticks
 * and then calls CheckChart. For Minute and coarser charts a one-shot timer runs CheckChart every
 * 10 seconds, so that simulated bars keep pace with the clock when no ticks arrive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;

using Cubic.Connection;

namespace Cubic.Quotation
{
	/// <summary>
	/// 中国市场线图类
	/// </summary>
	public class CNCharts : ChartBase
	{
		/// <summary>
		/// Only these two fields are subscribed, but OnSymbolTick also reads amount, average price,
		/// open position and settlement price from Symbol when it builds a bar.
		/// </summary>
		private static SymbolField[] ChartNeedFields = new[]
		{
			SymbolField.KnockPrice, SymbolField.KnockQty
		};

		internal CNCharts(SymbolBase Symbol, ChartParameter Parameter, List<ChartItem> Items)
			: base(Symbol, Parameter, Items)
		{
			// MinuteDays starts at the static maximum and grows by one each time CheckChart sees a
			// new trading day; GetKDatas and the minute renumbering in GetItemsFromResponse both
			// depend on it.
			MinuteDays = MaxMinuteDays;

			if(Parameter.ChartCategory < ChartCategory.Daily)
			{
				// BarsPerDay is the number of bars in one trading day: for 240 trading minutes,
				// Minute with param 5 gives 240*1/5 = 48, and Second with param 15 gives 240*60/15
				// = 960; Ceiling keeps a partial last bar.
				MinutesPerDay = Symbol.GetTotalMinutes();
				BarsPerDay = ((int)Math.Ceiling((double)MinutesPerDay * (Parameter.ChartCategory < ChartCategory.Minute ? 60 : 1) / (int)Parameter.CategoryParam));
			}

			// Subscribing happens before any history is loaded, so OnSymbolTick must buffer early
			// ticks until Initialized is set.
			SPTick = new SubscribeProxy();
			SPTick.Update = OnSymbolTick;
			SPTick.SubscribeAsync(Symbol, ChartNeedFields);
			if(Parameter.ChartCategory >= ChartCategory.Minute)
			{
				// The timer is one-shot, first due after 1 second; CheckTickTimer_Tick re-arms it
				// with 10 seconds in its finally block, so runs never overlap. Second charts sort
				// below Minute and get no timer.
				CheckTickTimer = new Timer(CheckTickTimer_Tick, null, 1000, System.Threading.Timeout.Infinite);
			}
		}

		/// <summary>
		/// 最大分钟天数
		/// </summary>
		public static int MaxMinuteDays = 16;

		/// <summary>
		/// Set to true only in GetItemsFromResponse's finally block; AddTickData clears it around
		/// each history reload so that ticks arriving meanwhile are buffered.
		/// </summary>
		private bool Initialized;
		private Timer CheckTickTimer;
		private SubscribeProxy SPTick;
		/// <summary>
		/// Holds ticks received before Initialized is set; drained and replayed in order by
		/// GetItemsFromResponse.
		/// </summary>
		private List<ChartItem> BroadcastItems = new List<ChartItem>();

		/// <summary>
		/// 当前日内最大Tick序号
		/// </summary>
		private int MaxTickSeqNo = -1;
		/// <summary>
		/// 当前日内分钟最大序号
		/// </summary>
		private int TodaySeqNo = -1;
		/// <summary>
		/// 所有分钟最大日期序号
		/// </summary>
		private int MaxSeqNo = -1;

		/// <summary>
		/// 当前内存中保存的分钟天数
		/// </summary>
		private int MinuteDays = 16;

		/// <summary>
		/// 收到行情推送
		/// </summary>
		private void OnSymbolTick(object sender, UpdateEventArgs e)
		{
			try
			{
				// A push without a trade time or with a zero price carries no trade, so no bar is
				// built from it.
				if(Symbol.KnockTime == null || Symbol.KnockPrice == 0)
				{
					return;
				}
				var time = Symbol.KnockTime.Value;
				var utcTime = Symbol.Dock(_Parameter, time);
				// All four prices are the traded price; the sequence is the tick number from
				// Symbol.TickSequence, which AddTickData compares with MaxTickSeqNo and then
				// replaces with a bar key.
				var newItem = new ChartItem(Symbol.TickSequence, utcTime, Symbol.KnockPrice, Symbol.KnockPrice, Symbol.KnockPrice, Symbol.KnockPrice, Symbol.KnockQty, Symbol.KnockAmt, Symbol.KnockAvgPrice, Symbol.OpenPosition, Symbol.SettlementPrice);

				// GetItemsFromResponse takes this same lock while it sets Initialized and drains
				// the buffer, so a tick is either buffered before the drain or processed after the
				// flag is set, never lost in between.
				lock(((ICollection)BroadcastItems).SyncRoot)
				{
					if(!Initialized)
					{
						BroadcastItems.Add(newItem);
						return;
					}
				}

				AddTickData(newItem);
			}
			catch(Exception)
			{
				// Failures during or after disposal are dropped; otherwise they reach the
				// subscription's caller.
				if(IsDisposed)
				{
					return;
				}
				throw;
			}
		}

		/// <summary>
		/// 校验线图及补充自然分钟
		/// </summary>
		private void CheckChart()
		{
			try
			{
				// Docking the market clock gives the bar time the current moment falls into, which
				// is compared with the latest bar below.
				var now = Symbol.Dock(_Parameter, Symbol.Market.Now);
				ChartItem latestItem = null;
				lock(((ICollection)Items).SyncRoot)
				{
					latestItem = Items.Count > 0 ? Items[Items.Keys.Max()] : null;
				}
				// The previous price is the fallback for simulated bars when no open price is
				// known yet.
				var customPrice = Symbol.GetPreviousPrice();
				// Empty chart: nothing is seeded before the first session opens; GetMarketTime
				// values are HHmm, so First()*100 is the opening time as HHmmss.
				if(latestItem == null)
				{
					var beginTime = DateTimeHelper.AddTime(Symbol.Market.TradeDay, Symbol.GetMarketTime().First() * 100);
					if(Symbol.Market.Now < beginTime)
					{
						return;
					}
					beginTime = Symbol.Dock(_Parameter, beginTime);
					TodaySeqNo = 0;
					MaxSeqNo = TodaySeqNo;
					MaxTickSeqNo = 0;
					var firstItem = new ChartItem(0, beginTime, customPrice, customPrice, customPrice, customPrice, 0, 0, customPrice, 0, 0) { DailySequence = 0, IsSimulated = true };

					AddTickData(firstItem);
					// The recursive call now finds the seeded bar and runs the same-day branch,
					// adding a second simulated bar at the current docked time.
					CheckChart();
					return;
				}

				// For daily and longer charts a simulated bar is added only when the latest bar's
				// docked period does not match the trade day exactly.
				if(Parameter.ChartCategory >= ChartCategory.Daily)
				{
					var time = Symbol.Dock(Parameter, latestItem.OccurTime);
					var tradeDay = Symbol.Dock(Parameter, Symbol.Market.TradeDay);
					// A weekly bar stamped on an earlier day of the current week docks to the same
					// period but is not stamped with the trade day; AddTickData then restamps that
					// bar instead of adding one.
					if(time < tradeDay || (time == tradeDay && latestItem.OccurTime != Symbol.Market.TradeDay))
					{
						var checkTime = DateTimeHelper.AddTime(Symbol.Market.TradeDay, Symbol.GetMarketTime().First() * 100);
						if(Symbol.Market.Now < checkTime)
						{
							return;
						}

						// Functions.Equal is used for the zero test so an unset open price falls
						// back to the previous price.
						var openPrice = Functions.Equal(Symbol.OpenPrice, 0) ? customPrice : Symbol.OpenPrice;
						var firstItem = new ChartItem(0, Symbol.Market.TradeDay, openPrice, openPrice, openPrice, openPrice, 0, 0, openPrice, 0, 0) { IsSimulated = true };

						AddTickData(firstItem);
					}
				}
				else if(latestItem.OccurTime.Date < Symbol.Market.TradeDay)
				{
					// A new trading day for an intraday chart: nothing happens before the open;
					// after it, the day counters move forward and an opening simulated bar is
					// added.
					var beginTime = DateTimeHelper.AddTime(Symbol.Market.TradeDay, Symbol.GetMarketTime().First() * 100);
					if(Symbol.Market.Now < beginTime)
					{
						return;
					}

					beginTime = Symbol.Dock(_Parameter, beginTime);
					// One more day is now held in memory; TodaySeqNo continues the day numbering
					// from the latest bar's day, and MaxTickSeqNo restarts at 0 for the new day's
					// tick numbers.
					MinuteDays++;
					TodaySeqNo = latestItem.DailySequence + 1;
					MaxSeqNo = TodaySeqNo;
					MaxTickSeqNo = 0;
					var openPrice = Functions.Equal(Symbol.OpenPrice, 0) ? customPrice : Symbol.OpenPrice;
					var firstItem = new ChartItem(0, beginTime, openPrice, openPrice, openPrice, openPrice, 0, 0, openPrice, 0, 0) { IsSimulated = true, DailySequence = TodaySeqNo };

					AddTickData(firstItem);
					CheckChart();
				}
				else if(latestItem.OccurTime.Date == Symbol.Market.TradeDay)
				{
					// After the last session closes, now is held at the docked closing time, so no
					// bars are simulated past the close.
					var tradeDayEndTime = DateTimeHelper.AddTime(Symbol.Market.TradeDay, Symbol.GetMarketTime().Last() * 100);
					tradeDayEndTime = Symbol.Dock(_Parameter, tradeDayEndTime);
					if(Symbol.Market.Now > tradeDayEndTime)
					{
						now = tradeDayEndTime;
					}
					if(now > latestItem.OccurTime)
					{
						// Counts today's real bars to choose the price of the padding bar.
						var count = 0;
						lock(((ICollection)Items).SyncRoot)
						{
							count = Items.Count(x => x.Value.DailySequence == TodaySeqNo && !x.Value.IsSimulated);
						}
						// With real trades today the padding bar repeats the last close; otherwise
						// it uses the open price, or the previous price if there is no open.
						var price = count > 0 ? latestItem.ClosePrice : (Functions.Equal(Symbol.OpenPrice, 0) ? customPrice : Symbol.OpenPrice);
						// Using MaxTickSeqNo as the sequence lets AddTickData accept this
						// simulated item, because it rejects simulated items only when their
						// sequence is below MaxTickSeqNo.
						var simulatedItem = new ChartItem(MaxTickSeqNo, now, price, price, price, price, 0, 0, latestItem.KnockAvgPrice, 0, latestItem.SettlementPrice)
						{
							IsSimulated = true,
							DailySequence = TodaySeqNo
						};

						AddTickData(simulatedItem);
					}
				}
			}
			catch(Exception ex)
			{
				if(!IsDisposed)
				{
					LogHelper.LogErrMsg(ex);
				}
			}
		}

		/// <summary>
		/// 加载数据Timer
		/// </summary>
		private void CheckTickTimer_Tick(object state)
		{
			try
			{
				// Skipped until the first history load has set Initialized, and after disposal.
				if(!Initialized || IsDisposed || CheckTickTimer == null)
				{
					return;
				}

				// Dispose tries to take this same lock before it disposes the timer, so a
				// CheckChart already running can finish first.
				lock(CheckTickTimer)
				{
					CheckChart();
				}
			}
			catch(Exception ex)
			{
				lock(this)
				{
					if(IsDisposed)
					{
						return;
					}
				}
				LogHelper.LogErrMsg(ex);
				throw;
			}
			finally
			{
				// Re-arming here, even after an exception, keeps the 10-second cycle going until
				// disposal.
				if(CheckTickTimer != null && !IsDisposed)
				{
					CheckTickTimer.Change(10000, System.Threading.Timeout.Infinite);
				}
			}
		}

		/// <summary>
		/// 追加分笔
		/// </summary>
		/// <param name="newItem"></param>
		/// <param name="notify"></param>
		private void AddTickData(ChartItem newItem, bool notify = true)
		{
			// The highest key is the newest bar; the snapshot is taken under the lock and used
			// without it below.
			var lastSeq = -1;
			var lastCI = (ChartItem)null;
			lock(((ICollection)Items).SyncRoot)
			{
				lastSeq = Items.Count > 0 ? Items.Keys.Max() : -1;
				lastCI = Items.Count > 0 ? Items[lastSeq] : null;
			}
			// A real tick with zero volume is kept only if it moves the price; with no previous
			// bar, or the same close, it is logged and dropped.
			if(newItem.Volume == 0 && !newItem.IsSimulated)
			{
				if(lastCI == null || ExDoubleHelper.Equality((ExDouble)(double)lastCI.ClosePrice, (ExDouble)(double)newItem.ClosePrice))
				{
					LogHelper.LogWarnMsg("收到一笔无效的Tick推送：{0} - {1}", Symbol.ServerCode, newItem.ToString());
					return;
				}
			}

			var changed = false;
			var changeOld = false;
			//如果分钟数据初始化失败，则不好Tick的数据和数据列表进行Hook
			switch(Parameter.ChartCategory)
			{
				// Periodic charts: a tick either opens a new period bar or updates the current
				// one.
				case ChartCategory.Daily:
				case ChartCategory.Weekly:
				case ChartCategory.Monthly:
				case ChartCategory.Quarterly:
				case ChartCategory.Yearly:
					{
						// No bars yet: history is loaded synchronously with Initialized cleared,
						// so pushes arriving during the load are buffered.
						if(lastCI == null)
						{
							Initialized = false;
							try
							{
								if(!GetKDatas(-1, -(int)Parameter.PageSize))
								{
									return;
								}
							}
							catch(Exception)
							{
								// Initialized is restored before rethrowing, so later ticks are
								// not buffered forever after a failed load.
								Initialized = true;
								throw;
							}

							lock(((ICollection)Items).SyncRoot)
							{
								lastCI = Items.Count > 0 ? Items[Items.Keys.Max()] : null;
							}

							if(lastCI == null)
							{
								return;
							}
							changed = Items.Count > 0;
							if(Items.Count > 0)
							{
								//当历史数据发送发生变化后，通知用户
								RaiseUpdatedEvent();
							}
						}
						// Comparing docked times decides whether the tick falls in a later period
						// than the last bar or in the same one.
						var itemTime = Symbol.Dock(Parameter, newItem.OccurTime);
						var lastTime = Symbol.Dock(Parameter, lastCI.OccurTime);
						// A later period gets a new bar keyed one above the last bar and stamped
						// with the trade day instead of the tick time.
						if(itemTime > lastTime)
						{
							newItem.OccurTime = Symbol.Market.TradeDay;
							newItem.Sequence = lastCI.Sequence + 1;
							lock(((ICollection)Items).SyncRoot)
							{
								Items[newItem.Sequence] = newItem;
							}
							changed = true;
						}
						else if(lastTime == itemTime)
						{
							// The current period bar is restamped with the trade day, so
							// CheckChart's exact-date test stops treating it as stale.
							if(lastCI.OccurTime != Symbol.Market.TradeDay)
							{
								lastCI.OccurTime = Symbol.Market.TradeDay;
								changeOld = true;
							}
							// A simulated placeholder is overwritten by the first real tick of the
							// period.
							if(lastCI.IsSimulated)
							{
								lastCI.OpenPrice = newItem.OpenPrice;
								lastCI.HighPrice = newItem.HighPrice;
								lastCI.LowPrice = newItem.LowPrice;
								lastCI.ClosePrice = newItem.ClosePrice;
								lastCI.IsSimulated = newItem.IsSimulated;
								changeOld = true;
							}
							else if(!newItem.IsSimulated)
							{
								// A real tick extends high and low, sets the close and adds volume
								// and amount; a simulated item landing on a real bar changes
								// nothing.
								if(newItem.HighPrice > lastCI.HighPrice)
								{
									lastCI.HighPrice = newItem.HighPrice;
								}
								if(newItem.LowPrice < lastCI.LowPrice)
								{
									lastCI.LowPrice = newItem.LowPrice;
								}
								lastCI.ClosePrice = newItem.ClosePrice;
								lastCI.KnockAvgPrice = newItem.KnockAvgPrice;
								lastCI.Volume += newItem.Volume;
								lastCI.Amount += newItem.Amount;
								changeOld = true;
							}
						}
					}
					break;
				// Second and minute charts.
				default:
					{
						//Second 和 Minute 分支特别判断，补充数据
						if((int)Parameter.ChartCategory < (int)ChartCategory.Daily)
						{
							// Before any history or tick number is known, a real tick triggers a
							// full reload; a simulated item goes straight on to the checks below.
							if(lastCI == null || MaxTickSeqNo == -1)
							{
								if(!newItem.IsSimulated)
								{
									//第一次行情推送过来的时候，可能会导致序号比当前最后一笔的序号大，而且相差很大
									//那么行情的中间部分是丢失的，此时需要触发一次重新初始化数据来补全数据丢失的问题
									Initialized = false;
									try
									{
										if(!GetKDatas(-1, -(int)Parameter.PageSize))
										{
											return;
										}
									}
									catch(Exception)
									{
										Initialized = true;
										throw;
									}

									lock(((ICollection)Items).SyncRoot)
									{
										lastCI = Items.Count > 0 ? Items[Items.Keys.Max()] : null;
									}

									if(lastCI == null || MaxTickSeqNo == -1)
									{
										return;
									}
									changed = Items.Count > 0;
									if(Items.Count > 0)
									{
										//当历史数据发送发生变化后，通知用户
										RaiseUpdatedEvent();
									}
								}
							}
						}
						var itemTime = newItem.OccurTime;
						// Rejected: ticks from before the trade day, real ticks whose number is
						// not above MaxTickSeqNo (duplicates or late arrivals), and simulated
						// items below it. With MaxTickSeqNo = 100, real 100 is dropped, 101 is
						// accepted, and 105 causes a reload.
						if(itemTime.Date < Symbol.Market.TradeDay || (!newItem.IsSimulated && newItem.Sequence <= MaxTickSeqNo) || newItem.Sequence < MaxTickSeqNo)
						{
							return;
						}
						// A tick on the same date as the last bar inherits that bar's day number,
						// which CheckChart and the minute renumbering use.
						if(lastCI != null)
						{
							if(newItem.OccurTime.Date == lastCI.OccurTime.Date)
							{
								newItem.DailySequence = lastCI.DailySequence;
							}
						}
						//只有序号连续或者序号跳跃但是时间大于LastCI的时间时才接受处理
						if(newItem.Sequence > (MaxTickSeqNo + 1))
						{
							if(newItem.Sequence > (MaxTickSeqNo + 1))
							{
								LogHelper.LogWarnMsg("Charts[{0}]对象接收到一笔跳号的Tick数据,序号={1},时间={2}.之前的最大序号={3},时间={4}.处理线程:{5}", Symbol.ServerCode, newItem.Sequence, newItem.OccurTime, MaxTickSeqNo, lastCI.OccurTime, Thread.CurrentThread.ManagedThreadId);
							}
							// Tick numbers were skipped, so bars may be missing; history is
							// reloaded instead of guessed.
							Initialized = false;
							try
							{
								if(!GetKDatas(-1, -(int)Parameter.PageSize))
								{
									return;
								}
							}
							catch(Exception)
							{
								Initialized = true;
								throw;
							}

							// After the reload, a newest bar later than the old last bar counts as
							// a new bar (Shift), otherwise as an update.
							RaiseUpdatedEvent();
							if(Items.Count > 0)
							{
								lock(((ICollection)Items).SyncRoot)
								{
									if(Items[Items.Keys.Max()].OccurTime > lastCI.OccurTime)
									{
										changed = true;
									}
									else
									{
										changeOld = true;
									}
								}
							}
						}
						else if(lastCI == null || lastCI.OccurTime < newItem.OccurTime)
						{
							// Only real ticks advance MaxTickSeqNo; simulated items reuse it as
							// their sequence.
							if(!newItem.IsSimulated)
							{
								MaxTickSeqNo = newItem.Sequence;
							}
							switch(Parameter.ChartCategory)
							{
								// Every logical minute between the last bar and the tick gets a
								// flat bar at the last close with zero volume; a last bar on an
								// earlier date restarts the count from logical minute 0 of the
								// tick's date.
								case ChartCategory.Minute:
									{
										//增加成交的补足
										var lastSeconds = (lastCI != null && lastCI.OccurTime.Date == newItem.OccurTime.Date) ? Symbol.GetLogicMinute(Parameter, lastCI.OccurTime) : 0;
										var nextTime = Symbol.TransLogicMinute(Parameter, newItem.OccurTime.Date, lastSeconds + 1);
										while(nextTime < newItem.OccurTime)
										{
											lastCI = new ChartItem(lastCI.Sequence + 1, nextTime, lastCI.ClosePrice, lastCI.ClosePrice, lastCI.ClosePrice, lastCI.ClosePrice, 0, 0, lastCI.KnockAvgPrice, lastCI.OpenPosition, lastCI.SettlementPrice);
											lastCI.DailySequence = newItem.DailySequence;
											lock(((ICollection)Items).SyncRoot)
											{
												Items[lastCI.Sequence] = lastCI;
											}
											lastSeconds = Symbol.GetLogicMinute(Parameter, nextTime);
											nextTime = Symbol.TransLogicMinute(Parameter, nextTime.Date, lastSeconds + 1);
										}
									}
									break;
								case ChartCategory.Second:
									{
										var lastSeconds = (lastCI != null && lastCI.OccurTime.Date == newItem.OccurTime.Date) ? Symbol.GetLogicSecond(Parameter, lastCI.OccurTime) : 0;
										var nextTime = Symbol.TransLogicSecond(Parameter, newItem.OccurTime.Date, lastSeconds + 1);
										while(nextTime < newItem.OccurTime)
										{
											lastCI = new ChartItem(lastCI.Sequence + 1, nextTime, lastCI.ClosePrice, lastCI.ClosePrice, lastCI.ClosePrice, lastCI.ClosePrice, 0, 0, lastCI.KnockAvgPrice, lastCI.OpenPosition, lastCI.SettlementPrice);
											lastCI.DailySequence = newItem.DailySequence;
											lock(((ICollection)Items).SyncRoot)
											{
												Items[lastCI.Sequence] = lastCI;
											}
											lastSeconds = Symbol.GetLogicSecond(Parameter, nextTime);
											nextTime = Symbol.TransLogicSecond(Parameter, nextTime.Date, lastSeconds + 1);
										}
									}
									break;
							}
							// The tick's own sequence is a tick number, so it is renumbered as the
							// bar key just after the last stored or padded bar.
							if(lastCI != null)
							{
								newItem.Sequence = lastCI.Sequence + 1;//针对可能的重新初始化导致的序号不期望的跳跃
							}
							lock(((ICollection)Items).SyncRoot)
							{
								Items[newItem.Sequence] = newItem;
							}
							changed = true;
						}
						else if(lastCI.OccurTime == newItem.OccurTime)
						{
							if(!newItem.IsSimulated)
							{
								MaxTickSeqNo = newItem.Sequence;
							}
							// Same bar time: a simulated bar is replaced field by field by the
							// first real tick; a real bar absorbs the tick's high, low, close,
							// volume, amount and open position.
							if(lastCI.IsSimulated)
							{
								lastCI.OpenPrice = newItem.OpenPrice;
								lastCI.HighPrice = newItem.HighPrice;
								lastCI.LowPrice = newItem.LowPrice;
								lastCI.ClosePrice = newItem.ClosePrice;
								lastCI.KnockAvgPrice = newItem.KnockAvgPrice;
								lastCI.Volume = newItem.Volume;
								lastCI.Amount = newItem.Amount;
								lastCI.OpenPosition = newItem.OpenPosition;
								lastCI.IsSimulated = newItem.IsSimulated;
								changeOld = true;
							}
							else if(!newItem.IsSimulated)
							{
								if(newItem.HighPrice > lastCI.HighPrice)
								{
									lastCI.HighPrice = newItem.HighPrice;
								}
								if(newItem.LowPrice < lastCI.LowPrice)
								{
									lastCI.LowPrice = newItem.LowPrice;
								}
								lastCI.ClosePrice = newItem.ClosePrice;
								lastCI.KnockAvgPrice = newItem.KnockAvgPrice;
								lastCI.Volume += newItem.Volume;
								lastCI.Amount += newItem.Amount;
								lastCI.OpenPosition = newItem.OpenPosition;
								changeOld = true;
							}
						}
						else if(lastCI.OccurTime > newItem.OccurTime && !newItem.IsSimulated)
						{
							// A real tick older than the last bar is absorbed only when the last
							// bar is simulated; otherwise it is logged and discarded.
							MaxTickSeqNo = newItem.Sequence;
							if(lastCI.IsSimulated)
							{
								//如果更新的最后一笔是模拟的数据，那么要往前查找模拟的分笔，直到找到不是模拟的数据为止
								for(var currentIndex = lastSeq; currentIndex >= 0; currentIndex--)
								{
									// Walks back by key from the newest bar: simulated bars later
									// than the tick are flattened to its close, a simulated bar at
									// the tick's time is replaced by the tick, a real bar at that
									// time absorbs it, and the walk stops at an earlier bar or a
									// later real bar.
									var item = Items[currentIndex];
									if(item.OccurTime < newItem.OccurTime)
									{
										//时间小于Tick时间，表示找到头了，没有比该时间更早的了
										break;
									}
									else if(item.OccurTime > newItem.OccurTime)
									{
										//比当前Tick时间大，直接更新，如果不是模拟的，则直接Break
										if(!item.IsSimulated)
										{
											break;
										}
										item.OpenPrice = item.HighPrice = item.LowPrice = item.ClosePrice = newItem.ClosePrice;
										item.KnockAvgPrice = newItem.KnockAvgPrice;
									}
									else if(item.OccurTime == newItem.OccurTime)
									{
										if(item.IsSimulated)
										{
											//时间也一样，且原来是模拟的数据，直接替换
											lock(((ICollection)Items).SyncRoot)
											{
												Items[currentIndex] = newItem;
											}
											break;
										}
										if(newItem.HighPrice > item.HighPrice)
										{
											item.HighPrice = newItem.HighPrice;
										}
										if(newItem.LowPrice < item.LowPrice)
										{
											item.LowPrice = newItem.LowPrice;
										}
										item.ClosePrice = newItem.ClosePrice;
										item.KnockAvgPrice = newItem.KnockAvgPrice;
										item.Volume += newItem.Volume;
										item.Amount += newItem.Amount;
										item.OpenPosition = newItem.OpenPosition;
										break;
									}
									//结果是继续查找 
								}
								// History was changed in place, so a full update event is raised
								// instead of a Shift or Update tick event.
								RaiseUpdatedEvent();
								return;
							}
							LogHelper.LogWarnMsg("Charts[{0}]对象接收到一笔时间有误的Tick数据,序号是：{1}，时间：{2}，内存中分线数据最大时间为：{3}", Symbol.ServerCode, newItem.Sequence, newItem.OccurTime, lastCI.OccurTime);
							return;
						}
					}
					break;
			}
			// notify is false during the buffer replay in GetItemsFromResponse, so replayed ticks
			// raise no tick events.
			if(notify)
			{
				if(changed)
				{
					RaiseTickEvent(ChartItemEventArgs.Shift);
				}
				else if(changeOld)
				{
					RaiseTickEvent(ChartItemEventArgs.Update);
				}
			}
		}

		/// <summary>
		/// 获取K线数据，根据<seealso cref="SymbolBase.TickSequence"/>予以差异化对待的CNCharts
		/// </summary>
		/// <param name="fromSequence">起始序号</param>
		/// <param name="toSequence">终止序号</param>
		/// <param name="callback">数据响应回调</param>
		/// <param name="timeout">超时时间(ms)</param>
		/// <returns>返回应答的记录数</returns>
		public override bool GetKDatas(int fromSequence, int toSequence, ChartCallback callback = null, Cubic.Connection.Timeout timeout = Cubic.Connection.Timeout.Short)
		{
			var req = new Protocol.MKTGetKDataREQ();
			req.QuotationSource = Symbol.Market.Code;
			req.StkID = Symbol.ServerCode;
			switch(Parameter.ChartCategory)
			{
				// Minute history is requested in days, not bars, so bar offsets are converted
				// using BarsPerDay.
				case ChartCategory.Minute:
					req.ActionFlag = '\x01';
					req.IntParam = (int)Parameter.CategoryParam;
					if(fromSequence < 0)
					{
						// Negative offsets are floored per day: with BarsPerDay 48, -1 becomes day
						// -1 and -200 becomes day -5 (-4.17 floored).
						req.StartSeqNo = (int)Math.Floor((double)fromSequence / BarsPerDay);
						req.EndSeqNo = (int)Math.Floor((double)toSequence / BarsPerDay);
					}
					else
					{
						var maxSeq = 0;
						var minSeq = 0;
						lock(((ICollection)Items).SyncRoot)
						{
							maxSeq = Items.Count == 0 ? -1 : Items.Max(x => x.Value.DailySequence);
							minSeq = Items.Count == 0 ? -1 : Items.Min(x => x.Value.DailySequence);
						}
						// Non-negative offsets count from the oldest day still inside the
						// MinuteDays window. With maxSeq 20 and MinuteDays 16 that base is 5, and
						// offset 0 asks for day 5.
						req.StartSeqNo = Math.Max(0, Math.Max(0, maxSeq + 1 - MinuteDays) + (int)Math.Floor((double)fromSequence / BarsPerDay));
						req.EndSeqNo = Math.Max(0, Math.Max(0, maxSeq + 1 - MinuteDays) + (int)Math.Floor((double)toSequence / BarsPerDay));
						// The range is capped just below the oldest day already held, so loaded
						// days are not requested again: with minSeq 5 a start of 5 becomes 4.
						if(minSeq > 0)
						{
							if((int)req.StartSeqNo >= minSeq)
							{
								req.StartSeqNo = minSeq - 1;
							}
							if((int)req.EndSeqNo >= minSeq)
							{
								req.EndSeqNo = minSeq - 1;
							}
						}
					}
					break;
				case ChartCategory.Second:
					req.ActionFlag = '\x09';
					req.IntParam = (int)Parameter.CategoryParam;
					// Other categories pass the sequences through unchanged.
					req.StartSeqNo = fromSequence;
					req.EndSeqNo = toSequence;
					break;
				case ChartCategory.Daily:
					req.ActionFlag = '\x02';
					req.StartSeqNo = fromSequence;
					req.EndSeqNo = toSequence;
					break;
				case ChartCategory.Weekly:
					req.ActionFlag = '\x03';
					req.StartSeqNo = fromSequence;
					req.EndSeqNo = toSequence;
					break;
				case ChartCategory.Monthly:
					req.ActionFlag = '\x04';
					req.StartSeqNo = fromSequence;
					req.EndSeqNo = toSequence;
					break;
				case ChartCategory.Quarterly:
					req.ActionFlag = '\x05';
					req.StartSeqNo = fromSequence;
					req.EndSeqNo = toSequence;
					break;
				case ChartCategory.Yearly:
					req.ActionFlag = '\x06';
					req.StartSeqNo = fromSequence;
					req.EndSeqNo = toSequence;
					break;
			}
			// With a callback the request is sent asynchronously and true is returned at once; the
			// answer is merged into Items when it arrives.
			if(callback != null)
			{
				ConnectionHelper.RequestAsync<Protocol.MKTGetKDataANS>(ConnectionCenter.ConnCenter,
																		Symbol.Market.ConnectionService,
																		req,
																		(ans, err) =>
																		{
																			try
																			{
																				if(IsDisposed)
																				{
																					return;
																				}
																				if(ans != null)
																				{
																					GetItemsFromResponse(ans, Symbol, Parameter);
																				}
																				// If a request counting backwards from the newest
																				// bar left the chart empty, CheckChart seeds
																				// simulated bars so the chart is not blank.
																				if((int)req.StartSeqNo < 0 && Items.Count == 0)
																				{
																					CheckChart();
																				}
																				callback(new ChartResponse(Symbol, Parameter, this), err);
																			}
																			catch(Exception)
																			{
																				lock(this)
																				{
																					if(IsDisposed)
																					{
																						return;
																					}
																				}
																				throw;
																			}
																		},
																		timeout);
				return true;
			}
			// The synchronous path throws on a missing answer and on an answer that yields no
			// data, so it returns true whenever it returns.
			var response = ConnectionHelper.Request<Protocol.MKTGetKDataANS>(ConnectionCenter.ConnCenter, Symbol.Market.ConnectionService, req, timeout);
			if(response == null)
			{
				throw new Exception(string.Format("获取线图数据通讯超时"));
			}
			var result = GetItemsFromResponse(response, Symbol, Parameter);
			if(!result)
			{
				throw new Exception(string.Format("获取线图数据通讯超时"));
			}
			if(result && (int)req.StartSeqNo < 0 && Items.Count == 0)
			{
				CheckChart();
			}
			return result;
		}

		/// <summary>
		/// 将应答数据转成KChart数据
		/// </summary>
		/// <param name="ans">K线数据应答消息</param>
		/// <param name="symbol">Symbol对象</param>
		/// <param name="parameter">K线参数</param>
		/// <param name="callback">注册的回调函数</param>
		/// <param name="stateObject">状态对象，异步时生效</param>
		/// <returns>返回成功的记录数</returns>
		private bool GetItemsFromResponse(Protocol.MKTGetKDataANS ans, SymbolBase symbol, ChartParameter parameter, ChartCallback callback = null, object stateObject = null)
		{
			// An answer without detail rows yields false and skips the finally block below, so
			// Initialized stays unchanged.
			if(ans == null ||
				ans.KDataDetail2Group == null ||
				ans.KDataDetail2Group.Items.Count == 0)
			{
				return false;
			}
			var retItems = new List<ChartItem>();

			try
			{
				// Each category builds ChartItems from the detail rows; the finally block then
				// stores whatever retItems holds.
				switch(parameter.ChartCategory)
				{
					case ChartCategory.Second:
						foreach(var detail in ans.KDataDetail2Group)
						{
							var item = new ChartItem((int)detail.SequenceNo,
													 DateTimeHelper.ToDateTime((long)detail.KnockTime),
													 detail.OpenPrice,
													 detail.HighPrice,
													 detail.Lowprice,
													 detail.Closeprice,
													 detail.TotalVolume,
													 detail.TotalKnockAmt,
													 detail.knockAvgPrice,
													 detail.OpenPosition,
													 detail.SettlementPrice);
							retItems.Add(item);
						}
						if(retItems.Count > 0)
						{
							//处理一下保留最新的交易日，按时间排序
							var arrWTmp = retItems.Where(x => x.OccurTime.Date == Symbol.Market.TradeDay).OrderBy(x => x.OccurTime).ToList();
							// Only the current trade day's second bars are kept, sorted by time,
							// in arrWTmp; retItems is refilled from it after padding.
							retItems.Clear();
							retItems.TrimExcess();
							if(arrWTmp.Count == 0)
							{
								break;
							}
							//对第一笔进行处理

							//先要获取原来历史数据List中当天最后一笔Sequence
							//排除掉传过来的历史数据中同一个交易日的数据，然后
							//为后面根据服务器下发的最后一笔数据，Sequence，时间，Volume为0，
							//价格为服务器下发的收盘价，为这个交易日补全数据
							//以106800这个交易日为例，往前推算，这个交易日的第一笔秒线
							//时间是21:00:01，然后往前每隔15秒推一笔补全数据
							//补全之后，然后开始根据服务器下发的历史数据的时间，添加
							//数据，如果时间之间有没有的数据，那么仍然以服务器下发的最后一笔
							//为模板，补全数据。
							try
							{
								// Padding starts at the earliest returned bar and stops one key
								// below the smallest key already in Items, or at the last returned
								// sequence when Items is empty, so stored bars are not
								// overwritten.
								var lastCI = arrWTmp[0];
								var endSeq = lastCI.Sequence;
								lock(((ICollection)Items).SyncRoot)
								{
									endSeq = Items.Count > 0 ? Items.Min(x => x.Key) - 1 : arrWTmp[arrWTmp.Count - 1].Sequence;
								}
								arrWTmp.RemoveAll(x => x.Sequence < lastCI.Sequence || x.Sequence > endSeq);
								Func<ChartItem, bool> findSeqCFun = null;
								Func<ChartItem, bool> findSeqFun = null;
								// Each sequence up to endSeq gets one bar: a missing one becomes a
								// flat copy of the previous bar's close with zero volume, and
								// duplicates at the same time are reduced to the first found. The
								// cached predicates read the loop variable seq, which a for loop
								// shares across iterations, so they always test the current value.
								for(var seq = (lastCI.Sequence + 1); seq <= endSeq; seq++)
								{
									Predicate<ChartItem> removeFind = null;
									var curTime = Symbol.TransLogicSecond(Parameter, lastCI.OccurTime.Date, seq);
									var count = arrWTmp.Count(findSeqCFun ?? (findSeqCFun = x => x.Sequence == seq));
									ChartItem ci = null;
									if(count == 0 && lastCI != null)
									{
										ci = new ChartItem(lastCI.Sequence + 1, curTime, lastCI.ClosePrice, lastCI.ClosePrice, lastCI.ClosePrice, lastCI.ClosePrice, 0, 0, lastCI.KnockAvgPrice, lastCI.OpenPosition, lastCI.SettlementPrice);
										arrWTmp.Add(ci);
									}
									else
									{
										ci = arrWTmp.FirstOrDefault(findSeqFun ?? (findSeqFun = x => x.Sequence == seq));
										if(count > 1)
										{
											arrWTmp.RemoveAll(removeFind ?? (removeFind = x => x != ci && x.OccurTime == curTime));
										}
									}
									lastCI = ci;
								}
							}
							catch(Exception ex)
							{
								LogHelper.LogErrMsg(ex, "商品[{0}]的秒线数据处理异常，原因：{1}", Symbol.ServerCode, ex.Message);
								throw;
							}
							retItems.AddRange(arrWTmp);
						}
						// For second charts the answer's tick number replaces MaxTickSeqNo without
						// comparison.
						if(ans.TickSequenceNo != null)
						{
							MaxTickSeqNo = (int)ans.TickSequenceNo;
						}
						LogHelper.LogDebugMsg("商品[{0}]秒线数据应答返回的最大Tick序号是：{1}", Symbol.ServerCode, ans.TickSequenceNo == null ? "null" : ((int)ans.TickSequenceNo).ToString());
						break;
					case ChartCategory.Minute:
						foreach(var detail in ans.KDataDetail2Group)
						{
							var item = new ChartItem((int)detail.SequenceNo,
													 DateTimeHelper.ToDateTime((long)detail.KnockTime * 100),
													 detail.OpenPrice,
													 detail.HighPrice,
													 detail.Lowprice,
													 detail.Closeprice,
													 detail.TotalVolume,
													 detail.TotalKnockAmt,
													 detail.knockAvgPrice,
													 detail.OpenPosition,
													 detail.SettlementPrice);
							// For minute answers the row's sequence number is the day number; the
							// bar key is computed later from it.
							item.DailySequence = (int)detail.SequenceNo;
							// Each stamp is moved back one second and then docked.
							item.OccurTime = Symbol.Dock(Parameter, item.OccurTime.Subtract(new TimeSpan(0, 0, 1)));
							retItems.Add(item);
						}
						if(retItems.Count > 0)
						{
							//先保存最新的数据，保存后的数据按照由小到大排序
							var arrWTmp = retItems.OrderBy(x => x.OccurTime).ToList();
							// Bars are handled one date at a time, newest date first.
							retItems.Clear();
							retItems.TrimExcess();
							var lstTradeDate = arrWTmp.Select(x => x.OccurTime.Date).Distinct().OrderByDescending(x => x);
							foreach(var date in lstTradeDate)
							{
								// Session times are HHmm integers, so 930 becomes 09:30 on that
								// date; they come in begin/end pairs.
								Func<int, DateTime> convertFunc = (x => new DateTime(date.Year, date.Month, date.Day, x / 100, x % 100, 0));
								var lstWTime = Symbol.GetMarketTime().Select(convertFunc).ToList();
								var lstWFind = arrWTmp.Where(x => x.OccurTime.Date == date).ToList();
								var lstWTmp = new List<ChartItem>();
								// Bars outside all trading sessions of the date are dropped.
								for(var index = 0; index < lstWTime.Count / 2; index++)
								{
									var beginTime = lstWTime[2 * index];
									var endTime = lstWTime[(2 * index) + 1];
									lstWTmp.AddRange(lstWFind.Where(x => x.OccurTime >= beginTime && x.OccurTime <= endTime));
								}
								lstWFind = lstWTmp;
								if(lstWFind.Count == 0)
								{
									continue;
								}
								// A date with fewer or more bars than BarsPerDay is rebuilt on the
								// interval grid of its sessions.
								if(lstWFind.Count != BarsPerDay)
								{
									try
									{
										var lastCI = lstWFind.Count > 0 ? lstWFind[0] : null;
										var lstValideTime = new List<DateTime>();
										// The grid starts one interval after the first session
										// opens, because each bar is stamped with its end time,
										// and ends at the last close.
										var curTime = lstWTime[0].AddMinutes((int)parameter.CategoryParam);
										var endTime = lstWTime[lstWTime.Count - 1];
										switch(date.Date)
										{
											// For the trade day itself the grid stops at the
											// newest bar, so bars are not invented for time that
											// has not passed.
											case var _ when(date.Date == Symbol.Market.TradeDay):
												var maxTime = lstWFind.Max(x => x.OccurTime);
												if(maxTime >= curTime && maxTime <= endTime)
												{
													endTime = maxTime;
												}
												break;
										}
										var endIndex = 0;
										Func<ChartItem, bool> findTmCFun = null;
										Func<ChartItem, bool> findTmFun = null;
										// Each grid time gets exactly one bar; a missing one
										// copies the previous close with zero volume and keeps its
										// sequence and day number.
										for(; curTime <= endTime;)
										{
											lstValideTime.Add(curTime);
											var count = lstWFind.Count(findTmCFun ?? (findTmCFun = x => x.OccurTime == curTime));
											ChartItem ci = null;
											if(count == 0 && lastCI != null)
											{
												ci = new ChartItem(lastCI.Sequence, curTime, lastCI.ClosePrice, lastCI.ClosePrice, lastCI.ClosePrice, lastCI.ClosePrice, 0, 0, lastCI.KnockAvgPrice, lastCI.OpenPosition, lastCI.SettlementPrice);
												ci.DailySequence = lastCI.DailySequence;
												lstWFind.Add(ci);
											}
											else
											{
												ci = lstWFind.FirstOrDefault(findTmFun ?? (findTmFun = x => x.OccurTime == curTime));
												if(count > 1)
												{
													Predicate<ChartItem> removeFind = null;
													lstWFind.RemoveAll(removeFind ?? (removeFind = x => x != ci && x.OccurTime == curTime));
												}
											}

											lastCI = ci;

											// The final close ends the loop even if endTime lies
											// beyond it.
											if(curTime == lstWTime[lstWTime.Count - 1])
											{
												break;
											}

											curTime = curTime.AddMinutes((int)parameter.CategoryParam);
											// Stepping past a session end skips the break. With
											// sessions 09:30-11:30 and 13:00-15:00 and 5-minute
											// bars, 11:35 is moved forward by 90 minutes to 13:05;
											// past the last session the time is clamped to the
											// final close.
											if(curTime > lstWTime[endIndex * 2 + 1])
											{
												if(endIndex * 2 + 1 < lstWTime.Count - 1)
												{
													endIndex++;
													curTime = curTime.Add(lstWTime[endIndex * 2] - lstWTime[endIndex * 2 - 1]);
												}
												else if(curTime > lstWTime[lstWTime.Count - 1])
												{
													curTime = lstWTime[lstWTime.Count - 1];
												}
											}
										}
										// Bars whose time is not on the grid are removed.
										lstWFind.RemoveAll(x => !lstValideTime.Contains(x.OccurTime));
									}
									catch(Exception ex)
									{
										LogHelper.LogErrMsg(ex, "商品[{0}]的分线数据处理异常，原因：{1}", Symbol.ServerCode, ex.Message);
										throw;
									}
									// A past date that still does not have BarsPerDay bars after
									// padding is an error and aborts the load; the trade day may
									// be partial.
									if(date.Date != Symbol.Market.TradeDay && lstWFind.Count != BarsPerDay)
									{
										LogHelper.LogErrMsg(string.Format("商品[{0}]的历史分线({1})数据补足有误，实际分线个数：{2}", Symbol.QuotationCode, date.Date, lstWFind.Count));
										throw new Exception(string.Format("商品[{0}]的历史分线({1})数据补足有误，实际分线个数：{2}", Symbol.QuotationCode, date.Date, lstWFind.Count));
									}
								}
								// Only the first date handled, which is the newest, sets MaxSeqNo
								// and TodaySeqNo; if that date lies after the trade day its bars
								// are discarded.
								if(TodaySeqNo == -1)
								{
									MaxSeqNo = lstWFind[0].DailySequence;
									if(date.Date == Symbol.Market.TradeDay)
									{
										TodaySeqNo = lstWFind[0].DailySequence;
									}
									else if(date.Date < Symbol.Market.TradeDay)
									{
										TodaySeqNo = lstWFind[0].DailySequence + 1;
									}
									else
									{
										lstWFind.Clear();
										lstWFind.TrimExcess();
									}
								}
								//根据时间排序
								lstWFind = lstWFind.OrderBy(x => x.OccurTime).ToList();
								for(var index = 0; index < lstWFind.Count; index++)
								{
									// Keys put the newest day in the highest block of BarsPerDay
									// keys. With MaxSeqNo 20, MinuteDays 16 and BarsPerDay 48, day
									// 20 gets keys 720 + index and day 19 gets 672 + index; with
									// MaxSeqNo 2 the window shrinks to 3 days and day 2 starts at
									// 96.
									lstWFind[index].Sequence = (Math.Min(MaxSeqNo + 1, MinuteDays) - (MaxSeqNo - lstWFind[index].DailySequence) - 1) * BarsPerDay + index;
								}
								retItems.AddRange(lstWFind);
							}
						}
						// MaxTickSeqNo only moves upward, and only when the answer includes
						// today's bars, so older days do not reset tick checking.
						if(TodaySeqNo >= 0 && retItems.Select(x => x.DailySequence).Distinct().Contains(TodaySeqNo))
						{
							//Sequence最大值ans.TickSequence设置为MaxTickSeqNo，以便后续行情推送数据判断
							if(ans.TickSequenceNo != null && (int)ans.TickSequenceNo > MaxTickSeqNo)
							{
								MaxTickSeqNo = (int)ans.TickSequenceNo;
							}
							LogHelper.LogDebugMsg("商品[{0}]分线数据应答返回的最大Tick序号是：{1}", Symbol.ServerCode, ans.TickSequenceNo == null ? "null" : ((int)ans.TickSequenceNo).ToString());
						}
						break;
					case ChartCategory.Daily:
					case ChartCategory.Weekly:
					case ChartCategory.Monthly:
					case ChartCategory.Quarterly:
					case ChartCategory.Yearly:
						foreach(var detail in ans.KDataDetail2Group)
						{
							// Periodic stamps are converted to dates; a month value gets day 01
							// appended and a year value gets month 01 and day 01 appended.
							var curTime = Symbol.Market.Now;
							switch(parameter.ChartCategory)
							{
								case ChartCategory.Monthly:
								case ChartCategory.Quarterly:
									curTime = DateTimeHelper.ToDate((int)(long)detail.KnockTime * 100 + 1);
									break;
								case ChartCategory.Yearly:
									curTime = DateTimeHelper.ToDate((int)(long)detail.KnockTime * 10000 + 101);
									break;
								default:
									curTime = DateTimeHelper.ToDate((int)(long)detail.KnockTime);
									break;
							}
							var item = new ChartItem((int)detail.SequenceNo,
													 curTime,
													 detail.OpenPrice,
													 detail.HighPrice,
													 detail.Lowprice,
													 detail.Closeprice,
													 detail.TotalVolume,
													 detail.TotalKnockAmt,
													 0,
													 detail.OpenPosition,
													 detail.SettlementPrice);
							retItems.Add(item);
						}
						break;
				}
			}
			finally
			{
				// Reached even after an exception above, so bars already built are stored and
				// Initialized is still set.
				lock(((ICollection)Items).SyncRoot)
				{
					if(retItems != null)
					{
						retItems.ForEach(x => Items[x.Sequence] = x);
					}

					//处理待广播数据
					lock(((ICollection)BroadcastItems).SyncRoot)
					{
						// The flag is set while both locks are held, so OnSymbolTick cannot add to
						// the buffer between this and the drain below.
						Initialized = true;
						if((int)Parameter.ChartCategory < (int)ChartCategory.Daily && BroadcastItems.Count > 0)
						{
							var broadcastItems = BroadcastItems.ToList();
							BroadcastItems.Clear();
							BroadcastItems.TrimExcess();
							foreach(var x in broadcastItems)
							{
								// Only intraday charts replay the buffer; buffered ticks of
								// periodic charts are cleared only when an intraday chart drains.
								// The replay passes notify false, so it raises no tick events.
								AddTickData(x, false);
							}
						}
					}

					// CheckChart runs after every history merge, adding simulated bars up to the
					// current time where needed.
					CheckChart();
				}
			}
			return true;
		}


		/// <summary>
		/// 释放对象
		/// </summary>
		/// <param name="disposing">是否释放Managed对象</param>
		protected override void Dispose(bool disposing)
		{
			// Only an explicit Dispose does any work; the IsDisposed check under lock(this) lets
			// just one caller go on past this point.
			if(!disposing) { return; }
			lock(this)
			{
				if(IsDisposed) { return; }
				base.Dispose(disposing);
			}
			Initialized = false;

			if(SPTick != null)
			{
				// The handler is detached before the subscription is disposed, so no new ticks
				// reach this object.
				SPTick.Update = null;
				try
				{
					SPTick.Dispose();
				}
				catch(ConnectionExceptionBase)
				{
					if(disposing)
					{
						throw;
					}
				}
				SPTick = null;
			}

			// The chart removes itself from its symbol.
			if(_Symbol != null)
			{
				_Symbol.RemoveChart(this);
				_Symbol = null;
			}
			var tmr = CheckTickTimer;
			if(tmr != null)
			{
				// Waits up to 10 seconds for a running timer callback, which holds this lock
				// during CheckChart, before the timer is disposed; the lock is released only if it
				// was actually taken.
				var lockResult = Monitor.TryEnter(tmr, 10000);
				CheckTickTimer.Dispose();
				CheckTickTimer = null;
				if(lockResult)
				{
					Monitor.Exit(tmr);
				}
			}
		}
	}
}
