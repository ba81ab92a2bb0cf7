/*
 * MinuteLineItem holds one minute bar and converts it to and from a fixed 52-byte binary block.
 * ToBinary writes the fields in exactly the order the internal byte-array constructor reads them,
 * so the two must change together along with DataBlockLength. Prices travel as 32-bit integer
 * thousandths while volume, amount and average price keep their full width. Equality and hashing
 * look only at OccurTime, so records are keyed by their minute.
 */
using System;
using System.IO;

namespace QHDAP
{
    /// <summary>
    /// 分钟线记录
    /// </summary>
    public sealed class MinuteLineItem
    {
        /// <summary>
        /// IndexHeaderLength is 8 bytes and IndexBlockLength is 12 bytes, each the sum of the
        /// listed primitive sizes.
        /// </summary>
        internal static readonly int IndexHeaderLength = sizeof(int) + sizeof(int);
        internal static readonly int IndexBlockLength = sizeof(long) + sizeof(int);
        /// <summary>
        /// 8 + 4 + 4 + 4 + 4 + 4 + 8 + 8 + 8 = 52 bytes, one slot per field in the read/write order
        /// below.
        /// </summary>
        internal static readonly int DataBlockLength = sizeof(long) + sizeof(int) + sizeof(int) + sizeof(int) + sizeof(int) + sizeof(int) + sizeof(long) + sizeof(double) + sizeof(double);

        /// <summary>
        /// 通过原始数据创建一个分钟线记录实例
        /// </summary>
        /// <param name="data">原始数据</param>
        internal MinuteLineItem(byte[] data)
        {
            // Only a block of exactly DataBlockLength bytes is accepted; null, short or long
            // arrays all throw, and the exception message is just the text "data".
            if (data == null || data.Length != DataBlockLength)
            {
                throw new ArgumentException("data");
            }

            using (MemoryStream ms = new MemoryStream(data))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    // DateTime.FromBinary reverses DateTime.ToBinary, so the DateTimeKind written
                    // by ToBinary comes back with the value.
                    this.OccurTime = DateTime.FromBinary(br.ReadInt64());
                    this.DayLineSequence = br.ReadInt32();
                    // Prices were stored as integer thousandths, so a stored 12346 becomes 12.346
                    // here.
                    this.OpenPrice = br.ReadInt32() / 1000.0d;
                    this.HighPrice = br.ReadInt32() / 1000.0d;
                    this.LowPrice = br.ReadInt32() / 1000.0d;
                    this.ClosePrice = br.ReadInt32() / 1000.0d;
                    // Volume, Amount and KnockAvgPrice are read at full width with no scaling, so
                    // they round-trip exactly.
                    this.Volume = br.ReadInt64();
                    this.Amount = br.ReadDouble();
                    this.KnockAvgPrice = br.ReadDouble();
                }
            }
        }

        /// <summary>
        /// 创建一个分笔记录实例
        /// </summary>
        /// <param name="occurTime">日期时间</param>
        /// <param name="dayLineSequence">日K线序号，-1代表未指定</param>
        /// <param name="openPrice">开盘价</param>
        /// <param name="highPrice">最高价</param>
        /// <param name="lowPrice">最低价</param>
        /// <param name="closePrice">收盘价</param>
        /// <param name="volume">成交量</param>
        /// <param name="amount">成交额</param>
        /// <param name="knockAvgPrice">均价</param>
        public MinuteLineItem(
            DateTime occurTime,
            int dayLineSequence,
            double openPrice,
            double highPrice,
            double lowPrice,
            double closePrice,
            long volume,
            double amount,
            double knockAvgPrice)
        {
            // Values are stored as given with no range checks; prices with more than three
            // decimals lose precision once written by ToBinary.
            this.OccurTime = occurTime;
            this.DayLineSequence = dayLineSequence;
            this.OpenPrice = openPrice;
            this.HighPrice = highPrice;
            this.LowPrice = lowPrice;
            this.ClosePrice = closePrice;
            this.Volume = volume;
            this.Amount = amount;
            this.KnockAvgPrice = knockAvgPrice;
        }

        /// <summary>
        /// The MemoryStream wraps the fixed 52-byte array and cannot grow, so writing any extra
        /// field without raising DataBlockLength would throw NotSupportedException.
        /// </summary>
        internal byte[] ToBinary()
        {
            byte[] data = new byte[DataBlockLength];
            using (MemoryStream ms = new MemoryStream(data))
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    bw.Write(this.OccurTime.ToBinary());
                    bw.Write(this.DayLineSequence);
                    // Multiplying by 1000 and rounding to the nearest integer stores thousandths,
                    // so 12.3456 is stored as 12346 and 0.29 * 1000 is stored as 290 despite
                    // floating error. Prices above about
                    // 2147483.647 overflow the int.
                    bw.Write((int)Math.Round(this.OpenPrice * 1000));
                    bw.Write((int)Math.Round(this.HighPrice * 1000));
                    bw.Write((int)Math.Round(this.LowPrice * 1000));
                    bw.Write((int)Math.Round(this.ClosePrice * 1000));
                    bw.Write(this.Volume);
                    bw.Write(this.Amount);
                    bw.Write(this.KnockAvgPrice);
                }
            }
            // The array stays usable after the streams are disposed because the MemoryStream wrote
            // directly into it.
            return data;
        }

        /// <summary>
        /// 分钟时间
        /// </summary>
        public DateTime OccurTime { get; private set; }

        /// <summary>
        /// 日K线序号
        /// </summary>
        public int DayLineSequence { get; private set; }

        /// <summary>
        /// 开盘价
        /// </summary>
        public double OpenPrice { get; private set; }

        /// <summary>
        /// 最高价
        /// </summary>
        public double HighPrice { get; private set; }

        /// <summary>
        /// 最低价
        /// </summary>
        public double LowPrice { get; private set; }

        /// <summary>
        /// 收盘价
        /// </summary>
        public double ClosePrice { get; private set; }

        /// <summary>
        /// 成交量
        /// </summary>
        public long Volume { get; private set; }

        /// <summary>
        /// 成交额
        /// </summary>
        public double Amount { get; private set; }

        /// <summary>
        /// 均价
        /// </summary>
        public double KnockAvgPrice { get; private set; }

        /// <summary>
        /// 判断对象与该对象是否相等
        /// </summary>
        /// <param name="obj">待比较对象</param>
        /// <returns>是否相等</returns>
        public override bool Equals(object obj)
        {
            // Any non-MinuteLineItem, including null, is unequal; otherwise the typed overload
            // decides.
            MinuteLineItem o = obj as MinuteLineItem;
            if (o == null)
            {
                return false;
            }

            return this.Equals(o);
        }

        /// <summary>
        /// 判断某一分笔记录与该记录是否相等
        /// </summary>
        /// <param name="obj">待判断的实例</param>
        /// <returns>是否相等</returns>
        public bool Equals(MinuteLineItem obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Two bars at the same time compare equal even if every price and volume differs;
            // DateTime equality compares ticks only and ignores Kind.
            return this.OccurTime == obj.OccurTime;
        }

        /// <summary>
        /// 获得哈希码
        /// </summary>
        /// <returns>哈希码</returns>
        public override int GetHashCode()
        {
            // Hashing only OccurTime keeps GetHashCode consistent with Equals when items are used
            // as dictionary keys or in sets.
            return this.OccurTime.GetHashCode();
        }
    }
}
