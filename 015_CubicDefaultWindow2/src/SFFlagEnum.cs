namespace Cubic.DefaultWindow2
{
    /// <summary>
    /// 首页的区域位置（DefaultWindow 的 SFFlag/TabSFFlag，以 char 存放）。字母与账户属性
    /// （AccountCenter 的 'S' 股票、'C' 信用、'F' 期货、'O' 期权）相同；'I' 指数，' ' 无。
    /// </summary>
    public static class SFFlagEnum
    {
        public enum ScorillBarPosition
        {
            None = ' ',
            Stock = 'S',
            Credit = 'C',
            Future = 'F',
            Option = 'O',
            Index = 'I'
        }
    }

    /// <summary>
    /// 交易所代码（SymbolBase.ExchID）。期货的四个取 095 QuotationCenter 的市场对应：QFF 'F'、QSF 'S'、
    /// QDF 'D'、QZF 'Z'；沪、深取 '0'、'1'（027、042 的用法）。BJE、SH3、HKEX 只在 DefaultWindow 未被调用的
    /// IsStockExchage 中出现，没有哪一部分给出其代码：取不与任何交易所相同的值。
    /// </summary>
    public enum ExchangeID
    {
        SSE = '0',
        SZSE = '1',
        CFE = 'F',
        SHFE = 'S',
        DCE = 'D',
        CZC = 'Z',
        BJE = 0xFFF0,
        SH3 = 0xFFF1,
        HKEX = 0xFFF2
    }

    /// <summary>
    /// 融资融券标的标志（CreditStock 的 Int16 标志）的取值。
    /// </summary>
    public enum TrueOrFalse
    {
        False = 0,
        True = 1
    }
}
