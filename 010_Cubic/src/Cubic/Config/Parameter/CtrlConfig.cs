using System;
using System.Collections.Generic;
using System.ComponentModel;
using QuadeRia.Common.Utils;

namespace Cubic.Config.Parameter
{
	/// <summary>
	/// 控制参数类
	/// </summary>
	public class ControlParas : ConfigNode
	{
		/// <summary>
		/// 控制参数
		/// </summary>
		public ControlPara ControlPara { set; get; }

		/// <summary>
		/// 授权码
		/// </summary>
		public AuthCode AuthCode { set; get; }

	}

	/// <summary>
	/// 显示控制
	/// </summary>
	public class DisplayParas : ConfigNode
	{
		/// <summary>
		/// Shown only through the DisplayParas property on GlobalParaConfig, so it is filled only
		/// by the global parameter file's load.
		/// </summary>
		public DisplayPara DisplayPara { set; get; }
	}

	/// <summary>
	/// 控制参数
	/// </summary>
	public class ControlPara : ConfigNode
	{ 
		/// <summary>
		/// 验证码方式
		/// </summary>
		public string CheckCodeType { get; set; }
	}

	/// <summary>
	/// 授权码
	/// </summary>
	public class AuthCode : ConfigNode
	{
		/// <summary>
		/// 是否允许自动注册授权码
		/// </summary>
		public bool AllowAutoRegistration { get; set; }
	}

	/// <summary>
	/// 显示参数
	/// </summary>
	public class DisplayPara : ConfigNode
	{
		/// <summary>
		/// 菜单对背景的显示
		/// </summary>
		public string MenuDisplay { get; set; }
	}

	/// <summary>
	/// 微服务配置
	/// </summary>
	public class ServerSetting : ConfigNode
	{
		/// <summary>
		/// 微服务是否启动
		/// </summary>
		[DefaultValue(true)]
		public bool Enabled { get; set; }

		/// <summary>
		/// 微服务端口号
		/// </summary>
		[DefaultValue(1688)]
		public uint Port { get; set; }
	}

	/// <summary>
	/// 应用配置
	/// </summary>
	public class MyAppConfig : ConfigNode
	{
		/// <summary>
		/// 应用版本
		/// </summary>
		[DefaultValue("")]
		public string Version { get; set; }

		/// <summary>
		/// 默认应用项列表
		/// </summary>
		public List<DefaultAppItem> Items { get; set; }
	}

	/// <summary>
	/// 默认应用项
	/// </summary>
	public class DefaultAppItem : ConfigNode
	{
		/// <summary>
		/// 节点信息
		/// </summary>
		public string CubicRelation { get; set; }

		/// <summary>
		/// 标记该应用是否可删除
		/// </summary>
		[DefaultValue(true)]
		public bool IsCanDelete { get; set; }
	}

	/// <summary>
	/// 交易相关设置
	/// </summary>
	public class TradeSetting : ConfigNode
	{
		/// <summary>
		/// 是否风险提示信息，true表示不允许修改价格和数量
		/// </summary>
		[DefaultValue(true)]
		public bool IsStockRiskMsgAlarm { get; set; }
	}

	/// <summary>
	/// 登录
	/// </summary>
	public class LogonSetting : ConfigNode
	{ 
		/// <summary>
		/// 是否非校验标识
		/// </summary>
		[DefaultValue('Y')]
		public char NonValidateFlag { get; set; }

		/// <summary>
		/// 是否自动登录交易账户Id
		/// </summary>
		[DefaultValue('N')]
		public char IsAutoLoginAcctId { get; set; }

		/// <summary>
		/// 是否自动登录到交易系统
		/// </summary>
		[DefaultValue('N')]
		public char IsAllowAutoLogin { get; set; }
	}

	/// <summary>
	/// 产品信息
	/// </summary>
	public class ProductInformation : ConfigNode
	{
		/// <summary>
		/// 产品名称
		/// </summary>
		public string ProductName { get; set; }

		/// <summary>
		/// 版本
		/// </summary>
		public string Version { get; set; }

		/// <summary>
		/// 公司
		/// </summary>
		public string CompanyName { get; set; }

		/// <summary>
		/// 公司英文名称
		/// </summary>
		public string CompanyEnName { get; set; }

		/// <summary>
		/// 公司网址
		/// </summary>
		public string WebSite { get; set; }

		/// <summary>
		/// 联系QQ
		/// </summary>
		public string QQ { get; set; }
	}

