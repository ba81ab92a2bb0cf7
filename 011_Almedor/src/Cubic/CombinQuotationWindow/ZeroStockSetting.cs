using QuadeRia.Common.Utils;

namespace Cubic.CombinQuotationWindow
{
    /// <summary>
    /// 标准券配置
    /// </summary>
    public class ZeroStockSetting : WindowNode
    {
        /// <summary>
        /// 标准券(上海)ID
        /// </summary>
        public string ShangHaiSymbolID { get; set; }

        /// <summary>
        /// 标准券(深圳)ID
        /// </summary>
        public string ShenZhenSymbolID { get; set; }
    }
}
