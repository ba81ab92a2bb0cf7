/*
 * Gives per-symbol access to daily and one-minute bar data stored as files under a root directory,
 * with a Day folder for daily bars and a Min1 folder for minute bars. Each public call maps the
 * symbol to a data file and an index file, opens a fresh reader over them and disposes it before
 * returning. A missing reader becomes an empty list, null or zero. Writes go through the readers'
 * static save methods, and SaveDayLine first reads the whole stored series and merges the new
 * items by date. No reader is kept between calls, so the only shared state is the root directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;




namespace QHDAP
{
    public sealed class DataAccessProxy
    {
        /// <summary>
        /// Subfolder names under the root; the constructor creates both, and every file path below
        /// is built from them.
        /// </summary>
        private static readonly string DayLineDirName = "Day";
        private static readonly string Min1LineDirName = "Min1";


        /// <summary>
        /// Root for all data; set once in the constructor and only read afterwards, so each path
        /// derives from its FullName.
        /// </summary>
        private readonly DirectoryInfo DataDirectory;
        public DataAccessProxy(DirectoryInfo dir)
        {
            // A null dir fails with NullReferenceException at FullName on the next line.
            this.DataDirectory = dir;

            {
                var path = Path.Combine(this.DataDirectory.FullName, DayLineDirName);
                if (!Directory.Exists(path))
                {
                    // CreateDirectory builds every missing folder on the path, so this also
                    // creates the root if it does not exist yet.
                    Directory.CreateDirectory(path);
                }
            }
            {
                var path = Path.Combine(this.DataDirectory.FullName, Min1LineDirName);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
        }

        private void VerifySymbolID(string symbolid)
        {
            if (string.IsNullOrWhiteSpace(symbolid))
            {
                throw new ArgumentException("商品代码不能为空");
            }
        }
        /// <summary>
        /// Returns null for a blank symbol; otherwise returns whatever the factory builds from the
        /// two paths, which callers still null-check. The caller owns the reader and must dispose
        /// it.
        /// </summary>
        private SymbolDayLineReader GetSymbolDayLine(string symbolid)
        {
            var t = this.GetSymbolDayLineFile(symbolid);
            if (t == null)
            {
                return null;
            }
            return SymbolDayLineReader.CreateSymbolDayLine(t.Item1, t.Item2);
        }
        private SymbolMinuteLineReader GetSymbolMinuteLine(string symbolid)
        {
            var t = this.GetSymbolMinuteLineFile(symbolid);
            if (t == null)
            {
                return null;
            }
            return SymbolMinuteLineReader.CreateSymbolMinuteLine(t.Item1, t.Item2);

        }
        /// <summary>
        /// Maps a symbol to its pair of files in the Day folder: Item1 is the data file, Item2 the
        /// index file. For symbol X1 under root R this gives R/Day/X1.day and R/Day/X1.iday.
        /// Returns null for null, empty or whitespace symbols, and every public method relies on
        /// that null to skip its work.
        /// </summary>
        private Tuple<string, string> GetSymbolDayLineFile(string symbolid)
        {
            if (string.IsNullOrWhiteSpace(symbolid))
            {
                return null;
            }
            var dayfile = Path.Combine(this.DataDirectory.FullName, DayLineDirName, symbolid + ".day");
            var idayfile = Path.Combine(this.DataDirectory.FullName, DayLineDirName, symbolid + ".iday");
            return new Tuple<string, string>(dayfile, idayfile);

        }
        /// <summary>
        /// Same mapping for minute data: Item1 is R/Min1/X1.min and Item2 is R/Min1/X1.imin.
        /// </summary>
        private Tuple<string, string> GetSymbolMinuteLineFile(string symbolid)
        {
            if (string.IsNullOrWhiteSpace(symbolid))
            {
                return null;
            }
            var dayfile = Path.Combine(this.DataDirectory.FullName, Min1LineDirName, symbolid + ".min");
            var idayfile = Path.Combine(this.DataDirectory.FullName, Min1LineDirName, symbolid + ".imin");
            return new Tuple<string, string>(dayfile, idayfile);
        }

        #region 日线操作
        /// <summary>
        /// 获取指定商品日线交易数据（起始日期到结束日期）
        /// </summary>
        /// <param name="symbolid">商品代码</param>
        /// <param name="begindate">开始日期</param>
        /// <param name="enddate">结束日期</param>
        /// <returns></returns>
        public List<DayLineItem> GetDayLineItems(string symbolid, DateTime begindate, DateTime enddate)
        {
            List<DayLineItem> ret = null;

            // Shared pattern of the read methods: open a reader, query it once, dispose it with
            // the using block, then replace null with an empty list so callers never receive null.
            var proxy = this.GetSymbolDayLine(symbolid);
            if (proxy != null)
            {
                using (proxy)
                {
                    ret = proxy.GetDayLineItems(begindate, enddate);
                }

            }

            ret = ret ?? new List<DayLineItem>();

            return ret;
        }
        /// <summary>
        /// The range is given as beginseq and endseq, passed unchanged to the reader; as with the
        /// date overload, the result is never null.
        /// </summary>
        public List<DayLineItem> GetDayLineItems(string symbolid, int beginseq, int endseq)
        {
            List<DayLineItem> ret = null;

            var proxy = this.GetSymbolDayLine(symbolid);
            if (proxy != null)
            {
                using (proxy)
                {
                    ret = proxy.GetDayLineItems(beginseq, endseq);
                }

            }


            ret = ret ?? new List<DayLineItem>();

            return ret;
        }
        /// <summary>
        /// 获取指定商品的所有日线数据
        /// </summary>
        /// <param name="symbolid"></param>
        /// <returns></returns>
        public List<DayLineItem> GetAllDayLineItems(string symbolid)
        {
            List<DayLineItem> ret = null;

            var proxy = this.GetSymbolDayLine(symbolid);
            if (proxy != null)
            {
                using (proxy)
                {
                    ret = proxy.GetAllDayLineItems();
                }

            }


            ret = ret ?? new List<DayLineItem>();

            return ret;

        }
        /// <summary>
        /// 获取日线集合中的日期范围
        /// </summary>
        /// <param name="symbolid">商品代码</param>
        /// <returns></returns>
        public Tuple<DateTime, DateTime> GetDayLineBeginAndEnd(string symbolid)
        {
            // Unlike the list methods, this returns null rather than a default pair when no reader
            // is available, so callers must check it.
            Tuple<DateTime, DateTime> ret = null;

            var proxy = this.GetSymbolDayLine(symbolid);
            if (proxy != null)
            {
                using (proxy)
                {
                    // BeginDate and EndDate are read here, before the using block disposes the
                    // reader.
                    ret = new Tuple<DateTime, DateTime>(proxy.BeginDate, proxy.EndDate);
                }
            }

            return ret;
        }
        /// <summary>
        /// 获取指定日期的日线数据
        /// </summary>
        /// <param name="symbolid">商品代码</param>
        /// <param name="date">日期</param>
        /// <returns></returns>
        public DayLineItem GetDayLineItem(string symbolid, DateTime date)
        {
            // Null when the symbol is blank, when no reader is available, or when the reader
            // itself returns null.
            DayLineItem ret = null;

            var proxy = this.GetSymbolDayLine(symbolid);
            if (proxy != null)
            {
                using (proxy)
                {
                    ret = proxy.GetDayLineItem(date);
                }
            }


            return ret;

        }
        /// <summary>
        /// 获取指定日期范围的交易日天数
        /// </summary>
        /// <param name="symbolid">商品代码</param>
        /// <param name="begindate">开始日期</param>
        /// <param name="enddate">结束日期</param>
        /// <returns></returns>
        public int GetDayLineCount(string symbolid, DateTime begindate, DateTime enddate)
        {
            // Zero covers both a blank symbol and a missing reader, so those cases cannot be told
            // apart from an empty range.
            int ret = 0;

            var proxy = this.GetSymbolDayLine(symbolid);
            if (proxy != null)
            {
                using (proxy)
                {
                    ret = proxy.GetDayLineCount(begindate, enddate);
                }
            }

            return ret;
        }
        public void SaveDayLine(string symbolid, List<DayLineItem> items, bool iscoveroriginaldata = true)
        {
            // Merges items into the stored day series and rewrites it. Blank symbols and null or
            // empty lists are ignored without error.
            if (string.IsNullOrWhiteSpace(symbolid))
            {
                return;
            }
            if (items == null || items.Count == 0)
            {
                return;
            }

            List<DayLineItem> originaldayline = null;
            var proxy = this.GetSymbolDayLine(symbolid);
            if (proxy != null)
            {
                using (proxy)
                {
                    // The whole stored series is loaded first so that the rewrite keeps dates that
                    // items does not mention.
                    originaldayline = proxy.GetAllDayLineItems();
                }
            }

            // Keyed by OccurTime only, so two bars on the same date count as one even if their
            // Sequence differs. Add throws ArgumentException if the stored series already holds
            // two items with the same OccurTime.
            var newitems = new Dictionary<DateTime, DayLineItem>();

            if (originaldayline != null)
            {
                originaldayline.ForEach(x =>
                {
                    newitems.Add(x.OccurTime, x);
                });
            }

            // Example: stored A and B, and items B2 (same date as B) and C (a new date). With
            // iscoveroriginaldata true the result is A, B2, C; with false it is A, B, C. The flag
            // also applies within items: a second item on an unstored date replaces the first only
            // when the flag is true.
            items.ForEach(x =>
            {
                if (newitems.ContainsKey(x.OccurTime))
                {
                    if (iscoveroriginaldata)
                    {
                        newitems[x.OccurTime] = x;
                    }
                }
                else
                {
                    newitems[x.OccurTime] = x;
                }
            });

            if (newitems.Count > 0)
            {
                var t = this.GetSymbolDayLineFile(symbolid);
                if (t == null)
                {
                    return;
                }
                // The range passed is the earliest and latest date over the merged set, not only
                // over items.
                SymbolDayLineReader.SaveSymbolDayLine(t.Item1, t.Item2, newitems.Keys.Min(), newitems.Keys.Max(), newitems.Values.ToList());
            }
        }
        /// <summary>
        /// Hands items straight to the reader's AddNewDayLine without reading stored data first.
        /// The range is the min and max OccurTime of items alone, and a blank symbol returns
        /// quietly through the null tuple.
        /// </summary>
        public void AddNewDayLine(string symbolid, List<DayLineItem> items)
        {
            if (items == null || items.Count == 0)
            {
                return;
            }

            var t = this.GetSymbolDayLineFile(symbolid);
            if (t == null)
            {
                return;
            }
            SymbolDayLineReader.AddNewDayLine(t.Item1, t.Item2, items.Min(x => x.OccurTime), items.Max(x => x.OccurTime), items);

        }
        #endregion

        #region 1分钟操作
        /// <summary>
        ///  获取指定日期范围的1分钟交易集合
        /// </summary>
        /// <param name="symbolid">商品代码</param>
        /// <param name="begindate">开始日期</param>
        /// <param name="enddate">结束日期</param>
        /// <returns></returns>
        public List<MinuteLineItem> GetMinuteLineItems(string symbolid, DateTime begindate, DateTime enddate)
        {
            List<MinuteLineItem> ret = null;

            var proxy = this.GetSymbolMinuteLine(symbolid);
            if (proxy != null)
            {
                using (proxy)
                {
                    ret = proxy.GetMinuteLineItems(begindate, enddate);
                }

            }


            ret = ret ?? new List<MinuteLineItem>();

            return ret;
        }
        public List<MinuteLineItem> GetMinuteLineItems(string symbolid, int beginseq, int endseq)
        {
            List<MinuteLineItem> ret = null;

            var proxy = this.GetSymbolMinuteLine(symbolid);
            if (proxy != null)
            {
                using (proxy)
                {
                    ret = proxy.GetMinuteLineItems(beginseq, endseq);
                }

            }



            ret = ret ?? new List<MinuteLineItem>();

            return ret;
        }
        /// <summary>
        /// Single-day overload; like the others, it returns an empty list rather than null when
        /// nothing comes back.
        /// </summary>
        public List<MinuteLineItem> GetMinuteLineItems(string symbolid, DateTime date)
        {
            List<MinuteLineItem> ret = null;

            var proxy = this.GetSymbolMinuteLine(symbolid);
            if (proxy != null)
            {
                using (proxy)
                {
                    ret = proxy.GetMinuteLineItems(date);
                }

            }


            ret = ret ?? new List<MinuteLineItem>();

            return ret;
        }
        /// <summary>
        /// 获取指定商品的所有1分钟交易集合
        /// </summary>
        /// <param name="symbolid">商品代码</param>
        /// <returns></returns>
        public List<MinuteLineItem> GetAllMinuteLineItems(string symbolid)
        {
            List<MinuteLineItem> ret = null;

            var proxy = this.GetSymbolMinuteLine(symbolid);
            if (proxy != null)
            {
                using (proxy)
                {
                    ret = proxy.GetAllMinuteLineItems();
                }
            }


            ret = ret ?? new List<MinuteLineItem>();

            return ret;
        }
        /// <summary>
        /// 获取1分钟交易集合中的日期范围
        /// </summary>
        /// <param name="symbolid">商品代码</param>
        /// <returns></returns>
        public Tuple<DateTime, DateTime> GetMinuteLineBeginAndEnd(string symbolid)
        {
            // Returns null when no reader is available, as with the day-line version.
            Tuple<DateTime, DateTime> ret = null;

            var proxy = this.GetSymbolMinuteLine(symbolid);
            if (proxy != null)
            {
                using (proxy)
                {
                    ret = new Tuple<DateTime, DateTime>(proxy.BeginDate, proxy.EndDate);
                }
            }

            return ret;
        }
        /// <summary>
        /// 获取指定日期范围的交易日天数
        /// </summary>
        /// <param name="symbolid">商品代码</param>
        /// <param name="begindate">开始日期</param>
        /// <param name="enddate">结束日期</param>
        /// <returns></returns>
        public int GetMinuteLineDayCount(string symbolid, DateTime begindate, DateTime enddate)
        {
            // The count comes from the reader over the minute data. Zero means a blank symbol, a
            // missing reader or an empty range.
            int ret = 0;

            var proxy = this.GetSymbolMinuteLine(symbolid);
            if (proxy != null)
            {
                using (proxy)
                {
                    ret = proxy.GetMinuteLineDayCount(begindate, enddate);
                }
            }

            return ret;
        }
        /// <summary>
        /// 保存一分钟数据
        /// </summary>
        /// <param name="symbolid">商品代码</param>
        /// <param name="items">一分钟数据集合</param>
        public void SaveMinuteLine(string symbolid, List<MinuteLineItem> items)
        {
            // Unlike SaveDayLine, nothing is read or merged here; items go directly to the
            // reader's save method.
            if (string.IsNullOrWhiteSpace(symbolid))
            {
                return;
            }
            if (items == null || items.Count == 0)
            {
                return;
            }

            var tu = this.GetSymbolMinuteLineFile(symbolid);
            if (tu == null)
            {
                return;
            }
            // The range is in whole days because OccurTime.Date drops the time. Bars at 09:01 and
            // 14:59 on the same day give equal min and max.
            SymbolMinuteLineReader.SaveSymbolMinuteLine(tu.Item1, tu.Item2, items.Min(x => x.OccurTime.Date), items.Max(x => x.OccurTime.Date), items);
        }
        #endregion
    }
}
