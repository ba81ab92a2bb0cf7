/*
 * Adds nothing to BatchOrderBase<BatchOrderItem>: both constructors pass the serial number, name,
 * order time and config to the base, and one also passes an initial list of BatchOrderItem rows.
 */
using System.Collections.Generic;
using QuadeRia.Common;
using QuadeRia.Common.Utils;
using System.Runtime.CompilerServices;
using Cubic.Account;
using QuadeRia.Common.Helpers;
using Cubic.Quotation;
 

namespace Cubic.Trade.BaseBusiness.BatchOrder.GroupOrder
{
    /// <summary>
    /// 组合批量下单
    /// </summary>
    public class GroupBatchOrder : BatchOrderBase<BatchOrderItem>
    {
        public GroupBatchOrder(long batchSerialNo, string groupOrderName, long orderTime, BatchOrderConfig config, List<BatchOrderItem> items)
            :base(batchSerialNo,groupOrderName,orderTime,config, items)
        {}
        public GroupBatchOrder(long batchSerialNo, string groupOrderName, long orderTime, BatchOrderConfig config)
            : base(batchSerialNo,groupOrderName,orderTime, config)
        { }


    }
}
