using System;

namespace Cubic.Server
{
    /// <summary>
    /// 账户资金查询响应。
    /// </summary>
    public class AccountInfoAns : MessageBase
    {
        /// <summary>
        /// 消息号 2012:账户资金查询响应
        /// </summary>
        public const UInt32 MSGCODE = 2012;

        /// <summary>
        /// 可用资金
        /// </summary>
        public Double UsableAmt { get; set; }
        /// <summary>
        /// 合约冻结保证金
        /// </summary>
        public Double MarginUsedAmt { get; set; }

        /// <summary>
        /// 资金实时风险度
        /// </summary>
        public Double RealRiskDegree { get; set; }

        /// <summary>
        /// 交易冻结资金
        /// </summary>
        public Double TradeFrozeAmt { get; set; }

        /// <summary>
        /// Code 2012 carries the funds figures for the requested account.
        /// </summary>
        public AccountInfoAns()
            : base(MSGCODE)
        {
        }
    }
}