	/// <summary>
	/// 撤消配置
	/// </summary>
	public class WithdrawSetting : ConfigNode
	{
		/// <summary>
		/// 撤消超时（0表示不超时,单位分钟）
		/// </summary>
		[DefaultValue(60)]
		public int WithdrawTimeout { get; set; }
	}

	/// <summary>
	/// 第三方系统
	/// </summary>
	public class ThirdSystemSetting	: ConfigNode
	{
		/// <summary>
		/// 是否显示第三方系统
		/// </summary>
		public bool IsShowThirdSystem { get; set; }
	}

	/// <summary>
	/// 预约申购
	/// </summary>
	public class PreStockOrderSetting : ConfigNode
	{
		/// <summary>
		/// A char flag, not a bool, like the login flags. The default is 'N', and code that reads
		/// it must compare against the same letters.
		/// </summary>
		[DefaultValue('N')]
		public char IsStart { get; set; }
	}

	/// <summary>
	/// 港股通打新
	/// </summary>
	public class HongKongStockSetting : ConfigNode
	{ 
		/// <summary>
		/// 是否显示港股通的打新行情
		/// </summary>
		public bool ShowQuotation { get; set; }
	}

	/// <summary>
	/// 我的应用Beta版
	/// </summary>
	public class MyAppBeta : ConfigNode
	{
		/// <summary>
		/// Defaults to true. The shown code never sets it; it changes only by loading from file or
		/// by a caller assigning it.
		/// </summary>
		[DefaultValue(true)]
		public bool IsDefault { get; set; }

		/// <summary>
		/// It is null until loading or a caller fills it. Readers must handle null as well as an
		/// empty list.
		/// </summary>
		public List<MyAppType> MyAppTypes { get; set;}
	}

	/// <summary>
	/// A group of app items within MyAppBeta. It carries no fields of its own besides the item
	/// list.
	/// </summary>
	public class MyAppType : ConfigNode
	{
		/// <summary>
		/// It may be null when the file has no items for this group.
		/// </summary>
		public List<MyAppItem> MyAppItems { get; set; }

	}

	/// <summary>
	/// Only the CubicRelation string identifies the item. Duplicates in the list are not rejected
	/// here.
	/// </summary>
	public class MyAppItem : ConfigNode
	{ 
		
		/// <summary>
		/// 该节点信息
		/// </summary>

		public string CubicRelation { get; set; }

	}

	/// <summary>
	/// 菜单配置
	/// </summary>
	public class ToolBarMenu : ConfigNode
	{
		/// <summary>
		/// 固定区菜单
		/// </summary>
		public FixMenus FixMenus { get; set; }

		/// <summary>
		/// 浮动区菜单
		/// </summary>
		public FloatMenus FloatMenus { get; set; }
	}

	/// <summary>
	/// 固定区菜单
	/// </summary>
	public class FixMenus:ConfigNode{
		/// <summary>
		/// 固定区菜单
		/// </summary>
		public List<ShortCutMenu> MyFixMenus { get; set; }
	}

	/// <summary>
	/// 浮动区菜单
	/// </summary>
	public class FloatMenus : ConfigNode
	{
		/// <summary>
		/// 浮动区菜单
		/// </summary>
		public List<ShortCutMenu> MyFloatMenus { get; set; }
	}

	/// <summary>
	/// One shortcut entry in the fixed or floating menu lists. The list order as loaded is the
	/// order kept.
	/// </summary>
	public class ShortCutMenu : ConfigNode
	{
		/// <summary>
		/// It has the same relation-string form as MyAppItem and DefaultAppItem.
		/// </summary>
		public string CubicRelation { get; set; }
	}
	
	/// <summary>
	/// 默认的节点信息
	/// </summary>
	public class DefaultCubicRelation : ConfigNode
	{ 
		/// <summary>
		/// The relation string of the node used by default on the interface. It is null when the
		/// file leaves it out.
		/// </summary>
		public string CubicRelation { get; set; }
	}

	/// <summary>
	/// 悬浮资金
	/// </summary>
	public class FloatAccoutCfg:ConfigNode
	{
		/// <summary>
		/// Off by default, so the floating funds panel stays hidden unless the file turns it on.
		/// </summary>
		[DefaultValue(false)]
		public bool Show { get; set; }
	}

	/// <summary>
	/// 打开窗口设置
	/// </summary>
	public class OpenWindowsSetting : ConfigNode
	{
		/// <summary>
		/// This has no DefaultValue attribute, so a missing entry gives false, the CLR default for
		/// bool.
		/// </summary>
		public bool IsOpenLastClosedWindows { get; set; }
	}
}
