using System;
using System.Linq;
using QuadeRia.Common.Config;
using QuadeRia.Common.Utils;
namespace Cubic.Config
{
	/// <summary>
	/// 程序配置节点信息
	/// </summary>
	public static class ConfigTool
	{
		/// <summary>
		/// User 用户相关配置
		/// </summary>
		private static UserConfig UserConfigObject;

		/// <summary>
		/// Common 系统相关配置
		/// </summary>
		private static SystemConfig CommonConfigObject;

		/// <summary>
		/// Global 程序全局参数
		/// </summary>
		private static GlobalParaConfig GlobalParaConfigObject;

		/// <summary>
		/// 获取User留下的节点信息
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="node"></param>
		public static void GetNodeInUserConfig<T>(out T node) where T : ConfigNode,new()
		{
			// The output is never null. When the user config has not been created yet, a new T
			// with default values comes back.
			GetNode<T>(UserConfigObject, out node);
		}

		/// <summary>
		/// 获取User留下的节点信息
		/// </summary>
		/// <typeparam name="TBase">父类</typeparam>
		/// <typeparam name="TChild">子类</typeparam>
		/// <param name="node">父类对象</param>
		public static void GetNodeInUserConfig<TBase,TChild>(out TBase node) where TBase : ConfigNode,new() where TChild : TBase,new()
		{
			// This instance is thrown away, because the out argument is always overwritten by
			// GetNode.
			TChild childNode = new TChild();
			GetNode<TChild>(UserConfigObject, out childNode);
			// GetNode already replaces null, so this ?? is only a second guard. The caller gets a
			// TChild typed as TBase.
			node = childNode ?? new TChild();
		}
		/// <summary>
		/// 保存User用户节点信息
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="node"></param>
		public static void SaveUserConfig<T>(T node) where T : ConfigNode,new()
		{
			// A null node becomes a new T, yet the Save<T> shown here ignores every type except
			// WindowNode. Null input still writes the file again.
			if (node == null)
				node = new T();

			// If CreateUserConfig has not run, nothing is saved and no error is raised.
			if (UserConfigObject != null)
				UserConfigObject.Save<T>(node);
		}

        /// <summary>
        /// 保存User用户节点信息
        /// </summary>
        /// <typeparam name="TBase">父类</typeparam>
        /// <typeparam name="TChild">子类</typeparam>
        /// <param name="node">父类对象</param>
        public static void SaveUserConfig<TBase, TChild>(TBase node) where TBase : ConfigNode, new() where TChild : TBase, new()
		{
            // The save is skipped without notice when the node is not a TChild at run time or the
            // config has not been created.
            if (node != null && node is TChild && UserConfigObject != null)
                UserConfigObject.Save(node as TChild);
		}
		/// <summary>
		/// 创建User配置
		/// </summary>
		/// <param name="configPath"></param>
		public static void CreateUserConfig(string configPath)
		{
			// A later call replaces the user config, unlike the common and global configs, which
			// are created only once.
			UserConfigObject = new UserConfig(configPath, "Cubic.Config.User");
		}
		
		/// <summary>
		/// 获取Common留下的节点信息
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="node"></param>
		public static void GetNodeInCommonConfig<T>(out T node) where T : ConfigNode,new()
		{
			// Like the user getter, it gives a default T when the common config is absent.
			GetNode<T>(CommonConfigObject, out node);
		}
		/// <summary>
		/// Common用户节点信息
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="node"></param>
		public static void SaveCommonConfig<T>(T node) where T : ConfigNode,new()
		{
			// Only a ProxySetting node is stored by SystemConfig.Save<T>. Any other type,
			// including a new T made here, just saves the document again.
			if (node == null)
				node = new T();

			if (CommonConfigObject != null)
				CommonConfigObject.Save<T>(node);
		}

		/// <summary>
		/// 控制Common落地只发生一次
		/// </summary>
		static bool IsCommonCreate = false;

        /// <summary>
        /// 创建Common配置，只创建一次
        /// </summary>
		/// <param name="configPath"></param>
		public static void CreateCommonConfig(string configPath)
		{
            // A second call with another path is ignored, and the first file stays in use.
            if (!IsCommonCreate)
            {
                // The namespace string must match where the Common node classes live, or nodes
                // cannot be mapped to types.
                CommonConfigObject = new SystemConfig(configPath, "Cubic.Config.System");
                IsCommonCreate = true;
            }
		}
		/// <summary>
		/// 获取Global留下的节点信息
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="node"></param>
		public static void GetNodeInGloabalParaConfig<T>(out T node) where T : ConfigNode,new()
		{
			// This config has no save method, so changes made to nodes returned here are never
			// written back.
			GetNode<T>(GlobalParaConfigObject, out node);
		}

