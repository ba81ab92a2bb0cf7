/*
 * Public-user platform proxy whose access check validates an assembly at the PublicUser developer
 * level; its constructor is internal, so it cannot be constructed outside this assembly.
 */
using ClientPlatformInterfaceBase;
using System.Reflection;

namespace PublicUserInterface
{
    public sealed class PublicUserPlatformProxy:PlatformProxyBase
    {
        internal PublicUserPlatformProxy(string proxykey):base(proxykey)
        { }

        protected override DM.Developer AccessValidation(Assembly ass)
        {
            return DM.DeveloperManager.AccessValidation(ass, DM.DeveloperLevel.PublicUser);
        }
    }
}
