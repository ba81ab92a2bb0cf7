/*
 * Holds one daily bar and converts it to and from a fixed 48-byte record. The internal constructor
 * reads the record in the order the field comments list, and ToBinary writes it back in the same
 * order, so the two must change together. Prices are stored as Int32 thousandths and the date as
 * an Int32 from Helper. Volume, amount and average price keep their full binary form. Equality and
 * hashing use only the date and Sequence.
 */
using System;
using System.IO;





namespace QHDAP
{
    /// <summary>
    /// 表示商品某天的日线交易数据
    /// </summary>
    public sealed class DayLineItem
    {
        #region 元数据
        /// <summary>
        /// Each is two Int32s, so 8 bytes.
        /// </summary>
        internal static readonly int IndexHeaderLength = sizeof(Int32) + sizeof(Int32);
        internal static readonly int IndexBlockLength = sizeof(Int32) + sizeof(Int32);
        //OccurTime:sizeof(Int32)
        //Sequence:sizeof(Int32)
        //OpenPrice:sizeof(Int32)
        //HighPrice:sizeof(Int32)
        //LowPrice:sizeof(Int32)
        //ClosePrice:sizeof(Int32)
        //Volume:sizeof(Int64)
        //Amount:sizeof(Double)
        //KnockAvgPrice:sizeof(Double)
        internal static readonly int DataBlockLength = 12 * 4;
        #endregion


        /// <summary>
        /// 根据指定二进制数据构造DayLineItem类实例
        /// </summary>
        /// <param name="data"></param>
        internal DayLineItem(byte[] data)
        {
            // The record must be exactly 48 bytes: six Int32 fields (24), one Int64 (8) and two
            // doubles (16). Any other length, or null, throws ArgumentException.
            if (data == null || data.Length != DataBlockLength)
            {
                throw new ArgumentException("data");
            }
            // BinaryReader reads the fields in sequence, little-endian, so the order here must
            // match ToBinary exactly.
            using (MemoryStream ms = new MemoryStream(data))
            {
                using (BinaryReader bw = new BinaryReader(ms))
                {
                    // Int32ToDate throws ArgumentOutOfRangeException if the stored number is not a
                    // valid date.
                    this.OccurTime = bw.ReadInt32().Int32ToDate();
                    this.Sequence = bw.ReadInt32();
                    // Dividing by 1000 undoes the scaling in ToBinary, so a stored 12346 becomes
                    // 12.346.
                    this.OpenPrice = bw.ReadInt32() / 1000d;
                    this.HighPrice = bw.ReadInt32() / 1000d;
                    this.LowPrice = bw.ReadInt32() / 1000d;
                    this.ClosePrice = bw.ReadInt32() / 1000d;
                    this.Volume = bw.ReadInt64();
                    this.Amount = bw.ReadDouble();
                    this.KnockAvgPrice = bw.ReadDouble();
                }
            }
        }
        /// <summary>
        /// 构造日线数据
        /// </summary>
        /// <param name="occurTime">日期</param>
        /// <param name="sequence">当天的日线序列编号</param>
        /// <param name="openPrice">开盘价</param>
        /// <param name="highPrice">最高价</param>
        /// <param name="lowPrice">最低价</param>
        /// <param name="closePrice">收盘价</param>
        /// <param name="volume">成交量</param>
        /// <param name="amount">成交额</param>
        /// <param name="knockAvgPrice">当天成交均价</param>
        public DayLineItem(DateTime occurTime, int sequence, double openPrice, double highPrice, double lowPrice, double closePrice, long volume, double amount, double knockAvgPrice)
        {
            // Values are kept as given, including any time of day in occurTime. Only ToBinary
            // drops the time and rounds the prices.
            this.OccurTime = occurTime;
            this.Sequence = sequence;
            this.OpenPrice = openPrice;
            this.HighPrice = highPrice;
            this.LowPrice = lowPrice;
            this.ClosePrice = closePrice;
            this.Volume = volume;
            this.Amount = amount;
            this.KnockAvgPrice = knockAvgPrice;
        }

        /// <summary>
        /// 获取实例的二进制表示
        /// </summary>
        /// <returns></returns>
        internal byte[] ToBinary()
        {
            // The stream wraps a fixed 48-byte array that cannot grow, so writing past it would
            // throw NotSupportedException instead of extending the record.
            byte[] data = new byte[DataBlockLength];
            using (MemoryStream ms = new MemoryStream(data))
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // DateToInt32 keeps only year, month and day, so any time of day in OccurTime
                    // is lost.
                    bw.Write(this.OccurTime.DateToInt32());
                    bw.Write(this.Sequence);
                    // The value is rounded to the nearest integer after scaling. For example, 12.3456 is stored
                    // as 12346, so only three decimals survive a round trip. A price above about
                    // 2,147,483.647 overflows Int32.
                    bw.Write((Int32)Math.Round(this.OpenPrice * 1000d));
                    bw.Write((Int32)Math.Round(this.HighPrice * 1000d));
                    bw.Write((Int32)Math.Round(this.LowPrice * 1000d));
                    bw.Write((Int32)Math.Round(this.ClosePrice * 1000d));
                    // Volume, Amount and KnockAvgPrice are written unscaled, 8 bytes each.
                    bw.Write(this.Volume);
                    bw.Write(this.Amount);
                    bw.Write(this.KnockAvgPrice);
                }
            }
            return data;
        }
        /// <summary>
        /// 日期。（精确到日，不包含小时、分钟、秒）
        /// </summary>
        public DateTime OccurTime { get; private set; }
        /// <summary>
        /// 当天的日线序列编号，为确保顺序，第1天是0，第2天是1，第3天是2，第4天是3....
        /// </summary>
        public Int32 Sequence { get; private set; }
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
        public Int64 Volume { get; private set; }
        /// <summary>
        /// 成交额
        /// </summary>
        public double Amount { get; private set; }
        /// <summary>
        /// 成交均价
        /// </summary>
        public double KnockAvgPrice { get; private set; }



        /// <summary>
        /// Any DayLineItem with the same date and Sequence counts as equal, even when prices or
        /// volume differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            var typedobj = obj as DayLineItem;
            if (typedobj == null)
            {
                return false;
            }
            return this.Equals(typedobj);
        }
        /// <summary>
        /// 确定当前实例和指定实例是否相等（以日期和序列编号进行比较）
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool Equals(DayLineItem obj)
        {
            if (obj == null)
            {
                return false;
            }
            return this.OccurTime == obj.OccurTime && this.Sequence == obj.Sequence;
        }
        /// <summary>
        /// XOR of the same two parts that Equals compares, so equal items give equal hashes, as
        /// hashed collections require.
        /// </summary>
        public override int GetHashCode()
        {
            return this.OccurTime.GetHashCode() ^ this.Sequence.GetHashCode();
        }
    }
}
