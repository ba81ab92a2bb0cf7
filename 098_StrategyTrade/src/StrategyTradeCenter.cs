/*
 * Holds shared services for strategy trading as static properties, and starts and stops the shared
 * database pool and the formula index symbols under a reference count. Callers pair AddRef with
 * Release. The first AddRef runs Initialize, which opens a connection pool on EATrade.db inside
 * UserDBFolder and registers each index of IndexManager as a global formula symbol. The Release
 * that brings the count back to zero runs Uninitialize, which clears the pool and unregisters
 * those symbols. Initialize reads UserDBFolder and IndexManager, so both must be set before the
 * first AddRef.
 */
using System;
using System.Linq;
using System.IO;
using BLToolkit.Data;
using BLToolkit.DataAccess;
using QuadeRia.Common.Database;
using Log4cb;
using Formula;
using Formula.Extends;
using StrategyTrade.Interfaces;

namespace StrategyTrade
{
    /// <summary>
    /// 交易策略中心
    /// </summary>
    public static class StrategyTradeCenter
    {
        /// <summary>
        /// Log4cb日志组件
        /// </summary>
        public static ILog4cbHelper LogHelper = new Log4cbHelper("TradeStrategy", BuiltInModules.TradeStrategy);

        /// <summary>
        /// Count of AddRef calls not yet matched by Release, where 0 means nothing is initialized;
        /// for example AddRef, AddRef, Release leaves 1 and keeps the pool open.
        /// </summary>
        private static int RefCount = 0;

        /// <summary>
        /// 交易策略工厂类
        /// </summary>
        public static StrategyFactory StrategyFactory
        {
            get;
            internal set;
        } = new StrategyFactory();

        /// <summary>
        /// 指标管理器
        /// </summary>
        public static IndexManager IndexManager
        {
            get;
            set;
        }

        /// <summary>
        /// 行情系统
        /// </summary>
        public static QuotationBase Quotation
        {
            get;
            set;
        }

        /// <summary>
        /// 账户工厂类
        /// </summary>
        public static AccountFactoryBase AccountFactory
        {
            get;
            set;
        }

        /// <summary>
        /// 委托排队系统工厂类
        /// </summary>
        public static OrderFactoryBase OrderManagerFactory
        {
            get;
            set;
        }

        /// <summary>
        /// 时间日期帮助类
        /// </summary>
        public static DateTimeBase DateTimeHelper
        {
            get;
            set;
        } = new DefaultDateTime();

        /// <summary>
        /// 事件循环接口
        /// </summary>
        public static DispatcherBase Dispatcher
        {
            get;
            set;
        } = new DefaultDispatcher();

        /// <summary>
        /// 消息框接口
        /// </summary>
        public static MessageBoxBase MessageBox
        {
            get;
            set;
        }

        /// <summary>
        /// 用户的数据库存放文件夹
        /// </summary>
        public static string UserDBFolder
        {
            get;
            set;
        } = Path.Combine(Environment.CurrentDirectory, "DB");

        /// <summary>
        /// 数据库连接池
        /// </summary>
        public static DBConnectionPool DBConnectionPool
        {
            get;
            internal set;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public static void Initialize()
        {
            // Replaces the pool property with a new pool for EATrade.db under UserDBFolder, built
            // with EADBUpdater as the type argument.
            DBConnectionPool = DBHelper.CreateDBConnectionPool<EADBUpdater>(Path.Combine(UserDBFolder, "EATrade.db"), 10, "<db-password>");

            // 向引擎公式中注册指标
            if (IndexManager != null)
            {
                // Each index is registered by name with ExtendIndex as its type; indexes added to
                // IndexManager after this loop stay unregistered until the next Initialize.
                foreach (Index index in IndexManager.Indexes)
                {
                    // 注册到公式中后全局可见
                    ScriptFormulaSymbols.RegisterGlobalSymbol(index.Name, FormulaSymbolType.Index, typeof(ExtendIndex), null);
                }
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public static void Uninitialize()
        {
            // 清除数据库连接池
            DBConnectionPool.ClearAllConnection();
            // Cleared so that the only place a new pool comes from is the next Initialize.
            DBConnectionPool = null;

            // 从引擎公式中移除指标的定义
            if (IndexManager != null)
            {
                // Removes the names by looking them up in IndexManager again, so it matches
                // Initialize only if the manager still holds the same indexes.
                foreach (Index index in IndexManager.Indexes)
                {
                    ScriptFormulaSymbols.UnregisterSymbol(index.Name);
                }
                // The disposed manager stays assigned to IndexManager; assign a new one before a
                // later AddRef runs Initialize again.
                IndexManager.Dispose();
            }
        }

        /// <summary>
        /// 添加引用计数
        /// </summary>
        public static void AddRef()
        {
            // Initialize runs before the count rises, so the pool exists once the first AddRef
            // returns.
            if (RefCount == 0)
            {
                Initialize();
            }
            RefCount++;
        }

        /// <summary>
        /// 释放引用计数
        /// </summary>
        public static void Release()
        {
            // A Release without a matching AddRef is ignored, which keeps the count from going
            // negative.
            if (RefCount == 0) return;

            RefCount--;
            // Only the release of the last reference tears down the shared state.
            if (RefCount == 0)
            {
                Uninitialize();
            }
        }
    }
}
