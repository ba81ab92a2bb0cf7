/*
 * Hands out platform proxies only to callers at InternalDev level: the provider checks the calling
 * assembly, then passes the resulting developer, the product id and a factory to the shared
 * provider, and each proxy checks its caller again on use.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using ClientPlatformInterfaceBase;

namespace InternalDevInterface
{
    public sealed class InternalDevPlatformProxy : PlatformProxyBase
    {
        /// <summary>
        /// Internal, so outside code gets instances only through the provider's factory.
        /// </summary>
        internal InternalDevPlatformProxy(string proxykey) : base(proxykey)
        {
        }

        /// <summary>
        /// Each use of the proxy checks its caller again at InternalDev, the same level
        /// required when it was handed out.
        /// </summary>
        protected override DM.Developer AccessValidation(Assembly ass)
        {
            return DM.DeveloperManager.AccessValidation(ass, DM.DeveloperLevel.InternalDev);
        }
    }

    public static class InternalDevPlatformProxyProvider
    {
        /// <summary>
        /// Without inlining, GetCallingAssembly reports the assembly that called this method rather
        /// than a caller further up.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static InternalDevPlatformProxy GetProxyInstance(string productid)
        {
            var dev = DM.DeveloperManager.AccessValidation(Assembly.GetCallingAssembly(), DM.DeveloperLevel.InternalDev);

            return PlatformProxyProvider.GetProxyInstance<InternalDevPlatformProxy>(dev, productid, InternalDevPlatformProxyCreater);
        }

        /// <summary>
        /// The product id becomes the proxy key.
        /// </summary>
        static InternalDevPlatformProxy InternalDevPlatformProxyCreater(string productid)
        {
            return new InternalDevPlatformProxy(productid);
        }

    }
}
