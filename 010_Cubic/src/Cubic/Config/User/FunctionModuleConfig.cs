using System.Collections.Generic;
using System.ComponentModel;
using QuadeRia.Common.Utils;

namespace Cubic.Config.User
{
	/// <summary>
	/// 下单数量配置
	/// </summary>
	public class OptionAmount:ConfigNode{
		/// <summary>
		/// 默认数量
		/// </summary>
		[DefaultValue(1)]
		public int DefaultAmount { get; set; }
		/// <summary>
		/// 数量1
		/// </summary>
		[DefaultValue(1)]
		public int Amount1 { get; set; }
		/// <summary>
		/// 数量2
		/// </summary>
		[DefaultValue(2)]
		public int Amount2 { get; set; }
		/// <summary>
		/// 数量3
		/// </summary>
		[DefaultValue(5)]
		public int Amount3 { get; set; }
		/// <summary>
		/// 与点击次数关联 1表示倍率，2表示区间，3表示历史成交
		/// </summary>
		[DefaultValue(1)]
		public int AmountType { get; set; }
		/// <summary>
		/// Ratio1 倍率1
		/// </summary>
		[DefaultValue(1)]
		public long Ratio1 { get; set; }
		/// <summary>
		/// Ratio2 倍率2
		/// </summary>
		[DefaultValue(2)]
		public long Ratio2 { get; set; }
		/// <summary>
		/// Ratio3 倍率3
		/// </summary>
		[DefaultValue(3)]
		public long Ratio3 { get; set; }
		/// <summary>
		/// 最大下单数量
		/// </summary>
		[DefaultValue(99999L)]
		public long MaxAmount { get; set; }
	}

	/// <summary>
	/// 默认合约配置
	/// </summary>
	public class DefaultSymbolID : ConfigNode
	{
		/// <summary>
		/// 默认股票
		/// </summary>
		[DefaultValue("0600000")]
		public string StockCode { get; set; }

		/// <summary>
		/// 默认指数
		/// </summary>
		[DefaultValue("0000001")]
		public string IndexCode { get; set; }

		/// <summary>
		/// 默认期货
		/// </summary>
		[DefaultValue("")]
		public string FutureCode { get; set; }

		/// <summary>
		/// 默认期权
		/// </summary>
		[DefaultValue("")]
		public string OptionCode { get; set; }
	}

	/// <summary>
	/// 主题设置
	/// </summary>
	public class ThemeSetting : ConfigNode
	{
		/// <summary>
		/// 当前应用的主题
		/// </summary>
		public string CurrentTheme { get; set; }
	}

	/// <summary>
	/// 我的应用Beta版中悬浮钮位置
	/// </summary>
	public class MyAppBetaPos : ConfigNode
	{
		/// <summary>
		/// 各个
		/// </summary>
		public List<MyAppBetaItem> MyAppBetaItem { set; get; }
	}

	/// <summary>
	/// 每项
	/// </summary>
	public class MyAppBetaItem : ConfigNode
	{
		/// <summary>
		/// 关联字符串
		/// </summary>
		public string CubicRelation { set; get; }

		/// <summary>
		/// 离左边距
		/// </summary>
		public double Left { set; get; }

		/// <summary>
		/// 离上边距
		/// </summary>
		public double Top { set; get; }
	}

	/// <summary>
	/// 窗体配置
	/// </summary>
	public class WindowConfig : ConfigNode
	{
		/// <summary>
		/// 窗体节点信息
		/// </summary>
		public List<WindowNode> WindowNode { get; set; }
	}
}