		/// <summary>
		/// 将Global参数配置介入进来
		/// </summary>
		/// <param name="configPath"></param>
		public static void CreateGlobalParaConfig(string configPath)
		{
            if (!IsGlobalCreate)
            {
                GlobalParaConfigObject = new GlobalParaConfig(configPath, "Cubic.Config.Parameter");
                IsGlobalCreate = true;
            }
		}

		/// <summary>
		/// 获取节点实体
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="cn"></param>
		/// <param name="node"></param>
		private static void GetNode<T>(ConfigNode cn, out T node) where T : ConfigNode,new()
		{
			// The out parameter must be assigned on every path, even when cn is null.
			node = default(T);
			if (cn != null)
				cn.GetNode<T>(out node);
			// A node missing from the file comes back as new T, with properties at their CLR
			// defaults.
			if (node == null)
				node = new T();
		}

		/// <summary>
		/// 控制Global落地只发生一次
		/// </summary>
		static bool IsGlobalCreate = false;
		}

	/// <summary>
	/// 系统配置节点信息
	/// </summary>
	public class SystemConfig : ConfigNode
	{
		/// <summary>
		/// 节点跟集合
		/// </summary>
		private Document doc;

		/// <summary>
		/// 黄页信息
		/// </summary>
		public Cubic.Config.System.YellowPages YellowPages { get; set; }
		
		/// <summary>
		/// 代理信息
		/// </summary>
		public Cubic.Config.System.ProxySetting ProxySetting { get; set; }
		
		/// <summary>
		/// The document is loaded first, then its root is mapped onto this object's properties.
		/// Load errors from Document are not caught here.
		/// </summary>
		internal SystemConfig(string configPath, string namspace = "")
		{
			doc = new Document();
			doc.Load(configPath, namspace);
			this.LoadConfigInfo(doc.RootNode, namspace);
		}

