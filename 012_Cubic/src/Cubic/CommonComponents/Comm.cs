using System.Windows;

namespace Cubic.CommonComponents
{
    /// <summary> 证券账号显示格式，用于一些特殊帐号的显示 </summary>
    public enum AcctIDDisplayMode
    {
        /// <summary> 普通证券帐号 </summary>
        StockMode,
        /// <summary> 期货帐号 </summary>
        FutureMode,
        /// <summary> 信用帐号 </summary>
        CreditMode,
        /// <summary> 融资融券帐号 </summary>
        LegalCreditMode,
        /// <summary> 股票期权 </summary>
        StockOption,
        /// <summary> 金融指数期权 </summary>
        StockIndexOption,
        /// <summary> 全部期权 </summary>
        AllOption,
        /// <summary> 合法化的股票期权 </summary>
        LegalStockOption,
        /// <summary> 全部显示模式 </summary>
        ALL,
        /// <summary> 权证行权 </summary>
        StockRSOrder,
        /// <summary>
        /// 新股申购
        /// </summary>
        IPO,
        /// <summary>
        /// 积分账户
        /// </summary>
        JS
    }


    /// <summary> 资金账户类型 </summary>
    public enum AmountType
    {
        /// <summary> 股票资金账户 </summary>
        Stock,
        /// <summary> 期货资金账户 </summary>
        Future,
        /// <summary> 期权资金账户 </summary>
        Option,
        /// <summary> 信用资金账户 </summary>
        Credit
    }
}
