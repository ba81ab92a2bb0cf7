/*
 * Groups one AmountSetting per instrument kind (stock, future, basket, ETFAR, option, credit) so a
 * user context keeps all its amount limits in one object; each can be read from outside but is
 * assigned only inside this class.
 */
using BLToolkit.Data;
using Cubic.GlobalInfo.DBModels;
using QUABETRO;
using Cubic.Connection;
using Cubic.GlobalInfo.EntityClass;

namespace Cubic.GlobalInfo
{
    /// <summary>
    /// 公共的金额数量设置
    /// </summary>
    public class CommonAmountSetting
    {
        /// <summary>
        /// 股票的数量设置
        /// </summary>
        public AmountSetting StockAmountSetting { get; private set; }
        /// <summary>
        /// 期货的数量设置
        /// </summary>
        public AmountSetting FutureAmountSetting { get; private set; }
        /// <summary>
        /// 篮子的数量设置
        /// </summary>
        public AmountSetting BasketAmountSetting { get; private set; }
        /// <summary>
        /// ETFAR的数量设置
        /// </summary>
        public AmountSetting ETFARAmountSetting { get; private set; }

        /// <summary>
        /// 期权的数量设置
        /// </summary>
        public AmountSetting OptionAmountSetting { get; private set; }

        /// <summary>
        /// 信用交易的数量限制
        /// </summary>
        public AmountSetting CreditAmountSetting { get; private set; }

        /// <summary>
        /// Internal, so only code in this assembly, such as UserContext's field initializer,
        /// creates one. Every property gets its own new AmountSetting here, so none is null after
        /// construction.
        /// </summary>
        internal CommonAmountSetting()
        {
            StockAmountSetting = new AmountSetting();
            FutureAmountSetting = new AmountSetting();
            BasketAmountSetting = new AmountSetting();
            OptionAmountSetting = new AmountSetting();
            CreditAmountSetting = new AmountSetting();
            ETFARAmountSetting = new AmountSetting();
        }
    }
}
