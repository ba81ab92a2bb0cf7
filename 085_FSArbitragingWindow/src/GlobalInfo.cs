/*
 * Holds process-wide state for the window: a platform proxy from a fixed id, the module
 * configuration loaded from an XML file through that proxy, the main window reference, an
 * adjust-only flag, and a list of batch serial numbers. The static constructor runs before the
 * first member access, so the proxy and config exist before anything reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InternalDevInterface;

namespace FSArbitragingWindow
{
    /// <summary>
    /// 窗口属性
    /// </summary>
    internal static class GlobalInfo
    {
        internal static InternalDevPlatformProxy PlatformProxy { get; private set; }
        public static DefaultWindow MainWindowInstance { get; set; }
        /// <summary>
        /// 模块配置信息类属性
        /// </summary>
        internal static ArbitragingConfig Config { get; private set; }

        /// <summary>
        /// 是否仅供调整标志
        /// </summary>
        public static char IsAdjustOnly { get; set; }

        /// <summary>
        /// 批次号
        /// </summary>
        internal static List<long> BatchSerialNoList { get; private set; }

        static GlobalInfo()
        {
            // The proxy must exist first, because the config on the next line is created through
            // it.
            GlobalInfo.PlatformProxy = InternalDevPlatformProxyProvider.GetProxyInstance("000002");
            GlobalInfo.Config = GlobalInfo.PlatformProxy.CreateAppConfig<ArbitragingConfig>("FSArbitragingConfig.xml", "FSArbitragingWindow");
            BatchSerialNoList = new List<long>();
        }

        /// <summary>
        /// Replaces the Config reference, so code still holding the old object keeps the old
        /// settings.
        /// </summary>
        public static void ReloadConfig()
        {
            GlobalInfo.Config = GlobalInfo.PlatformProxy.CreateAppConfig<ArbitragingConfig>("FSArbitragingConfig.xml", "FSArbitragingWindow");
        }

        /// <summary>
        /// 增加一个批次号
        /// </summary>
        /// <param name="batchSerialNo"></param>
        public static void AddBatchSerialNo(long batchSerialNo)
        {
            // Adds only unseen numbers, so the list holds no duplicates. Each check is a linear
            // Contains scan.
            if (!IsBatchSerialNoExisted(batchSerialNo))
                BatchSerialNoList.Add(batchSerialNo);
        }

        /// <summary>
        /// 批次号是否已经存在
        /// </summary>
        /// <param name="batchSerialNo"></param>
        /// <returns></returns>
        public static bool IsBatchSerialNoExisted(long batchSerialNo)
        {
            return BatchSerialNoList.Contains(batchSerialNo);
        }
    }
}
