using System.ComponentModel.DataAnnotations;

namespace Cubic.Quotation
{
    /// <summary>
    /// These are public consts, so their values are compiled into callers. Changing one requires
    /// rebuilding every consuming assembly.
    /// </summary>
    public static class SystemMarketStatus
    {
        /// <summary>
        /// 开盘前
        /// </summary>
        public const string PREOPEN = "PREOPEN";

        /// <summary>
        /// 交易中（开盘）
        /// </summary>
        public const string OPEN = "OPEN";

        /// <summary>
        /// 清盘状态
        /// </summary>
        public const string CLOSE = "CLOSE";
    }
}
