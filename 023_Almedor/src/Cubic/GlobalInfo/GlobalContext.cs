using System.Collections.Generic;
using QuadeRia.Common.Database;
using Cubic.GlobalInfo.EntityClass;
using QuadeRia.Common;

namespace Cubic.GlobalInfo
{
    /// <summary>
    /// 全局系统上下文
    /// </summary>
    public static class GlobalContext
    {
        /// <summary>
        /// 数据库
        /// </summary>
        public static DBConnectionPool SystemDB { get; set; }

        /// <summary>
        /// 当前登录用户上下文
        /// </summary>
        public static UserContext UserContext = null;

        /// <summary>
        /// 应用程序路径
        /// </summary>
        public static string AppDataPath = "";

        /// <summary>
        /// 执行文件路径
        /// </summary>
        public static string ExecutionPath = "";

        /// <summary>
        /// 服务器列表
        /// </summary>
        public static readonly List<ServerInfo> ServerInfos = new List<ServerInfo>();

        /// <summary>
        /// 系统全局菜单列表
        /// </summary>
        public static readonly List<MenuCfg> Menus = new List<MenuCfg>();

        /// <summary>
        /// 构件列表
        /// </summary>
        public static readonly List<Component> Components = new List<Component>();

        /// <summary>
        /// 交易日列表
        /// </summary>
        public static readonly List<TradeDay> TradeDays = new List<TradeDay>();

        /// <summary>
        /// 默认股票代码
        /// </summary>
        public static string DefaultStockCode = "";

        /// <summary>
        /// 默认指数代码
        /// </summary>
        public static string DefaultIndexCode = "";

        /// <summary>
        /// 默认期货代码
        /// </summary>
        public static string DefaultFutureCode = "";

        /// <summary>
        /// 默认期权代码
        /// </summary>
        public static string DefaultOptionCode = "";

        /// <summary>
        /// 初始化全局上下文
        /// </summary>
        public static void Initialize()
        {
        }

        /// <summary>
        /// 取消初始化全局上下文
        /// </summary>
        public static void Uninitialize()
        {
            // Disposing releases the user database. The field is cleared so that a repeated call
            // does nothing.
            if (UserContext != null)
            {
                UserContext.Dispose();
                UserContext = null;
            }
        }
    }
}
