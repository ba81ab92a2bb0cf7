/*
 * Stores and reads one symbol's day lines as a pair of files: a data file of fixed-size
 * DayLineItem records, and an index file whose header holds the begin and end dates as Int32
 * values, followed by one block per calendar day holding the record's data offset and its
 * Sequence, or -1 and -1 for a day without a record. SaveSymbolDayLine builds both files in memory
 * and writes them in one go, and AddNewDayLine appends later days to existing files. Readers come
 * from CreateSymbolDayLine and keep both files open. Single-day lookups jump straight to that
 * day's block. Range reads find the first and last filled days and read the data records between
 * them as one contiguous run, which works because records are written in date order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace QHDAP
{
    /// <summary>
    /// Keeps both streams open for its lifetime; each read method seeks the streams itself before
    /// reading, so no call depends on where an earlier call left them.
    /// </summary>
    public sealed class SymbolDayLineReader:IDisposable
    {
        /// <summary>
        /// Read from the index header once, in the constructor; they are not refreshed if the files
        /// are extended later.
        /// </summary>
        public readonly DateTime BeginDate;
        public readonly DateTime EndDate;

        /// <summary>
        /// Both streams are opened read-only with FileShare.Read, so the FileShare.None opens in
        /// SaveSymbolDayLine and AddNewDayLine fail with IOException while a reader holds the
        /// files.
        /// </summary>
        FileStream DataFile;

        FileStream IndexFile;

        /// <summary>
        /// Set by Dispose so that a second call does nothing.
        /// </summary>
        bool IsDisposed;

        /// <summary>
        /// Returns false without touching disk for a null list or a reversed range; otherwise
        /// overwrites both files. Items outside the range are not written, and of several items
        /// sharing one OccurTime only one is stored.
        /// </summary>
        internal static bool SaveSymbolDayLine(string datafilepath, string indexfilepath, DateTime beginDate, DateTime endDate, List<DayLineItem> items)
        {
            if (items == null)
                return false;
            if (beginDate > endDate)
                return false;

            #region --按日期压栈--
            Stack<DayLineItem> stackItems = new Stack<DayLineItem>();
            // Sorting descending and pushing leaves the earliest item on top, so pops come out in
            // ascending OccurTime.
            var orderedItems = from x in items orderby x.OccurTime descending select x;
            foreach (var item in orderedItems)
            {
                stackItems.Push(item);
            }
            #endregion

            #region --创建索引数据块--
            // One block per day with both ends inclusive: for 1 to 3 January, (endDate -
            // beginDate).Days is 2, and the extra block makes 3.
            int length = (DayLineItem.IndexHeaderLength) + (endDate - beginDate).Days * (DayLineItem.IndexBlockLength) + (DayLineItem.IndexBlockLength);
            byte[] indexBuffer = new byte[length];
            using (MemoryStream ms = new MemoryStream(indexBuffer))
            {
                using (BinaryWriter indexwriter = new BinaryWriter(ms))
                {
                    // The header dates are the first two Int32 values; AddNewDayLine and the
                    // constructor read the end date back from offset 4.
                    indexwriter.Write(Helper.DateToInt32(beginDate));
                    indexwriter.Write(Helper.DateToInt32(endDate));
                    // Sized for every item in the list, including any that end up skipped, and
                    // this whole buffer is what goes to the data file.
                    int datalength = DayLineItem.DataBlockLength * items.Count;
                    byte[] dataBuffer = new byte[datalength];
                    using (MemoryStream ms1 = new MemoryStream(dataBuffer))
                    {
                        using (BinaryWriter datawriter = new BinaryWriter(ms1))
                        {
                            DayLineItem item = null;
                            if (stackItems.Count > 0)
                                item = stackItems.Pop();
                            // Every calendar day gets a block, so a day's block always sits at the
                            // header plus its day number times the block length, which
                            // GetDayLineItem relies on.
                            for (DateTime date = beginDate; date <= endDate; date = date.AddDays(1))
                            {
                                // An item is taken only when its OccurTime equals the loop day
                                // exactly, including the time of day. Items dated before the
                                // loop day are passed over. Until a match, every day gets the
                                // empty marker.
                                while (item != null && item.OccurTime < date)
                                    item = stackItems.Count > 0 ? stackItems.Pop() : null;
                                // A -1 offset marks an empty day; every reader checks the first
                                // field of a block against -1.
                                if (item == null || item.OccurTime != date)
                                {
                                    indexwriter.Write(Int32.Parse("-1"));
                                    indexwriter.Write(Int32.Parse("-1"));
                                }
                                else
                                {
                                    //写索引
                                    indexwriter.Write((Int32)datawriter.BaseStream.Position);
                                    // The offset written just before is where this record starts
                                    // in the data file: 0 for the first, then rising by
                                    // DataBlockLength.
                                    indexwriter.Write(item.Sequence);
                                    //写数据
                                    datawriter.Write(item.ToBinary(), 0, DayLineItem.DataBlockLength);
                                    // When the stack is empty the matched item stays current; on
                                    // the next day it is older than the loop day, so the skip loop
                                    // sets it to null.
                                    if(stackItems.Count>0)
                                        item = stackItems.Pop();
                                }
                            }
                            #region -- 写数据索引
                            // Files are created, truncating old ones, only after both buffers are
                            // complete, so an exception while building leaves existing files
                            // untouched.
                            using (FileStream indexstream = new FileStream(indexfilepath, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                            {
                                using (FileStream datastream = new FileStream(datafilepath, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                                {
                                    indexstream.Write(indexBuffer, 0, length);
                                    datastream.Write(dataBuffer, 0, datalength);
                                }
                            }

                            #endregion
                            return true;
                        }
                    }
                }
            }
            #endregion

        }

        /// <summary>
        /// Appends days after the stored end date. If either file is missing it falls back to a
        /// full save; otherwise a beginDate on or before the stored end returns false, so stored
        /// days are never rewritten.
        /// </summary>
        internal static bool AddNewDayLine(string datafilepath, string indexfilepath, DateTime beginDate, DateTime endDate, List<DayLineItem> items)
        {
            if (beginDate > endDate)
                return false;
            if (!File.Exists(indexfilepath) ||
                !File.Exists(datafilepath))
                return SaveSymbolDayLine(datafilepath, indexfilepath, beginDate, endDate, items);

            using (FileStream indexstream = new FileStream(indexfilepath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                using (FileStream datastream = new FileStream(datafilepath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    #region -- 判断日线是否已经更新 --
                    #region --读取现有的结束索引数值 --
                    // Offset 4 is the end date, the second header value.
                    indexstream.Seek(4, SeekOrigin.Begin);
                    byte[] datebuffer = new byte[4];
                    indexstream.Read(datebuffer, 0, 4);
                    #endregion
                    DateTime currentEndDate = Helper.Int32ToDate(BitConverter.ToInt32(datebuffer, 0));
                    if (beginDate <= currentEndDate)
                        return false;
                    //////更新现有的数据  

                    //更新索引
                    indexstream.Seek(4, SeekOrigin.Begin);
                    // The header's end date is rewritten before any block is appended.
                    indexstream.Write(BitConverter.GetBytes(Helper.DateToInt32(endDate)), 0, 4);
                    // Appending at both ends keeps index blocks contiguous with the stored days,
                    // and new data offsets continue after the existing records.
                    indexstream.Seek(0, SeekOrigin.End);
                    datastream.Seek(0, SeekOrigin.End);
                    // Filling starts the day after the stored end, not at beginDate, so each day
                    // keeps its fixed index offset. Example: stored end 5 March, beginDate 8
                    // March; 6 and 7 March get -1 blocks unless items holds records for them,
                    // since the search covers the whole list.
                    for (DateTime date = currentEndDate.AddDays(1); date <= endDate; date = date.AddDays(1))
                    {
                        // Matches OccurTime exactly, time of day included; among duplicates the
                        // first in list order wins. Each day scans the whole list.
                        DayLineItem item = items.FirstOrDefault(x => { return x.OccurTime == date; });
                        if (item == null)
                        {
                            indexstream.Write(BitConverter.GetBytes(Int32.Parse("-1")), 0, 4);
                            indexstream.Write(BitConverter.GetBytes(Int32.Parse("-1")), 0, 4);
                        }
                        else
                        {
                            indexstream.Write(BitConverter.GetBytes((Int32)datastream.Position), 0, 4);
                            indexstream.Write(BitConverter.GetBytes(item.Sequence), 0, 4);

                            //写入数据
                            datastream.Write(item.ToBinary(), 0, DayLineItem.DataBlockLength);

                        }
                    }
                    #endregion
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the two header dates into BeginDate and EndDate, then rewinds the index stream.
        /// </summary>
        private SymbolDayLineReader(string datafilepath, string indexfilepath)
        {
            DataFile = new FileStream(datafilepath, FileMode.Open, FileAccess.Read, FileShare.Read);
            IndexFile = new FileStream(indexfilepath, FileMode.Open, FileAccess.Read, FileShare.Read);
            #region --读取开始与结束索引 --
            byte[] indexbuffer = new byte[4];
            IndexFile.Read(indexbuffer, 0, 4);
            BeginDate = Helper.Int32ToDate(BitConverter.ToInt32(indexbuffer, 0));
            byte[] indexbuffer1 = new byte[4];
            IndexFile.Read(indexbuffer1, 0, 4);
            EndDate = Helper.Int32ToDate(BitConverter.ToInt32(indexbuffer1, 0));
            IndexFile.Seek(0, SeekOrigin.Begin);
            #endregion
        }

        /// <summary>
        /// Returns null when either file is missing or opening and reading throws; every exception
        /// is swallowed, so callers must check for null.
        /// </summary>
        internal static SymbolDayLineReader CreateSymbolDayLine(string datafilepath, string indexfilepath)
        {
            SymbolDayLineReader reader = null;
            if (File.Exists(datafilepath) &&
               File.Exists(indexfilepath))
            {
                try
                {
                    reader = new SymbolDayLineReader(datafilepath, indexfilepath);
                }
                catch { }
            }
            return reader;
        }

        /// <summary>
        /// Gets the day line items.
        /// </summary>
        /// <param name="begindate">The begindate.</param>
        /// <param name="enddate">The enddate.</param>
        /// <returns></returns>
        /// <remarks>起止日期包含在内</remarks>
        public List<DayLineItem> GetDayLineItems(DateTime begindate, DateTime enddate)
        {
            // Null for a reversed range or one lying wholly outside the stored dates; a partly
            // overlapping range is clipped, and a range with only empty days gives an empty list.
            if (begindate > enddate)
                return null;
            if (enddate < BeginDate || begindate > EndDate)
                return null;
            List<DayLineItem> items = new List<DayLineItem>();
            var tuple = GetFirstAndLastDayLineIndex(begindate, enddate);
            if (tuple != null)
            {
                // Item2 of each inner tuple is the data offset of the first and last filled day.
                // Example: offsets 0 and 2*DataBlockLength give a length of 3*DataBlockLength, so
                // three records are read.
                DataFile.Seek(tuple.Item1.Item2, SeekOrigin.Begin);
                int length = tuple.Item2.Item2 - tuple.Item1.Item2 + DayLineItem.DataBlockLength;
                byte[] databuffer = new byte[length];
                DataFile.Read(databuffer, 0, length);
                using (MemoryStream ms = new MemoryStream(databuffer))
                {
                    using (BinaryReader reader = new BinaryReader(ms))
                    {
                        Int32 count = length / DayLineItem.DataBlockLength;
                        for (Int32 i = 0; i < count; i++)
                        {
                            byte[] buffer = reader.ReadBytes(DayLineItem.DataBlockLength);
                            items.Add(new DayLineItem(buffer));
                        }
                    }
                }
            }
            return items;
        }

        public List<DayLineItem> GetDayLineItems(int beginseq, int endseq)
        {
            // Negative or reversed bounds give null, and no match gives an empty list. Both scans
            // stop at the first out-of-range Sequence, which relies on Sequence rising with date.
            if (beginseq < 0 || endseq < 0)
                return null;
            if (beginseq > endseq)
                return null;
            List<DayLineItem> items = new List<DayLineItem>();
            int beginpos = -1;
            int endpos = -1;
            // Forward scan: the first filled day whose Sequence is at least beginseq gives the
            // start offset.
            IndexFile.Seek(DayLineItem.IndexHeaderLength, SeekOrigin.Begin);
            while (IndexFile.Position < IndexFile.Length)
            {
                byte[] seqBuffer = new byte[4];
                IndexFile.Read(seqBuffer, 0, 4);
                if (BitConverter.ToInt32(seqBuffer, 0) == -1)
                {
                    // Skips the Sequence field of an empty block.
                    IndexFile.Seek(4, SeekOrigin.Current);
                    continue;
                }
                int position = BitConverter.ToInt32(seqBuffer, 0);
                IndexFile.Read(seqBuffer, 0, 4);
                int seq = BitConverter.ToInt32(seqBuffer, 0);
                if (seq > endseq)
                    break;
                if (seq >= beginseq)
                {
                    beginpos = position;
                    break;
                }
            }
            // Backward scan from the last block for the last filled day whose Sequence is at most
            // endseq.
            IndexFile.Seek(-DayLineItem.IndexBlockLength, SeekOrigin.End);
            while (IndexFile.Position >= DayLineItem.IndexHeaderLength)
            {
                byte[] seqBuffer = new byte[4];
                IndexFile.Read(seqBuffer, 0, 4);
                if (BitConverter.ToInt32(seqBuffer, 0) == -1)
                {
                    // After reading 4 bytes the stream is 4 past this block's start, so moving
                    // back 4 plus one block lands on the previous block.
                    IndexFile.Seek(-(4+DayLineItem.IndexBlockLength), SeekOrigin.Current);
                    continue;
                }
                int position = BitConverter.ToInt32(seqBuffer, 0);
                IndexFile.Read(seqBuffer, 0, 4);
                // Both fields have been read, 8 bytes, so moving back two blocks reaches the
                // previous block's start when a block is the two Int32 values written per day.
                IndexFile.Seek(-2 * DayLineItem.IndexBlockLength, SeekOrigin.Current);
                int seq = BitConverter.ToInt32(seqBuffer, 0);
                if (seq < beginseq)
                    break;
                if (seq <= endseq)
                {
                    endpos = position;
                    break;
                }
            }

            if (beginpos != -1 &&
                endpos != -1 &&
                beginpos <= endpos)
            {

                DataFile.Seek(beginpos, SeekOrigin.Begin);
                // The <= includes the record that starts at endpos.
                while (DataFile.Position <= endpos)
                {
                    byte[] buffer = new byte[DayLineItem.DataBlockLength];
                    DataFile.Read(buffer, 0, DayLineItem.DataBlockLength);
                    items.Add(new DayLineItem(buffer));
                }
            }

            return items;
        }

        public DayLineItem GetDayLineItem(DateTime date)
        {
            if (date < BeginDate || date > EndDate)
                return null;

            // Day number times block length plus header: BeginDate plus 2 days reads the third
            // block. TimeSpan.Days counts whole days, so a later time of day on the same day reads
            // the same block.
            IndexFile.Seek((date - BeginDate).Days * DayLineItem.IndexBlockLength+DayLineItem.IndexHeaderLength, SeekOrigin.Begin);
            byte[] positionBuffer = new byte[4];
            IndexFile.Read(positionBuffer, 0, 4);
            Int32 position = BitConverter.ToInt32(positionBuffer, 0);
            // An empty day returns null, as does a date outside the stored range.
            if (position == -1)
                return null;
            DataFile.Seek(position, SeekOrigin.Begin);
            byte[] buffer = new byte[DayLineItem.DataBlockLength];
            DataFile.Read(buffer, 0, DayLineItem.DataBlockLength);
            return new DayLineItem(buffer);
        }

        public Int32 GetDayLineCount(DateTime begindate, DateTime enddate)
        {
            if (begindate > enddate)
                return 0;
            // Unlike GetDayLineItems, a range reaching past either stored bound returns 0 instead
            // of being clipped.
            if (begindate < BeginDate || enddate > EndDate)
                return 0;
            var firstAndLastIndex = GetFirstAndLastDayLineIndex(begindate, enddate);
            if (firstAndLastIndex != null)
            {
                // Counts records from the byte span between the first and last filled days; empty
                // days in between have no record and add nothing.
                return (firstAndLastIndex.Item2.Item2 - firstAndLastIndex.Item1.Item2 + DayLineItem.DataBlockLength) / DayLineItem.DataBlockLength;
            }
            else
                return 0;
        }

        public List<DayLineItem> GetAllDayLineItems()
        {
            return GetDayLineItems(this.BeginDate, this.EndDate);
        }
        #region -- 辅助成员 --
        /// <summary>
        /// Returns the date and data offset of the first and last filled days within the range
        /// clipped to the stored dates, or null if none is filled.
        /// </summary>
        private Tuple<Tuple<DateTime, Int32>, Tuple<DateTime, Int32>> GetFirstAndLastDayLineIndex(DateTime begin, DateTime end)
        {
            if (begin > end)
                return null;
            if (end < BeginDate || begin > EndDate)
                return null;
            begin = begin < BeginDate ? BeginDate : begin;
            end = end < EndDate ? end : EndDate;
            Tuple<DateTime, Int32> begintime = null;
            Int32 beginposition = -1;
            IndexFile.Seek((begin - BeginDate).Days * DayLineItem.IndexBlockLength + DayLineItem.IndexHeaderLength, SeekOrigin.Begin);
            // Caps the forward scan at the last block, as measured from the file length.
            var endposition = Math.Min((end - BeginDate).Days * DayLineItem.IndexBlockLength + DayLineItem.IndexHeaderLength, IndexFile.Length - DayLineItem.IndexBlockLength);

            while (IndexFile.Position <= endposition)
            {
                byte[] buffer = new byte[4];
                IndexFile.Read(buffer, 0, 4);
                beginposition = BitConverter.ToInt32(buffer, 0);
                if (beginposition != -1)
                    break;
                else
                {
                    IndexFile.Seek(4, SeekOrigin.Current);
                    // Moves forward one day for each empty block, so begin ends on the day that
                    // was found.
                    begin = begin.AddDays(1);
                }
            }
            IndexFile.Seek(0, SeekOrigin.Begin);
            if (beginposition != -1)
                begintime = new Tuple<DateTime, int>(begin, beginposition);

            Tuple<DateTime, Int32> endtime = null;
            Int32 endPosition = -1;
            IndexFile.Seek((end - BeginDate).Days * DayLineItem.IndexBlockLength + DayLineItem.IndexHeaderLength, SeekOrigin.Begin);
            // Uses the advanced begin, so the backward scan stops at the first filled day. If the
            // forward scan found nothing, begin is past end, this loop never runs, and the method
            // returns null.
            var beginOffset = (begin - BeginDate).Days * DayLineItem.IndexBlockLength + DayLineItem.IndexHeaderLength;
            while (IndexFile.Position >= beginOffset)
            {
                byte[] buffer = new byte[4];
                IndexFile.Read(buffer, 0, 4);
                endPosition = BitConverter.ToInt32(buffer, 0);
                if (endPosition != -1)
                    break;
                else
                {
                    // Steps back to the previous block, as in the Sequence scan, moving end back
                    // one day.
                    IndexFile.Seek(-(4 + DayLineItem.IndexBlockLength), SeekOrigin.Current);
                    end = end.AddDays(-1);
                }
            }

            if (endPosition != -1)
                endtime = new Tuple<DateTime, int>(end, endPosition);

            if (begintime != null && endtime != null)
                return new Tuple<Tuple<DateTime, int>, Tuple<DateTime, int>>(begintime, endtime);
            else
                return null;
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes each stream once and nulls the field; after that the read methods can no longer
        /// use the files.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.IsDisposed)
            {
                if (disposing)
                {
                    //回收托管资源
                    if (DataFile != null)
                    {
                        DataFile.Dispose();
                        DataFile = null;
                    }
                    if (IndexFile != null)
                    {
                        IndexFile.Dispose();
                        IndexFile = null;
                    }
                }
            }
            this.IsDisposed = true;
        }

        #endregion

    }
}
