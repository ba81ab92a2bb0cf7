/*
 * Holds one customer option margin row, matched by exchange, product and serial number, or built
 * as a default. GetOptionMarginUsedAmt reads FeeType to choose between the rate formula and
 * MarginAmt per contract.
 */
using System;

namespace Cubic.Account
{
    public sealed class OCustMargin
    {
        #region internal/private methods

        /// <summary>
        /// The default uses the rate formula with both rates at 0.2, so a call on an underlying
        /// closing at 10 gets at least 2 per unit plus settlement. Each call builds a new object.
        /// </summary>
        internal static OCustMargin GetDefaultCustMargin(char exchId, string productId, int contractSerialNo)
        {
            return new OCustMargin()
            {
                ExchID = exchId,
                F_productId = productId,
                ContractSerialNo = contractSerialNo,
                FeeType = '0',
                MarginAmt = 0,
                MarginRate1 = 0.2,
                MarginRate2 = 0.2,
                ValueType = 0
            };
        }

        /// <summary>
        /// Only this assembly can create rows, either from the margin answer or through the
        /// default.
        /// </summary>
        internal OCustMargin() { }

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
        /// 收费方式 0=按标准 1=按金额
        /// </summary>
        public char FeeType
        {
            get;
            internal set;
        }

        /// <summary>
        /// 保证金比例1
        /// </summary>
        public double MarginRate1
        {
            get;
            internal set;
        }

        /// <summary>
        /// 保证金比例2
        /// </summary>
        public double MarginRate2
        {
            get;
            internal set;
        }

        /// <summary>
        /// 保证金金额
        /// </summary>
        public double MarginAmt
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
