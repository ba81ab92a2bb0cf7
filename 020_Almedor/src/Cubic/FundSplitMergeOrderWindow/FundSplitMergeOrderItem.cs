/*
 * Builds an order item for exchange-listed fund split or merge requests, whose protocol detail
 * carries one entry per sub-fund. ConvertToMsgItem lets the base class fill the shared order
 * fields and then appends the sub-fund group, while Clone copies those shared fields plus the
 * parameter list.
 */
using System.Collections.Generic;
using QUABETRO;
using Protocol;
using Cubic.Trade;

namespace Cubic.FundSplitMergeOrderWindow
{
    /// <summary>
    /// 上海场内基金合并委托子项
    /// </summary>
    public class FundSplitMergeOrderItem : OrderItem
    {
        /// <summary>
        /// 上海场内基金合并/拆分参数集合
        /// </summary>
        public List<FundSplitMergeParameter> FundSplitMergeInfos { get; set; }

        /// <summary>
        /// 转换成协议对象
        /// </summary>
        protected override Protocol.TRDTradeOrderREQ.OrderDetails.OrderDetailsItem ConvertToMsgItem()
        {
            // The base fills the common order fields first, so this override only adds the
            // split/merge part.
            Protocol.TRDTradeOrderREQ.OrderDetails.OrderDetailsItem orderItem = base.ConvertToMsgItem();
            FundSpliteMerge fundSpliteMerge = new FundSpliteMerge();
            // The group is created before the loop so that each entry can be added to its Items.
            fundSpliteMerge.FundSpliteMergesGroup = new FundSpliteMerge.FundSpliteMerges();
            // FundSplitMergeInfos must be set before conversion: a null list throws here, and an
            // empty list yields an empty group.
            foreach (var fundSplitMergeInfo in FundSplitMergeInfos)
            {
                FundSpliteMerge.FundSpliteMerges.FundSpliteMergesItem item = new FundSpliteMerge.FundSpliteMerges.
                    FundSpliteMergesItem();
                // The four values are copied unchanged, so a rate of 0.5 and a quantity of 1000
                // are sent as 0.5 and 1000.
                item.FundCode = fundSplitMergeInfo.FundCode;
                item.FundName = fundSplitMergeInfo.FundName;
                item.SplitMergeRate = fundSplitMergeInfo.SplitMergeRate;
                item.OrderQty = fundSplitMergeInfo.OrderQty;
                fundSpliteMerge.FundSpliteMergesGroup.Items.Add(item);
            }
            // The group is attached to the detail only after every entry has been added.
            orderItem.SetField(fundSpliteMerge);
            return orderItem;
        }

        /// <summary>
        /// 克隆
        /// </summary>
        public override OrderItem Clone()
        {
            // FundSplitMergeInfos is assigned by reference, so the clone and this item share one
            // list and edits to it show in both.
            return new FundSplitMergeOrderItem
            {
                InternalAcctId = this.InternalAcctId,
                BSType = this.BSType,
                ExchID = this.ExchID,
                OrderQty = this.OrderQty,
                OrigOrderItem = this.OrigOrderItem,
                RegID = this.RegID,
                StkID = this.StkID,
                ByPatchSerialNo = this.ByPatchSerialNo,
                OrderTypeFlag = this.OrderTypeFlag,
                OrderTypeDetailFlag = this.OrderTypeDetailFlag,
                FundSplitMergeInfos = this.FundSplitMergeInfos
            };
        }
    }
    /// <summary>
    /// 子基金信息
    /// </summary>
    public class FundSplitMergeParameter
    {
        /// <summary>
        /// 子基金代码
        /// </summary>
        public string FundCode { get; set; }
        /// <summary>
        /// 子基金名称
        /// </summary>
        public string FundName { get; set; }
        /// <summary>
        /// 子基金成份份额
        /// </summary>
        public double SplitMergeRate { get; set; }
        /// <summary>
        /// 可换成数量
        /// </summary>
        public long OrderQty { get; set; }
    }
}
