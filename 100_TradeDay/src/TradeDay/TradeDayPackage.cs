/*
 * Parses and queries a compact trading-day calendar: a 16-byte header holding begin and end
 * DateTime values, followed by one bit per calendar day from begin to end inclusive, set when that
 * day is a trading day. TradeDayHeader decodes and re-encodes the header. TradeDayPackage checks
 * that the body length matches the date span, then maps a date to a byte index and a 1-based bit
 * offset counted from the most significant bit. IsTradeDay and TradeDayCount throw
 * TradeDayException for dates outside the header range, and ToBinary rebuilds the same layout the
 * constructor accepts.
 */
using System;
using System.Linq;
using System.IO;

namespace TradeDay
{
    /// <summary>
    /// 交易日配置头部，记录起止日期
    /// </summary>
    public class TradeDayHeader
    {
        /// <summary>
        /// 起始日期
        /// </summary>
        public DateTime BeginDate
        {
            get;
            private set;
        }

        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime EndDate
        {
            get;
            private set;
        }

        internal TradeDayHeader(byte[] headerdata)
        {if (headerdata == null)
            {
                throw new TradeDayException("头部数据不能为空");
            }
            if (headerdata.Count() != 16)
            {
                throw new TradeDayException("头部数据必须是16位");
            }
            // Begin is the Int64 at byte 0 and end the one at byte 8, each a DateTime.ToBinary
            // value, matching what ToBinary writes.
            DateTime begin = DateTime.FromBinary(BitConverter.ToInt64(headerdata, 0));
            DateTime end = DateTime.FromBinary(BitConverter.ToInt64(headerdata, 8));
            if (begin > end)
            {
                throw new TradeDayException("开始日期不能晚于结束日期");
            }
            BeginDate = begin;
            EndDate = end;
        }

