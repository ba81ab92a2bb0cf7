namespace TradeDay
{
    /// <summary>
    /// Per-exchange source of calendar data; Initialize uses Data when it is non-empty and
    /// otherwise FilePath.
    /// </summary>
    public class TradeDaySetting
    {
        /// <summary>
        /// 交易所ID
        /// </summary>
        public char ExchID { get; set; }
        /// <summary>
        /// 交易日本地文件路径
        /// </summary>
        public string FilePath { get; set; }
        /// <summary>
        /// 交易日文件字节码
        /// </summary>
        public byte[] Data { get; set; }
    }
}
