/*
 * Holds one customer option trading-fee row, matched by exchange, product and serial number, or
 * built as a zero-fee default. GetOptionEstimateQty reads FeeType to choose between adding
 * OpenCloseRate and adding OpenCloseFee.
 */
using System;

namespace Cubic.Account
{
    public sealed class OCustCommision
    {
        #region internal/private methods

        /// <summary>
        /// Fee type '0' with a rate of 0 means an estimate gets nothing added: a cost of 3000 stays
        /// 3000. Each call builds a new object that is not stored.
        /// </summary>
        internal static OCustCommision GetDefaultCustCommision(char exchId, string productId, int contractSerialNo)
        {
            return new OCustCommision()
            {
                ExchID = exchId,
                F_productId = productId,
                ContractSerialNo = contractSerialNo,
                FeeType = '0',
                OpenCloseFee = 0,
                OpenCloseRate = 0,
                ExecuteFee = 0,
                ExecuteRate = 0,
                ValueType = 0
            };
        }

        /// <summary>
        /// Only this assembly can create rows, either from the fee answer or through the default.
        /// </summary>
        internal OCustCommision() { }

        #endregion

        /// <summary>
        /// 市场ID
        /// </summary>
        public char ExchID
        {
            get;
            internal set;
        }

        /// <summary>
        /// 产品代码
        /// </summary>
        public string F_productId
        {
            get;
            internal set;
        }

        /// <summary>
        /// 序号 1, 按产品设置，为0；按合约设置，有具体值
        /// </summary>
        public int ContractSerialNo
        {
            get;
            internal set;
        }

        /// <summary>
        /// 收费方式
        /// </summary>
        public char FeeType
        {
            get;
            internal set;
        }

        /// <summary>
        /// 开平仓收费比例
        /// </summary>
        public double OpenCloseRate
        {
            get;
            internal set;
        }

        /// <summary>
        /// 开平仓收费金额
        /// </summary>
        public double OpenCloseFee
        {
            get;
            internal set;
        }

        /// <summary>
        /// 行权收费比例
        /// </summary>
        public double ExecuteRate
        {
            get;
            internal set;
        }

        /// <summary>
        /// 行权收费金额
        /// </summary>
        public double ExecuteFee
        {
            get;
            internal set;
        }

        /// <summary>
        /// 计价方式 0=按手 1=按金额
        /// </summary>
        public short ValueType
        {
            get;
            internal set;
        }
    }
}
