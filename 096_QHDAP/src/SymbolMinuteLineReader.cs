/*
 * Writes and reads a per-symbol pair of binary files. The index file holds a header with the begin
 * and end dates, followed by one block of three Int32 values for each calendar day. The data file
 * holds fixed-size minute records grouped by day. SaveSymbolMinuteLine groups the items by date,
 * builds both files in memory and then writes them out; a day with data gets its byte offset, byte
 * length and first DayLineSequence, and a day without data gets -1 in all three fields. The
 * constructor reads the header and keeps only the days with data in Index, in ascending date
 * order, and every query searches that list. Range queries find the first and last matching
 * entries, read one contiguous byte span from the data file and cut it into records; both streams
 * stay open until Dispose.
 */
using System;
using System.Collections.Generic;
namespace QHDAP
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    /// <summary>
    /// 对外公开类，个股一年的分钟数据(DateTime,MinuteIndex)列表类，按交易日排序
    /// </summary>
    public sealed class SymbolMinuteLineReader : IDisposable
    {
        /// <summary>
        /// 起始交易日期
        /// </summary>
        public readonly DateTime BeginDate;
        /// <summary>
        /// 结束交易日期
        /// </summary>
        public readonly DateTime EndDate;
        /// <summary>
        /// 起始交易日序号
        /// </summary>
        public readonly int BeginSequence;
        /// <summary>
        /// 结束交易日序号
        /// </summary>
        public readonly int EndSequence;
        /// <summary>
        /// 分钟数据文件
        /// </summary>
        private FileStream DataFile;
        /// <summary>
        /// 分钟数据索引文件
        /// </summary>
        private FileStream IndexFile;
        /// <summary>
        /// 是否已经释放
        /// </summary>
        private bool IsDisposed;
        /// <summary>
        /// 生成数据文件
        /// </summary>
        /// <param name="datafilepath">数据文件路径</param>
        /// <param name="items">分钟行情数据集合</param>
        /// <returns></returns>
        internal static bool SaveSymbolMinuteLine(string datafilepath, string indexfilepath, DateTime beginDate, DateTime endDate, List<MinuteLineItem> items)
        {
            // A null item list returns false before any file is created or overwritten.
            if (items == null)
            {
                return false;
            }

            // A reversed range is rejected here; otherwise the day count used to size the index
            // buffer below would be negative.
            if (beginDate > endDate)
            {
                return false;
            }

            Stack<Tuple<DateTime, List<MinuteLineItem>>> stackitems = new Stack<Tuple<DateTime, List<MinuteLineItem>>>();
            // Groups items by calendar date, sorts each day's items by OccurTime and orders the
            // groups newest first. Pushing them in that order leaves the earliest date on top of
            // the stack, so pops come out in ascending date order to match the day loop below.
            var itemsorderbydate = from x in items group x by x.OccurTime.Date into g select new Tuple<DateTime, List<MinuteLineItem>>(g.Key, (from i in g select i).OrderBy(i => i.OccurTime).ToList()) into gg orderby gg.Item1 descending select gg;
            //倒排进栈，按日期顺序出栈
            foreach (var x in itemsorderbydate)
            {
                stackitems.Push(x);
            }
            //索引文件长度
            int indexfilelength = MinuteLineItem.IndexHeaderLength + MinuteLineItem.IndexBlockLength * ((endDate - beginDate).Days + 1);
            // Holds the header plus one block per calendar day, both ends included; for example, a
            // range from the 1st to the 3rd of a month gives the header plus three blocks.
            byte[] byteindex = new byte[indexfilelength];
            //数据文件长度
            int datafilelength = MinuteLineItem.DataBlockLength * items.Count;
            // Sized for one DataBlockLength record per input item.
            byte[] bytedata = new byte[datafilelength];
            using (MemoryStream ms1 = new System.IO.MemoryStream(byteindex))
            {
                using (MemoryStream ms2 = new MemoryStream(bytedata))
                {
                    using (BinaryWriter bw1 = new BinaryWriter(ms1))
                    {
                        using (BinaryWriter bw2 = new BinaryWriter(ms2))
                        {
                            // The header is two Int32 dates from Helper.DateToInt32, and the
                            // constructor reads them back in this same order.
                            bw1.Write(Helper.DateToInt32(beginDate));
                            bw1.Write(Helper.DateToInt32(endDate));
                            //Item1为Date，Item2为分钟数据
                            Tuple<DateTime, List<MinuteLineItem>> current = null;
                            // When there are no items, current stays null and every day in the
                            // loop gets an empty block.
                            if (stackitems.Count > 0)//把第一个数据出栈
                            {
                                current = stackitems.Pop();
                            }
                            // Visits every calendar day so that the number of blocks written
                            // equals the number allocated above; current advances only after its
                            // date has been consumed.
                            for (DateTime i = beginDate; i <= endDate; i = i.AddDays(1))
                            {
                                if (current == null || current.Item1 != i)
                                {
                                    // An offset of -1 marks a day with no data, and the
                                    // constructor tests only this first field to skip the block.
                                    bw1.Write(-1);
                                    bw1.Write(-1);
                                    bw1.Write(-1);
                                }
                                else
                                {
                                    // The offset is the data stream's current position, so days
                                    // are laid out back to back in date order; the range readers
                                    // depend on this to load several days as one span.
                                    bw1.Write((int)bw2.BaseStream.Position);
                                    // Stores the byte length rather than the record count; for
                                    // example, 240 records take 240 * DataBlockLength bytes.
                                    bw1.Write(current.Item2.Count * MinuteLineItem.DataBlockLength);
                                    // The day's sequence number comes from its first record after
                                    // sorting by OccurTime.
                                    bw1.Write(current.Item2.FirstOrDefault().DayLineSequence);
                                    foreach (var item in current.Item2)
                                    {
                                        // Writes exactly DataBlockLength bytes of each record's
                                        // binary form.
                                        bw2.Write(item.ToBinary(), 0, MinuteLineItem.DataBlockLength);
                                    }
                                    //把出栈的项目赋值给current，以便下一次循环的比较
                                    if (stackitems.Count > 0)
                                    {
                                        // Once the stack is empty, current keeps the last consumed
                                        // day, whose date can't equal any later day, so the
                                        // remaining days get -1 blocks.
                                        current = stackitems.Pop();
                                    }
                                }
                            }
                        }
                    }
                    // Files are touched only after both buffers are complete; FileMode.Create
                    // replaces any existing files, and IO exceptions from here propagate to the
                    // caller.
                    using (FileStream fs1 = new FileStream(indexfilepath, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                    {
                        using (FileStream fs2 = new FileStream(datafilepath, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                        {
                            fs1.Write(byteindex, 0, indexfilelength);//写索引文件
                            fs2.Write(bytedata, 0, datafilelength);//写数据文件
                        }
                    }
                    return true;
                }
            }


        }
        /// <summary>
        /// 每个形态的类的建立都需要打开数据文件，不直接使用new
        /// </summary>
        /// <param name="datafilepath">本类所维护的数据文件路径</param>
        /// <param name="indexfilepath">本类所维护的索引文件路径</param>
        /// <returns></returns>
        internal static SymbolMinuteLineReader CreateSymbolMinuteLine(string datafilepath, string indexfilepath)
        {
            SymbolMinuteLineReader symbolminuteline = null;
            // Returns null when either file is missing, or when the constructor throws, because
            // the catch discards the exception.
            if (File.Exists(datafilepath) && File.Exists(indexfilepath))
            {
                try
                {
                    symbolminuteline = new SymbolMinuteLineReader(datafilepath, indexfilepath); ;

                }
                catch
                {
                }

            }
            return symbolminuteline;

        }
        /// <summary>
        /// 交易日分钟数据索引列表
        /// </summary>
        private readonly List<Tuple<DateTime, MinuteIndex>> Index = new List<Tuple<DateTime, MinuteIndex>>();
        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="datafilepath">拥有该实例维护的数据文件</param>
        internal SymbolMinuteLineReader(string datafilepath, string indexfilepath)
        {
            // Both streams are read-only with FileShare.Read and stay open for the life of the
            // instance, shared by every query through Seek and Read.
            this.DataFile = new System.IO.FileStream(datafilepath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            this.IndexFile = new System.IO.FileStream(indexfilepath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            byte[] byteseq = new byte[4];
            // The header must be read before the day blocks, in the order the writer produced it.
            this.IndexFile.Read(byteseq, 0, 4);
            this.BeginDate = Helper.Int32ToDate(BitConverter.ToInt32(byteseq, 0));
            byte[] byteseq1 = new byte[4];
            this.IndexFile.Read(byteseq1, 0, 4);
            this.EndDate = Helper.Int32ToDate(BitConverter.ToInt32(byteseq1, 0));
            // Reads one block per calendar day, mirroring the writer's loop, so the stream
            // position stays aligned with each block.
            for (DateTime i = this.BeginDate; i <= this.EndDate; i = i.AddDays(1))
            {
                byte[] item = new byte[MinuteLineItem.IndexBlockLength];
                this.IndexFile.Read(item, 0, MinuteLineItem.IndexBlockLength);
                int dataindex = BitConverter.ToInt32(item, 0);
                // Days marked -1 are dropped, so Index contains only days with data, in ascending
                // date order.
                if (dataindex != -1)
                {
                    Index.Add(new Tuple<DateTime, MinuteIndex>(i, new MinuteIndex() { Date = i, DataIndex = BitConverter.ToInt32(item, 0), DataLength = BitConverter.ToInt32(item, 4), DateLineSequence = BitConverter.ToInt32(item, 8) }));
                }
            }
            // With no data days, BeginSequence and EndSequence keep their default of 0.
            if (this.Index.Count > 0)
            {
                // The sequence bounds come from the earliest and latest data days.
                this.BeginSequence = this.Index.FirstOrDefault().Item2.DateLineSequence;
                this.EndSequence = this.Index.LastOrDefault().Item2.DateLineSequence;
            }

        }

        /// <summary>
        /// (指定交易日期)：获取起始日至结束日交易时间段的分钟行情数据项集合
        /// </summary>
        /// <param name="begindate">起始日</param>
        /// <param name="enddate">结束日</param>
        /// <returns></returns>
        public List<MinuteLineItem> GetMinuteLineItems(DateTime begindate, DateTime enddate)
        {
            // Returns null for a reversed range or one entirely outside the file's dates, and an
            // empty list when the overlap holds no data day.
            if (begindate > enddate)
            {
                return null;
            }

            if (enddate < BeginDate || begindate > EndDate)
            {
                return null;
            }


            List<MinuteLineItem> items = new List<MinuteLineItem>();
            var start_end = this.GetFirstAndLastMinuteLineIndex(begindate, enddate);//得到起始位置和终止位置
            if (start_end != null)
            {

                //数据文件中的起始索引
                int indexofbeginpos = start_end.Item1.Item2.DataIndex;
                //数据文件中的终止索引
                int indexofendpos = start_end.Item2.Item2.DataIndex;
                this.DataFile.Seek(indexofbeginpos, System.IO.SeekOrigin.Begin);
                //要读取的长度
                int length = indexofendpos - indexofbeginpos + start_end.Item2.Item2.DataLength;
                // The span runs from the first day's offset to the end of the last day; for
                // example, a first offset of 0 and a last offset of 4800 with length 2400 gives
                // 7200 bytes. This is valid because the writer stored days contiguously.
                byte[] bytes = new byte[length];
                this.DataFile.Read(bytes, 0, length);//一次读出所有数据提高效率
                using (MemoryStream ms = new MemoryStream(bytes))
                {
                    using (BinaryReader br = new BinaryReader(ms))
                    {
                        // The record count is the span length divided by DataBlockLength.
                        for (int i = length / MinuteLineItem.DataBlockLength, j = 0; j < i; j++)
                        {
                            items.Add(new MinuteLineItem(br.ReadBytes(MinuteLineItem.DataBlockLength)));
                        }
                    }
                }
            }
            return items;

        }
        /// <summary>
        /// 根据日序号，获取两个日序号之间的分钟行情项集合
        /// </summary>
        /// <param name="beginseq">起始日序号</param>
        /// <param name="endseq">结束日序号</param>
        /// <returns></returns>
        public List<MinuteLineItem> GetMinuteLineItems(int beginseq, int endseq)
        {
            // Same flow as the date overload, but the bounds are matched against each day's
            // DateLineSequence instead of its date.
            if (beginseq > endseq)
            {
                return null;
            }

            if (endseq < BeginSequence || beginseq > EndSequence)
            {
                return null;
            }


            List<MinuteLineItem> items = new List<MinuteLineItem>();
            var start_end = this.GetFirstAndLastMinuteLineIndex(beginseq, endseq);//得到起始位置和终止位置
            if (start_end != null)
            {

                //数据文件中的起始索引
                int indexofbeginpos = start_end.Item1.Item2.DataIndex;
                //数据文件中的终止索引
                int indexofendpos = start_end.Item2.Item2.DataIndex;
                this.DataFile.Seek(indexofbeginpos, System.IO.SeekOrigin.Begin);
                //要读取的长度
                int length = indexofendpos - indexofbeginpos + start_end.Item2.Item2.DataLength;
                // Reads the whole span from the first matched day to the end of the last one in a
                // single read.
                byte[] bytes = new byte[length];
                this.DataFile.Read(bytes, 0, length);//一次读出所有数据提高效率
                using (MemoryStream ms = new MemoryStream(bytes))
                {
                    using (BinaryReader br = new BinaryReader(ms))
                    {
                        for (int i = length / MinuteLineItem.DataBlockLength, j = 0; j < i; j++)
                        {
                            items.Add(new MinuteLineItem(br.ReadBytes(MinuteLineItem.DataBlockLength)));
                        }
                    }
                }
            }
            return items;

        }
        /// <summary>
        /// 获取指定交易日的分钟行情数据集合
        /// </summary>
        /// <param name="date">交易日</param>
        /// <returns></returns>
        public List<MinuteLineItem> GetMinuteLineItems(DateTime date)
        {
            //如果交易日不在开盘日期内，则直接返回
            if (date < BeginDate || date > EndDate)
            {
                return null;
            }
            List<MinuteLineItem> items = new List<MinuteLineItem>();
            // Needs an exact match on an Index key; a date inside the file range with no data
            // gives an empty list rather than null.
            var existindex = this.Index.FirstOrDefault((x) => { return x.Item1 == date; });
            if (existindex != null)
            {
                this.DataFile.Seek(existindex.Item2.DataIndex, System.IO.SeekOrigin.Begin);
                int length = existindex.Item2.DataLength;
                byte[] bytes = new byte[length];
                this.DataFile.Read(bytes, 0, length);
                using (MemoryStream ms = new System.IO.MemoryStream(bytes))
                {
                    using (BinaryReader br = new BinaryReader(ms))
                    {
                        for (int i = length / MinuteLineItem.DataBlockLength, j = 0; j < i; j++)
                        {
                            items.Add(new MinuteLineItem(br.ReadBytes(MinuteLineItem.DataBlockLength)));
                        }
                    }
                }
            }
            return items;
        }
        /// <summary>
        /// 获取两个交易日期之间相隔的交易日天数
        /// </summary>
        /// <param name="begindate"></param>
        /// <param name="enddate"></param>
        /// <returns></returns>
        public int GetMinuteLineDayCount(DateTime begindate, DateTime enddate)
        {
            // Counts entries in Index, so only days that have data are counted, not calendar days.
            if (begindate > enddate)
            {
                return 0;
            }

            if (enddate < BeginDate || begindate > EndDate)
            {
                return 0;
            }

            //实际交易日数
            var start_end = this.GetFirstAndLastMinuteLineIndex(begindate, enddate);
            if (start_end != null)
            {
                // firstindex holds the position of the later entry and lastindex that of the
                // earlier one; for example, positions 5 and 2 give 5 - 2 + 1 = 4 days.
                var firstindex = this.Index.IndexOf(start_end.Item2);
                var lastindex = this.Index.IndexOf(start_end.Item1);
                return firstindex - lastindex + 1;
            }
            return 0;
        }
        /// <summary>
        /// 获取个股全部的分钟行情数据集合
        /// </summary>
        /// <returns></returns>
        public List<MinuteLineItem> GetAllMinuteLineItems()
        {
            // Covers the whole file range, so all data days are read as one span.
            return GetMinuteLineItems(this.BeginDate, this.EndDate);

        }
        /// <summary>
        /// 内部函数，根据起始交易日和终止交易日，获取第一个和最后一个分钟行情序号
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private Tuple<Tuple<DateTime, MinuteIndex>, Tuple<DateTime, MinuteIndex>> GetFirstAndLastMinuteLineIndex(DateTime begin, DateTime end)
        {
            if (begin > end)
            {
                return null;
            }
            if (end < BeginDate || begin > EndDate)
            {
                return null;
            }
            // first is the earliest data day on or after begin, and last is the latest data day on
            // or before end, both found by linear scans of the date-ordered Index.
            Tuple<DateTime, MinuteIndex> first = this.Index.FirstOrDefault((x) => { return x.Item1 >= begin; });
            Tuple<DateTime, MinuteIndex> last = this.Index.LastOrDefault((x) => { return x.Item1 <= end; });

            // Returns null when no data day exists on one side of the range.
            if (first != null && last != null)
            {
                return new Tuple<Tuple<DateTime, MinuteIndex>, Tuple<DateTime, MinuteIndex>>(first, last);
            }
            return null;

        }
        /// <summary>
        /// 内部函数，根据起始日序号和终止日序号，获取第一个和最后一个分钟行情序号
        /// </summary>
        /// <param name="beginseq">起始日序号</param>
        /// <param name="endseq">终止日序号</param>
        /// <returns></returns>
        private Tuple<Tuple<DateTime, MinuteIndex>, Tuple<DateTime, MinuteIndex>> GetFirstAndLastMinuteLineIndex(int beginseq, int endseq)
        {
            if (beginseq > endseq)
            {
                return null;
            }
            if (endseq < BeginSequence || beginseq > EndSequence)
            {
                return null;
            }
            // The same search as the date overload, applied to DateLineSequence.
            Tuple<DateTime, MinuteIndex> first = this.Index.FirstOrDefault((x) => { return x.Item2.DateLineSequence >= beginseq; });
            Tuple<DateTime, MinuteIndex> last = this.Index.LastOrDefault((x) => { return x.Item2.DateLineSequence <= endseq; });

            if (first != null && last != null)
            {
                return new Tuple<Tuple<DateTime, MinuteIndex>, Tuple<DateTime, MinuteIndex>>(first, last);
            }
            return null;

        }
        /// <summary>
        /// 释放资料
        /// </summary>
        public void Dispose()
        {
            // Releases both file streams, and SuppressFinalize stops any finalization of this
            // object.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// 释放数据文件和索引文件
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // IsDisposed makes repeated calls do nothing; the streams are set to null, so queries
            // after disposal can't reach the files.
            if (!this.IsDisposed)
            {
                if (disposing)
                {
                    if (this.DataFile != null)
                    {
                        this.DataFile.Dispose();
                        this.DataFile = null;
                    }
                    if (this.IndexFile != null)
                    {
                        this.IndexFile.Dispose();
                        this.IndexFile = null;
                    }
                }
                this.IsDisposed = true;
            }
        }


    }
}
