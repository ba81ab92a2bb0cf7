using System;

using BLToolkit.DataAccess;
using BLToolkit.Validation;

using Protocol;

using static Cubic.GlobalInfo.RequestCenter;

namespace Cubic.Quotation
{
    /// <summary>
    /// 最新成交更新
    /// 
    /// 该记录表存储从0点到结束的全部的成交数据
    /// </summary>
    [TableName(Name = "TicksCache")]
    internal class TICKSCACHE : QuadeRia.Common.Database.ModelBase<TICKSCACHE>
    {
        #region 公共属性
        /// <summary>
        /// 证券代码
        /// </summary>
        [Required, MaxLength(7), PrimaryKey(0)]
        public string ServerCode { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        [Required, MaxLength(5), PrimaryKey(1)]
        public int Sequence { get; set; }

        /// <summary>
        /// 成交时间
        /// </summary>
        public DateTime OccurTime { get; set; }

        /// <summary>
        /// 成交价格
        /// </summary>
        public double KnockPrice { get; set; }

        /// <summary>
        /// 价格变化
        /// </summary>
        public double DiffPrice { get; set; }

        /// <summary>
        /// 价格变化百分比
        /// </summary>
        public double DiffRate { get; set; }

        /// <summary>
        /// 本次成交增量
        /// </summary>
        public long Volume { get; set; }

        /// <summary>
        /// 累计成交量
        /// </summary>
        public long TotalVolume { get; set; }

        /// <summary>
        /// 累计成交金额
        /// </summary>
        public double Amount { get; set; }

        /// <summary>
        /// 内盘
        /// </summary>
        public long InnerVolume { get; set; }

        /// <summary>
        /// 外盘
        /// </summary>
        public long OutterVolume { get; set; }

        /// <summary>
        /// 持仓量的净增量
        /// </summary>
        public long PositDiff { get; set; }

        /// <summary>
        /// 成交性质
        /// </summary>
        public string TradeProperties { get; set; }
        #endregion
    }
}
