/*
 * Holds process-wide static state for the arbitrage window: the main and detail window instances,
 * a shared basket auto-set object, the platform proxy, the database connection pool and the app
 * config. Initialize must run before ConnectionPool, Config or PlatformProxy are read, because
 * until then they are null. It registers Dispose as the platform quit action, so teardown happens
 * on shutdown without callers invoking it.
 */
using Cubic.Trade.BaseBusiness.Basket;
using ClientPlatformInterfaceBase;
using QuadeRia.Common.Database;
using ETFArbitragingWindow.DBModel;
using InternalDevInterface;

namespace ETFArbitragingWindow.Model
{
    public class GlobalInfo
    {
        /// <summary>
        /// 主界面.
        /// </summary>
        public static DefaultWindow MainWindowInstance { get; set; }

        /// <summary>
        /// 详情界面.
        /// </summary>
        public static ETFArbitrageDetail DetailWindowInstance { get; set; }

        /// <summary>
        /// 一篮子自动设置.
        /// </summary>
        public static readonly BasketAutoSet AutoSet = new BasketAutoSet();

        /// <summary>
        /// 数据库连接池.
        /// </summary>
        internal static DBConnectionPool ConnectionPool { get; private set; }

        /// <summary>
        /// 平台接口.
        /// </summary>
        internal static InternalDevPlatformProxy PlatformProxy { get; private set; }

        /// <summary>
        /// 配置.
        /// </summary>
        internal static ETFArbitrageConfig Config { get; private set; }

        /// <summary>
        /// 初始化.
        /// </summary>
        public static void Initialize()
        {
            // The proxy is obtained first because the pool, the config and the quit registration
            // below are all created through it.
            PlatformProxy = InternalDevPlatformProxyProvider.GetProxyInstance("000001");
            ConnectionPool = PlatformProxy.CreateDBConnectionPool<ETFArbitrageDBUpdater>("ETFArbitrage.db", "DB_ENCRYPTION_KEY_PLACEHOLDER");
            Config = PlatformProxy.CreateAppConfig<ETFArbitrageConfig>("ETFArbitrageConfig.xml", "ETFArbitragingWindow");
            PlatformProxy.RegisterQuitAction(Dispose);
        }

        /// <summary>
        /// 释放.
        /// </summary>
        public static void Dispose()
        {
            // The null checks and resets let a second Dispose call skip the pool and proxy, and
            // the pool is released before the proxy that created it.
            if (ConnectionPool != null)
            {
                ConnectionPool.Dispose();
                ConnectionPool = null;
            }

            // Runs on every Dispose call, even when Initialize never ran.
            DefaultWindow.DisposeStaticInfo();

            if (PlatformProxy != null)
            {
                PlatformProxy.Dispose();
                PlatformProxy = null;
            }
        }
    }
}