        internal byte[] ToBinary()
        {
            byte[] data = new byte[16];
            // The BinaryWriter fills the fixed 16-byte array in place, so data holds the encoded
            // header once the writers are disposed.
            using (MemoryStream ms = new MemoryStream(data))
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    bw.Write(BeginDate.ToBinary());
                    bw.Write(EndDate.ToBinary());
                }
            }
            return data;
        }
    }

    /// <summary>
    /// 封装了交易日查询接口
    /// </summary>
    public class TradeDayPackage
    {
        /// <summary>
        /// 用最高位（即1）来代表交易日
        /// </summary>
        private static readonly byte Left1Value = 128;

        /// <summary>
        /// 交易日配置头部
        /// </summary>
        public readonly TradeDayHeader Header;        

        /// <summary>
        /// 交易日配置主体，每一位代表一个交易日
        /// </summary>
        private readonly byte[] Data;

        private TradeDayPackage(byte[] data)
        {
            if (data == null)
            {
                throw new TradeDayException("数据不能为空");
            }
            int count = data.Count();
            if (count < 16)
            {
                throw new TradeDayException("数据长度不足16位");
            }
            Header = new TradeDayHeader(data.Take(16).ToArray());
            int remain;
            // The body needs one bit per day in the inclusive range, rounded up to whole bytes: a
            // 365-day span gives 45 remainder 5, so 46 bytes, and the whole input must then be
            // exactly 62 bytes.
            int dataSize = Math.DivRem((Header.EndDate - Header.BeginDate).Days + 1, 8, out remain);
            if (remain > 0)
            {
                dataSize++;
            }
            if (count != dataSize + 16)
            {
                throw new TradeDayException("数据长度不符合起止日期的配置");
            }
            this.Data = new byte[dataSize];
            // Only the body is kept here; the header bytes are represented by Header.
            Buffer.BlockCopy(data, 16, this.Data, 0, dataSize);
        }

        /// <summary>
        /// 创建交易日
        /// </summary>
        /// <param name="data">字节数组</param>
        public static TradeDayPackage CreateTradeDayPackage(byte[] data)
        {
            return new TradeDayPackage(data);
        }

        public static TradeDayPackage CreateTradeDayPackage(string path)
        {
            // The whole file is read into memory and then parsed exactly like the byte-array
            // overload.
            if (!File.Exists(path))
            {
                throw new IOException(string.Format("找不到文件{0}", path));
            }
            byte[] data;
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                int size = Convert.ToInt32(fs.Length);
                data = new byte[size];
                fs.Read(data, 0, size);
            }
            return new TradeDayPackage(data);
        }

        /// <summary>
        /// 是否交易日
        /// </summary>
        /// <param name="dt">查询日期</param>
        public bool IsTradeDay(DateTime dt)
        {
            if (!VerifyDate(dt))
            {
                throw new TradeDayException(string.Format("{0}不在交易日配置区间内", dt));
            }
            Tuple<int, int> target = GetIndexAndOffset(dt);

            // Shifting left by offset minus 1 moves the wanted bit to bit 7, where masking with
            // 128 tests it; offset 3 shifts by 2, so the original 0x20 bit is the one tested.
            return Left1Value == (Data[target.Item1] << (byte)(target.Item2 - 1) & Left1Value);
        }

        /// <summary>
        /// 交易日跨度
        /// </summary>
        public int TradeDayCount(DateTime begindate, DateTime enddate)
        {
            if (!VerifyDate(begindate))
            {
                throw new TradeDayException(string.Format("开始日期{0}不在交易日配置区间内", begindate));
            }
            if (!VerifyDate(enddate))
            {
                throw new TradeDayException(string.Format("结束日期{0}不在交易日配置区间内", enddate));
            }
            if (begindate.Date > enddate.Date)
            {
                throw new TradeDayException("开始日期不能晚于结束日期");
            }
            Tuple<int, int> begintarget = GetIndexAndOffset(begindate);
            Tuple<int, int> endtarget = GetIndexAndOffset(enddate);
            int count = 0;
            // When both dates share a byte, only the bits between their offsets count. Otherwise
            // the first byte counts from its offset to the end, the middle bytes count whole, and
            // the last byte counts up to its offset. Both ends are inclusive.
            if (begintarget.Item1 == endtarget.Item1)
            {
                count = Get1Num(Data[begintarget.Item1], begintarget.Item2, endtarget.Item2);
            }
            else
            {
                count += Get1Num(Data[begintarget.Item1], begintarget.Item2, 8);
                for (int i = begintarget.Item1 + 1; i < endtarget.Item1; i++)
                {
                    count += Get1Num(Data[i]);
                }
                count += Get1Num(Data[endtarget.Item1], 1, endtarget.Item2);
            }
            return count;
        }

        /// <summary>
        /// 生成交易日配置二进制码
        /// </summary>
        public byte[] ToBinary()
        {
            return Header.ToBinary().Concat(Data).ToArray();
        }

        private bool VerifyDate(DateTime dt)
        {
            return dt.Date >= Header.BeginDate && dt.Date <= Header.EndDate;
        }

        /// <summary>
        /// 数出1的个数，从高往低数，其中范围为begin-end，超出8的算到8
        /// </summary>
        private int Get1Num(byte num, int beginoffset = 1, int endoffset = 8)
        {
            int count = 0;
            // Offsets are clamped to 1..8; num is shifted left each step so the bit under test is
            // always the top one.
            beginoffset = Math.Max(1, beginoffset);
            endoffset = Math.Min(endoffset, 8);
            for (int i = 1; i <= 8; i++)
            {
                if (i >= beginoffset && i <= endoffset)
                {
                    if ((num & Left1Value) == Left1Value)
                    {
                        count++;
                    }
                }
                num <<= 1;
            }
            return count;
        }

        private Tuple<int, int> GetIndexAndOffset(DateTime dt)
        {
            int remain;
            // Days since begin plus one are split into bytes of eight: day 0 gives byte 0, offset
            // 1; day 7 leaves remainder 0, which is corrected to byte 0, offset 8; day 8 starts
            // byte 1 at offset 1.
            int byteIndex = Math.DivRem((dt.Date - Header.BeginDate).Days + 1, 8, out remain);
            if (remain == 0)
            {
                byteIndex--;
                remain = 8;
            }
            return new Tuple<int, int>(byteIndex, remain);
        }
    }
}
