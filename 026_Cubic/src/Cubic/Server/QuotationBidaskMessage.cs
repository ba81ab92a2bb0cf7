using System;

namespace Cubic.Server
{
    /// <summary>
    /// Code 1002 is an order book of ten buy and ten sell levels. Level 1 is the best price, and
    /// each price field pairs with the quantity field of the same number.
    /// </summary>
    public class QuotationBidaskMessage : MessageBase
    {
        /// <summary>
        /// 消息号 1002:五档盘口
        /// </summary>
        public const UInt32 MSGCODE = 1002;

        /// <summary>
        /// 交易所代码
        /// </summary>
        /// <remarks>
        /// 0:默认 1: 上海 2：深圳 3：中金的SSE现货市场 4：中金的CF期货市场（/*业务还未确定*/)
        /// </remarks>
        public Char ExchId { get; set; }
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StkId { get; set; }
        /// <summary>
        /// 证券名称
        /// </summary>
        /// <remarks>
        /// 中文表示
        /// </remarks>
        public string StkName { get; set; }
        /// <summary>
        /// 行情发生时间
        /// </summary>
        public Int64 OccurTime { get; set; }
        /// <summary>
        /// 申买价格1
        /// </summary>
        public Double BuyPrice1 { get; set; }
        /// <summary>
        /// 申买价格2
        /// </summary>
        public Double BuyPrice2 { get; set; }
        /// <summary>
        /// 申买价格3
        /// </summary>
        public Double BuyPrice3 { get; set; }
        /// <summary>
        /// 申买价格4
        /// </summary>
        public Double BuyPrice4 { get; set; }
        /// <summary>
        /// 申买价格5
        /// </summary> 
        public Double BuyPrice5 { get; set; }
        /// <summary>
        /// 申买价格6
        /// </summary> 
        public Double BuyPrice6 { get; set; }
        /// <summary>
        /// 申买价格7
        /// </summary> 
        public Double BuyPrice7 { get; set; }
        /// <summary>
        /// 申买价格8
        /// </summary> 
        public Double BuyPrice8 { get; set; }
        /// <summary>
        /// 申买价格9
        /// </summary>
        public Double BuyPrice9 { get; set; }
        /// <summary>
        /// 申买价格10
        /// </summary>
        public Double BuyPrice10 { get; set; }
        /// <summary>
        /// 申卖价格1
        /// </summary>
        public Double SellPrice1 { get; set; }
        /// <summary>
        /// 申卖价格2
        /// </summary>
        public Double SellPrice2 { get; set; }
        /// <summary>
        /// 申卖价格3
        /// </summary>
        public Double SellPrice3 { get; set; }
        /// <summary>
        /// 申卖价格4
        /// </summary>
        public Double SellPrice4 { get; set; }
        /// <summary>
        /// 申卖价格5
        /// </summary>
        public Double SellPrice5 { get; set; }
        /// <summary>
        /// 申卖价格6
        /// </summary>
        public Double SellPrice6 { get; set; }
        /// <summary>
        /// 申卖价格7
        /// </summary>
        public Double SellPrice7 { get; set; }
        /// <summary>
        /// 申卖价格8
        /// </summary>
        public Double SellPrice8 { get; set; }
        /// <summary>
        /// 申卖价格9
        /// </summary>
        public Double SellPrice9 { get; set; }
        /// <summary>
        /// 申卖价格10
        /// </summary>
        public Double SellPrice10 { get; set; }
        /// <summary>
        /// 申买数量1
        /// </summary>
        public Double BuyQty1 { get; set; }
        /// <summary>
        /// 申买数量2
        /// </summary>
        public Double BuyQty2 { get; set; }
        /// <summary>
        /// 申买数量3
        /// </summary>
        public Double BuyQty3 { get; set; }
        /// <summary>
        /// 申买数量4
        /// </summary>
        public Double BuyQty4 { get; set; }
        /// <summary>
        /// 申买数量5
        /// </summary>
        public Double BuyQty5 { get; set; }
        /// <summary>
        /// 申买数量6
        /// </summary>
        public Double BuyQty6 { get; set; }
        /// <summary>
        /// 申买数量7
        /// </summary>
        public Double BuyQty7 { get; set; }
        /// <summary>
        /// 申买数量8
        /// </summary>
        public Double BuyQty8 { get; set; }
        /// <summary>
        /// 申买数量9
        /// </summary>
        public Double BuyQty9 { get; set; }
        /// <summary>
        /// 申买数量10
        /// </summary>
        public Double BuyQty10 { get; set; }
        /// <summary>
        /// 申卖数量1
        /// </summary> 
        public Double SellQty1 { get; set; }
        /// <summary>
        /// 申卖数量2
        /// </summary>
        public Double SellQty2 { get; set; }
        /// <summary>
        /// 申卖数量3
        /// </summary>
        public Double SellQty3 { get; set; }
        /// <summary>
        /// 申卖数量4
        /// </summary>
        public Double SellQty4 { get; set; }
        /// <summary>
        /// 申卖数量5
        /// </summary>
        public Double SellQty5 { get; set; }
        /// <summary>
        /// 申卖数量6
        /// </summary>
        public Double SellQty6 { get; set; }
        /// <summary>
        /// 申卖数量7
        /// </summary>
        public Double SellQty7 { get; set; }
        /// <summary>
        /// 申卖数量8
        /// </summary>
        public Double SellQty8 { get; set; }
        /// <summary>
        /// 申卖数量9
        /// </summary>
        public Double SellQty9 { get; set; }
        /// <summary>
        /// 申卖数量10
        /// </summary>
        public Double SellQty10 { get; set; }
        /// <summary>
        /// 委买总量差
        /// </summary>
        public Int64 TotalBuyQtyDiff { get; set; }
        /// <summary>
        /// 委卖总量差
        /// </summary>
        public Int64 TotalSellQtyDiff { get; set; }
        /// <summary>
        /// 委比
        /// </summary>
        public Int64 VolumeDiff { get; set; }
        /// <summary>
        /// 求委比使用的总委托数量的2次方和
        /// </summary>
        public Double VolumeRate { get; set; }
        /// <summary>
        /// 委买笔数
        /// </summary>
        public Int64 TotalBuyQty { get; set; }
        /// <summary>
        /// 委买均价
        /// </summary>
        public Double BuyAvgPrice { get; set; }
        /// <summary>
        /// 委卖笔数
        /// </summary>
        public Int64 TotalSellQty { get; set; }
        /// <summary>
        /// 委卖均价
        /// </summary>
        public Double SellAvgPrice { get; set; }
        
        /// <summary>
        /// The MsgCode is fixed at 1002. Quantities are Double while the aggregate counts are
        /// Int64.
        /// </summary>
        public QuotationBidaskMessage()
            :base(MSGCODE)
        {
        }

        
    }
}
