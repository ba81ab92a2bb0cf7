using System;

namespace Cubic.Account
{
    /// <summary>
    /// 期货客户保证金率
    /// </summary>
    public sealed class FCustMargin
    {
        /// <summary>
        /// This fallback is built fresh on every call and never stored in CustMargin.
        /// </summary>
        internal static FCustMargin GetDefaultCustMargin(char exchId, string productId, int contractSerialNo)
        {
            return new FCustMargin
            {
                ExchID = exchId,
                F_productId = productId,
                ContractSerialNo = contractSerialNo,
                FeeType = '0',
                MarginAmt = 0,
                MarginRate = 0.2,
                ValueType = 0
            };
        }
        internal FCustMargin()
        {
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string StkID { get; internal set; }

        /// <summary>
        /// 交易所
        /// </summary>
        public char ExchID { get; internal set; }

        /// <summary>
        /// 品种代码
        /// </summary>
        public string F_productId { get; internal set; }

        public int ContractSerialNo { get; internal set; }

        /// <summary>
        /// 收费类型
        /// </summary>
        public char FeeType { get; internal set; }

        /// <summary>
        /// 保证金比例
        /// </summary>
        public double MarginRate { get; internal set; }

        /// <summary>
        /// 保证金金额
        /// </summary>
        public double MarginAmt { get; internal set; }

        /// <summary>
        /// 数值类型
        /// </summary>
        public short ValueType { get; internal set; }

        /// <summary>
        /// 投机套保标识
        /// </summary>
        public string HedgeFlag { get; internal set; }

        /// <summary>
        /// 最后修改时间
        /// </summary>
        public long LastModifyTime { get; internal set; }

        public long InternalAcctId { get; internal set; }

        /// <summary>买卖方向('O': 不分)</summary>
        public char BsType { get; internal set; }

        /// <summary>套保保证金率</summary>
        public double HedgingMarginRate { get; internal set; }

        /// <summary>套利保证金率</summary>
        public double ArbMarginRate { get; internal set; }
    }

    /// <summary>
    /// 客户交易费用（期货）
    /// </summary>
    public sealed class FCustCommision
    {
        /// <summary>
        /// Every fee and rate is 0, so costs computed from this default come to nothing.
        /// </summary>
        internal static FCustCommision GetDefaultCustCommision(char exchId, string productId, int contractSerialNo)
        {
            return new FCustCommision
            {
                ExchID = exchId,
                F_productId = productId,
                ContractSerialNo = contractSerialNo,
                FeeType = '0',
                CloseTodayFee = 0,
                CloseTodayRate = 0,
                OpenCloseFee = 0,
                OpenCloseRate = 0,
                DeliveryFee = 0,
                DeliveryRate = 0,
                ValueType = 0
            };
        }
        internal FCustCommision()
        {
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string StkID { get; internal set; }

        /// <summary>
        /// 交易所
        /// </summary>
        public char ExchID { get; internal set; }

        /// <summary>
        /// 品种代码
        /// </summary>
        public string F_productId { get; internal set; }

        /// <summary>
        /// 保证金系列号
        /// </summary>
        public int ContractSerialNo { get; internal set; }

        /// <summary>
        /// 收费类型
        /// </summary>
        public char FeeType { get; internal set; }

        /// <summary>
        /// 开平仓比率
        /// </summary>
        public double OpenCloseRate { get; set; }

        /// <summary>
        /// 开平仓金额
        /// </summary>
        public double OpenCloseFee { get; internal set; }

        /// <summary>
        /// 平今仓比率
        /// </summary>
        public double CloseTodayRate { get; internal set; }

        /// <summary>
        /// 平今仓金额
        /// </summary>
        public double CloseTodayFee { get; internal set; }

        /// <summary>
        /// 交割比率
        /// </summary>
        public double DeliveryRate { get; internal set; }

        /// <summary>
        /// 交割金额
        /// </summary>
        public double DeliveryFee { get; internal set; }

        /// <summary>
        /// 数值类型
        /// </summary>
        public short ValueType { get; internal set; }

        /// <summary>
        /// 投机套保标识
        /// </summary>
        public F_HedgeFlag HedgeFlag { get; internal set; }

        /// <summary>
        /// 最后修改时间
        /// </summary>
        public long LastModifyTime { get; internal set; }
    }

    /// <summary>
    /// 期货期权客户保证金率 (QRYOptionFutCustMarginANS)
    /// </summary>
    public sealed class FOptionCustMargin
    {
        /// <summary>No rate for the product: a record that asks no margin.</summary>
        internal static FOptionCustMargin GetDefaultCustMargin(char exchId, string productId, int contractSerialNo)
        {
            return new FOptionCustMargin { ExchID = exchId, F_productId = productId, ContractSerialNo = contractSerialNo, FeeType = '0' };
        }

        public char ExchID { get; internal set; }
        public string F_productId { get; internal set; }
        public int ContractSerialNo { get; internal set; }
        public char FeeType { get; internal set; }
        public double MarginRate { get; internal set; }
        public double MarginAmt { get; internal set; }
        public short ValueType { get; internal set; }
    }

    /// <summary>
    /// 期货期权客户手续费 (QRYOptionFutCustTradingFeeANS)
    /// </summary>
    public sealed class FOptionCustCommision
    {
        /// <summary>No fee for the product: every fee and rate is 0.</summary>
        internal static FOptionCustCommision GetDefaultCustCommision(char exchId, string productId, int contractSerialNo)
        {
            return new FOptionCustCommision { ExchID = exchId, F_productId = productId, ContractSerialNo = contractSerialNo, FeeType = '0' };
        }

        public char ExchID { get; internal set; }
        public string F_productId { get; internal set; }
        public int ContractSerialNo { get; internal set; }
        public char FeeType { get; internal set; }
        public double OpenCloseFee { get; internal set; }
        public double OpenCloseRate { get; internal set; }
        public double ExecuteFee { get; internal set; }
        public double ExecuteRate { get; internal set; }
        public short ValueType { get; internal set; }
    }
}
