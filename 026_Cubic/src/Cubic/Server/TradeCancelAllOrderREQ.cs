using System;

namespace Cubic.Server
{
    /// <summary>
    /// 委托删除请求消息。
    /// </summary>
    public class TradeCancelAllOrderREQ : MessageBase
    {
        /// <summary>
        /// 消息号 2005:委托取消
        /// </summary>
        public const UInt32 MSGCODE = 2005;

        /// <summary>
        /// 批次流水号
        /// </summary>
        public string BatchSerialNo { get; set; }

		/// <summary>
		/// Code 2005. BatchSerialNo is a string here, while the other batch messages use Int64.
		/// </summary>
		public TradeCancelAllOrderREQ()
            : base(MSGCODE)
        {
        }
    }
}
