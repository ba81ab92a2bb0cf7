/*
 * Config nodes for trade settings. TradeSetting nests BasicTrade, which holds sections for sale
 * categories, price strategy, trade window confirmations and order audio. SaleCategory alone uses
 * backing fields with change notification; the other sections use plain auto-properties. The two
 * audio sections compute a default sound file path when constructed.
 */
using QuadeRia.Common.Utils;
using System.ComponentModel;

namespace Cubic.Config.User
{
    public class TradeSetting : ConfigNode
    {
        public BasicTrade BasicTrade 
        { 
            get; 
            set; 
        }
    }

    public class BasicTrade : ConfigNode
    {
        public SaleCategory SaleCategory
        {
            get;
            set;
        }
        public PriceStrategy PriceStrategy
        {
            get;
            set;
        }
        public TradeWindow TradeWindow
        {
            get;
            set;
        }

        public OrderAudio OrderAudio
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so an unset quantity type can be told apart from zero.
        /// </summary>
        public int? QtyType { get; set; }
    }

    public class PriceStrategy : ConfigNode
    {
        /// <summary>
        /// 买指令劣方行情有效性
        /// </summary>
        [DefaultValue("S1")]
        public string BPriceStrategy { get; set; }
    
    
        /// <summary>
        /// 卖指令优方行情有效性
        /// </summary>
        [DefaultValue("B1")]
        public string SPriceStrategy { get; set; }
    }

    /// <summary>
    /// Each backing field is initialized to the same character its DefaultValue attribute declares.
    /// A fresh instance therefore already holds 'S', 'B' and 'B', not the default char.
    /// </summary>
    public class SaleCategory : ConfigNode
    {
        /// <summary>
        /// 买入板块
        /// </summary>
        [DefaultValue('S')]
        public char BuyAreaCategory
        {
            get
            {
                return buyAreaCategory;
            }
            set
            {
                buyAreaCategory = value;
                // Notifies under the literal property name, so renaming the property means
                // renaming this string too.
                NotifyPropertyChanged("BuyAreaCategory");
            }
        }
        /// <summary>
        /// Must stay equal to the DefaultValue above, since the attribute only records the value
        /// and this initializer is what actually sets it.
        /// </summary>
        private char buyAreaCategory = 'S';

        /// <summary>
        /// 卖出板块
        /// </summary>
        [DefaultValue('B')]
        public char SellAreaCategory
        {
            get
            {
                return sellAreaCategory;
            }
            set
            {
                sellAreaCategory = value;
                NotifyPropertyChanged("SellAreaCategory");
            }
        }
        private char sellAreaCategory = 'B';

        /// <summary>
        /// 敲买板块
        /// </summary>
        [DefaultValue('B')]
        public char KnockAreaCategory
        {
            get
            {
                return knockAreaCategory;
            }
            set
            {
                knockAreaCategory = value;
                NotifyPropertyChanged("KnockAreaCategory");
            }
        }
        private char knockAreaCategory = 'B';
    }

    /// <summary>
    /// IsGeneralTradingDelegationConfirm is the flag UCApplyRedeemIF reads to decide whether to
    /// show its confirmation dialog.
    /// </summary>
    public class TradeWindow : ConfigNode
    {
        /// <summary>
        /// 一般交易委托确认
        /// </summary>
        [DefaultValue(true)]
        public bool IsGeneralTradingDelegationConfirm { get; set; }

        /// <summary>
        /// 篮子立即显示
        /// </summary>
        [DefaultValue(true)]
        public bool IsImmediateShow { get; set; }
        /// <summary>
        /// 撤销驱动交易窗口内容
        /// </summary>
        [DefaultValue(false)]
        public bool IsRemoveInfoAfterSentOrder { get; set; }
    }

    public class OrderAudio : ConfigNode
    {
        /// <summary>
        /// 委托成交音频
        /// </summary>
        public OrderKnockAudio OrderKnockAudio { get; set; }

        /// <summary>
        /// 委托失败音频
        /// </summary>
        public OrderFailedAudio OrderFailedAudio { get; set; }
    }

    public class OrderKnockAudio : ConfigNode
    {
        /// <summary>
        /// Both paths start as the full path of Sound/OrderKnock.wav under
        /// GlobalContext.ExecutionPath. GetFullPath resolves any relative parts of that path.
        /// DefaultPath has a private setter, so only this constructor sets it, and AudioPath can
        /// later be changed by the user while DefaultPath keeps the original.
        /// </summary>
        public OrderKnockAudio()
        {
            AudioPath = DefaultPath = global::System.IO.Path.GetFullPath(global::System.IO.Path.Combine(GlobalInfo.GlobalContext.ExecutionPath, "Sound", "OrderKnock.wav"));
        }

        /// <summary>
        /// 设置默认选中的值
        /// </summary>
        [DefaultValue(true)]
        public bool IsEnabled { get; set; }

        /// <summary>
        /// 用户设置的路径
        /// </summary>
        public string AudioPath { get; set; }

        /// <summary>
        /// 默认路径
        /// </summary>
        [QuadeRia.Common.NotAttributeAttribute]
        public string DefaultPath { get; private set; }
    }

    public class OrderFailedAudio : ConfigNode
    {
        /// <summary>
        /// Same scheme as OrderKnockAudio, using OrderFailed.wav.
        /// </summary>
        public OrderFailedAudio()
        {
            AudioPath = DefaultPath = global::System.IO.Path.GetFullPath(global::System.IO.Path.Combine(GlobalInfo.GlobalContext.ExecutionPath, "Sound", "OrderFailed.wav"));
        }
        /// <summary>
        /// 设置默认选中的值
        /// </summary>
        [DefaultValue(true)]
        public bool IsEnabled { get; set; }

        /// <summary>
        /// 用户设置的路径
        /// </summary>
        public string AudioPath { get; set; }

        /// <summary>
        /// 默认路径
        /// </summary>
        [QuadeRia.Common.NotAttributeAttribute]
        public string DefaultPath { get; private set; }
    }
}
