using Cubic.Wizard;
using System.Windows.Media.Effects;

namespace Cubic.CommonComponents.RiskPrompt
{
    /// <summary>
    /// 外部与提示界面交互的数据类
    /// </summary>
    public class RiskMessage
    {
        /// <summary>
        /// 消息类型
        /// </summary>
        public string MsgType { get; set; }

        /// <summary>
        /// 显示的消息
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 资金账号
        /// </summary>
        public string AcctID { get; set; }
        /// <summary>
        /// 证券账号
        /// </summary>
        public string RegID { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public char ExchID { get; set; }
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StkID { get; set; }
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StkName { get; set; }
        /// <summary>
        /// 委托类型
        /// </summary>
        public string OrderType { get; set; }

        /// <summary>
        /// 双击后显示的风控细节界面类型标记
        /// </summary>
        public int DetailFlag { get; set; }
    }
}
