/*
 * A static hub for the pairs trading module. Its static constructor gets the platform proxy, opens
 * the database pool, loads the config and registers Quit for shutdown, then initializes SymbolPair
 * and PairOrderProcess in that order. Pause and Resume set IsPause on every symbol pair and order
 * process. Quit saves OperationRecord and Config, then disposes every pair and process.
 */
using QuadeRia.Common.Database;
using InternalDevInterface;
using PairsTradingWindow.Entity;
using PairsTradingWindow.Trade;

namespace PairsTradingWindow.Core
{
    public static class PairManagementCore
    {
        internal static readonly InternalDevPlatformProxy PlatformProxy;

        internal static readonly DBConnectionPool ConnectionPool;

        internal static readonly PairTradeConfig Config;

        static PairManagementCore()
        {
            // The initialization calls below run after PlatformProxy, ConnectionPool and Config
            // are assigned, so they can rely on those fields.
            PlatformProxy = InternalDevPlatformProxyProvider.GetProxyInstance("000003");
            ConnectionPool = PlatformProxy.CreateDBConnectionPool<SymbolPairDBUpdater>("PairsTrading.db", "DB_PASSWORD_PLACEHOLDER");
            Config = PlatformProxy.CreateAppConfig<PairTradeConfig>("PairTradeConfig.xml", "PairsTradingWindow");
            PlatformProxy.RegisterQuitAction(Quit);
            SymbolPair.InitSymbolPair();//该方法必须在所有SymbolPair成员属性和字段初始化完成后才能调用
            PairOrderProcess.InitPairOrderProcess();
        }

        static void Quit()
        {
            OperationRecord.Save();
            Config.Save();
            foreach (var pair in SymbolPair.SymbolPairs)
            {
                pair.Dispose();
            }
            foreach (PairOrderProcess process in PairOrderProcess.PairOrderProcesses)
            {
                process.Dispose();
            }
        }

        internal static void Resume()
        {
            foreach (var pair in SymbolPair.SymbolPairs)
            {
                // Errors from a single pair are discarded so that the remaining pairs and
                // processes are still switched.
                try
                {
                    pair.IsPause = false;
                }
                catch
                {
                }
            }
            foreach (PairOrderProcess process in PairOrderProcess.PairOrderProcesses)
            {
                try
                {
                    process.IsPause = false;
                }
                catch
                {
                }
            }
        }

        internal static void Pause()
        {
            foreach (var pair in SymbolPair.SymbolPairs)
            {
                try
                {
                    pair.IsPause = true;
                }
                catch
                {
                }
            }
            foreach (PairOrderProcess process in PairOrderProcess.PairOrderProcesses)
            {
                try
                {
                    process.IsPause = true;
                }
                catch
                {
                }
            }
        }
    }
}
