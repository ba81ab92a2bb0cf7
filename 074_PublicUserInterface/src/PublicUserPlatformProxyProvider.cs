/*
 * Validates the calling assembly at the PublicUser level, then passes the resulting developer, the
 * product id and a proxy factory to the generic provider.
 */
using ClientPlatformInterfaceBase;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace PublicUserInterface
{
    public static class PublicUserPlatformProxyProvider
    {
        /// <summary>
        /// NoInlining keeps this method's own stack frame, so GetCallingAssembly names the real
        /// caller's assembly and not the assembly this method was inlined into.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PublicUserPlatformProxy GetProxyInstance(string productid)
        {
            // The check covers the assembly that called this method, at level
            // DM.DeveloperLevel.PublicUser.
            DM.Developer IDatusessKey = DM.DeveloperManager.AccessValidation(Assembly.GetCallingAssembly(), DM.DeveloperLevel.PublicUser);



            return PlatformProxyProvider.GetProxyInstance<PublicUserPlatformProxy>(IDatusessKey, productid, PublicUserPlatformProxyCreater);
        }

        /// <summary>
        /// The factory passes the product id on as the proxy key.
        /// </summary>
        private static PublicUserPlatformProxy PublicUserPlatformProxyCreater(string productid)
        {
            return new PublicUserPlatformProxy(productid);
        }
    }
}
