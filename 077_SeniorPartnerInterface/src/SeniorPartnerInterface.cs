/*
 * Hands out platform proxies to callers whose assembly passes the SeniorPartner access check.
 * GetProxyInstance validates the calling assembly, then passes the resulting developer and a
 * factory method to the shared provider, which builds the sealed proxy keyed by product id.
 */
using System.Net.Sockets;

using System.Runtime.CompilerServices;
using System.Reflection;
using ClientPlatformInterfaceBase;
namespace SeniorPartnerInterface
{
    public sealed class SeniorPartnerPlatformProxy : PlatformProxyBase
    {
        internal SeniorPartnerPlatformProxy(string proxykey)
            : base(proxykey)
        {

        }


        /// <summary>
        /// Every proxy requires the SeniorPartner level, the same level the provider checks before
        /// creating one.
        /// </summary>
        protected override DM.Developer AccessValidation(Assembly ass)
        {
            return DM.DeveloperManager.AccessValidation(ass, DM.DeveloperLevel.SeniorPartner);
        }
    }

    public static class SeniorPartnerPlatformProxyProvider
    {

        /// <summary>
        /// Keeps this method from being inlined, so Assembly.GetCallingAssembly reports the real
        /// caller's assembly rather than one this body was inlined into.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SeniorPartnerPlatformProxy GetProxyInstance(string productid)
        {
            DM.Developer developer = DM.DeveloperManager.AccessValidation(Assembly.GetCallingAssembly(), DM.DeveloperLevel.SeniorPartner);


            return PlatformProxyProvider.GetProxyInstance(developer, productid, SeniorPartnerPlatformProxyCreater);
        }

        /// <summary>
        /// Used as the shared provider's factory; the product id becomes the proxy key.
        /// </summary>
        private static SeniorPartnerPlatformProxy SeniorPartnerPlatformProxyCreater(string productid)
        {
            return new SeniorPartnerPlatformProxy(productid);
        }
    }
}
