/*
 * Hands out GeneralPartnerPlatformProxy instances keyed by product id, but first checks the
 * calling assembly at the GeneralPartner developer level. The validated developer, the key and a
 * creator method are then handed to the shared PlatformProxyProvider, which works with this proxy
 * type.
 */
namespace GeneralPartnerInterface
{
    using ClientPlatformInterfaceBase;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using DM = DM.DeveloperManager;

    /// <summary>
    /// 平台代理<see cref="GeneralPartnerPlatformProxy"/>
    /// 实例提供器
    /// </summary>
    /// <remarks>
    /// 一个提供器可以提供多个平台代理实例，各实例以产品标识区分。
    /// </remarks>
    public static class GeneralPartnerPlatformProxyProvider
    {
        /// <summary>
        /// 获取<see cref="GeneralPartnerPlatformProxy"/>实例
        /// </summary>
        /// <param name="productid">获取的<see cref="GeneralPartnerPlatformProxy"/>实例key</param>
        /// <returns><see cref="GeneralPartnerPlatformProxy"/>实例</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GeneralPartnerPlatformProxy GetProxyInstance(string productid)
        {
            // GetCallingAssembly reports the assembly of the immediate caller, so NoInlining keeps
            // this method's frame from being merged into that caller.
            var dev = DM.AccessValidation(Assembly.GetCallingAssembly(), global::DM.DeveloperLevel.GeneralPartner);
            // The creator is passed in because the proxy's constructor is internal, so the generic
            // provider cannot call it directly.
            return PlatformProxyProvider.GetProxyInstance<GeneralPartnerPlatformProxy>(dev, productid, GeneralPartnerPlatformProxyCreater);
        }
        // 创建平台代理实例
        private static GeneralPartnerPlatformProxy GeneralPartnerPlatformProxyCreater(string productid)
        {
            // The product id becomes the proxy key given to the base class.
            return new GeneralPartnerPlatformProxy(productid);
        }
    }
}
