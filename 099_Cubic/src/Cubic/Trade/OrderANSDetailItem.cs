/*
 * Holds the result for one line of an order answer: the serial number, ErrCode and ErrMsg, and the
 * order fields echoed back. The internal constructor copies every field from the protocol detail
 * item and turns its OrderTime into a DateTime through DateTimeHelper. BatchOrderProxyChild treats
 * any ErrCode other than ErrorMessages.SUCCESS as a failure and maps a nonzero SerialNo back to
 * its item.
 */
using System;
using System.Collections.Generic;
using Protocol;
using QuadeRia.Common.Helpers;
namespace Cubic.Trade
{
    /// <summary>
    /// 委托流水明细
    /// </summary>
    public sealed class OrderANSDetailItem
    {
        #region Property
        /// <summary>
        /// 委托流水号取到值表示提交成功
        /// </summary>
        public Int64 SerialNo { get; set; }

        /// <summary>
        /// 委托提交异常情形，ANS笔数和take笔数相等
        /// </summary>
        public String ErrCode { get; set; }
        public String ErrMsg { get; set; }

        public Char ExchID { get; set; }

        public String RegID { get; set; }

        public Int64 InternalAcctId { get; set; }

        public Int64 OrderQty { get; set; }

        public String StkID { get; set; }

        public Char BSType { get; set; }

        public Char OCFlag { get; set; }

        public Char MktOrderFlag { get; set; }

        public Double OrderPrice { get; set; }

        public DateTime OrderTime { get; set; }
        #endregion

        public OrderANSDetailItem()
        {

        }
        internal OrderANSDetailItem(TRDTradeOrderANS.TradeOrderDetails.TradeOrderDetailsItem item)
            : this()
        {
            // A null protocol item throws ArgumentNullException, so no detail is ever built
            // half-filled from a missing source.
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            this.SerialNo = item.SerialNo;
            this.InternalAcctId = item.InternalAcctId;
            this.RegID = item.RegID;
            this.BSType = item.BSType;
            this.ErrCode = item.ErrCode;
            this.ErrMsg = item.ErrMsg;
            this.ExchID = item.ExchID;
            this.StkID = item.StkID;
            this.MktOrderFlag = item.MktOrderFlag;
            this.OCFlag = item.OCFlag;
            this.OrderPrice = item.OrderPrice;
            this.OrderQty = item.OrderQty;
            this.OrderTime = DateTimeHelper.ToDateTime(item.OrderTime);
        }
    }
}