		/// <summary>
		/// 保存文档信息
		/// </summary>
		internal void Save()
		{
			// Every old child node is removed before the properties are written again. ToList
			// copies the list first so deleting during the loop is allowed.
			if (doc != null && doc.RootNode != null && doc.RootNode.Children != null)
			{
				foreach (Node item in doc.RootNode.Children.ToList())
				{
					item.Delete();
				}
			}
			// This runs even when doc is null. The guard above protects only the delete loop.
			this.UpdateNodeInfo(doc.RootNode);
			// A failed write is swallowed, so callers cannot find out that the file was not saved.
			try
			{
				doc.Save();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Only a ProxySetting replaces a property here. Other node types are dropped, but the
		/// whole document is still saved.
		/// </summary>
		internal void Save<T>(T node) where T : ConfigNode
		{
			if (node == null)
				return;
			if (node != null)
			{
				if (node is Cubic.Config.System.ProxySetting)
					this.ProxySetting = node as Cubic.Config.System.ProxySetting;
			}
			Save();
		}
	}

	/// <summary>
	/// 用户配置节点信息
	/// </summary>
	public class UserConfig : ConfigNode
	{
		/// <summary>
		/// 节点跟集合
		/// </summary>
		private Document doc;

		/// <summary>
		/// 常规配置信息
		/// </summary>
		public Cubic.Config.User.Common Common { get; set; }

		/// <summary>
		/// 热键配置
		/// </summary>
		public Cubic.Config.User.Hotkeys Hotkeys { get; set; }

		/// <summary>
		/// 窗体布局
		/// </summary>
		public Cubic.Config.User.WindowsLayout WindowsLayout { get; set; }

		/// <summary>
		/// 窗体配置
		/// </summary>
		public Cubic.Config.User.WindowConfig WindowConfig { get; set; }

		/// <summary>
		/// 悬浮钮操作
		/// </summary>
		public Cubic.Config.User.MyAppBetaPos MyAppBetaPos { set; get; }

		/// <summary>
		/// Loading order matches SystemConfig: the file is parsed, then the properties are filled
		/// from its root.
		/// </summary>
		internal UserConfig(string configPath, string namspace = "")
		{
			doc = new Document();
			doc.Load(configPath, namspace);
			this.LoadConfigInfo(doc.RootNode, namspace);
		}

		/// <summary>
		/// 保存文档信息
		/// </summary>
		internal void Save()
		{
			// The whole tree is rebuilt from the properties each time, so nodes in the file that
			// no property holds are lost on save.
			if (doc != null && doc.RootNode != null && doc.RootNode.Children != null)
			{
				foreach (Node item in doc.RootNode.Children.ToList())
				{
					item.Delete();
				}
			}
			// As in SystemConfig, this runs even when doc is null.
			this.UpdateNodeInfo(doc.RootNode);
			// Write errors are ignored, as in SystemConfig.
			try
			{
				doc.Save();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Only a WindowNode is merged in. Any other node type only triggers a resave of the
		/// current properties.
		/// </summary>
		internal void Save<T>(T node) where T : ConfigNode
		{
			if (node == null)
				return;

			if (node != null)
			{
				if (node is WindowNode)
				{
					// Any existing entries with the same NodeName are removed first, so each
					// window name appears at most once. This assumes WindowConfig and its list are
					// not null.
					WindowConfig.WindowNode.RemoveAll(o => o.NodeName == node.NodeName);
					WindowNode wn = node as WindowNode;
					// Content stores the node's string form, so it is included in what gets
					// written out.
					wn.Content = wn.NodeToString();
					WindowConfig.WindowNode.Add(wn);
				}
			}
			Save();
		}
	}

	/// <summary>
	/// 程序全局参数配置
	/// </summary>
	public class GlobalParaConfig : ConfigNode
	{
		/// <summary>
		/// 节点跟集合
		/// </summary>
		private Document doc;

		/// <summary>
		/// 控制参数
		/// </summary>
		public Cubic.Config.Parameter.ControlParas ControlParas{set;get;}

		/// <summary>
		/// 显示参数
		/// </summary>
		public Cubic.Config.Parameter.DisplayParas DisplayParas { set; get; }

		/// <summary>
		/// 应用配置
		/// </summary>
		public Cubic.Config.Parameter.MyAppConfig MyAppConfig { set; get; }
		
		/// <summary>
		/// 风险消息提示设置
		/// </summary>
		public Cubic.Config.Parameter.TradeSetting TradeSetting { set; get; }

		/// <summary>
		/// 登录
		/// </summary>
		public Cubic.Config.Parameter.LogonSetting LogonSetting { set; get; }

		/// <summary>
		/// 产品信息
		/// </summary>
		public Cubic.Config.Parameter.ProductInformation ProductInformation { set; get; }

		/// <summary>
		/// 撤消配置
		/// </summary>
		public Cubic.Config.Parameter.WithdrawSetting WithdrawSetting { set; get; }

		/// <summary>
		/// 第三方系统
		/// </summary>
		public Cubic.Config.Parameter.ThirdSystemSetting ThirdSystemSetting { set; get; }

		/// <summary>
		/// 预约申购
		/// </summary>
		public Cubic.Config.Parameter.PreStockOrderSetting PreStockOrderSetting { set; get; }

		/// <summary>
		/// 港股通打新
		/// </summary>
		public Cubic.Config.Parameter.HongKongStockSetting HongKongStockSetting { set; get; }

		/// <summary>
		/// 我的应用Beta版节点信息
		/// </summary>
		public Cubic.Config.Parameter.MyAppBeta MyAppBeta { set; get; }

		/// <summary>
		/// 菜单配置
		/// </summary>
		public Cubic.Config.Parameter.ToolBarMenu ToolBarMenu { set; get; }

		/// <summary>
		/// 界面上默认的节点
		/// </summary>
		public Cubic.Config.Parameter.DefaultCubicRelation DefaultCubicRelation { set; get; }

		/// <summary>
		/// 悬浮页面配置 
		/// </summary>
		public Cubic.Config.Parameter.FloatAccoutCfg FloatAccoutCfg { set; get; }

		/// <summary>
		/// 窗口配置打开
		/// </summary>
		public Cubic.Config.Parameter.OpenWindowsSetting OpenWindowsSetting { set; get; }

		/// <summary>
		/// 微服务配置
		/// </summary>
		public Cubic.Config.Parameter.ServerSetting ServerSetting { set; get; }

		/// <summary>
		/// This class has only a constructor and no Save, so the global parameters are read-only
		/// from here.
		/// </summary>
		internal GlobalParaConfig(string configPath, string namspace = "")
		{
			doc = new Document();
			doc.Load(configPath, namspace);
			this.LoadConfigInfo(doc.RootNode, namspace);
		}
	}
}
