namespace GeneralPartnerInterface
{
    using ClientPlatformInterfaceBase;
    using System.Reflection;
    using DeveloperInfo = DM.Developer;
    using DM = DM.DeveloperManager;

    /// <summary>
    /// General Partner平台代理
    /// </summary>
    /// <remarks>
    /// 借助 General Partner可以完成很多通用业务逻辑的处理，使用此平台，
    /// 您可以非常方便地应用通用业务，让你的精力都集中于核心业务之上。
    /// </remarks>
    public sealed class GeneralPartnerPlatformProxy : PlatformProxyBase
    {
        /// <summary>
        /// 构建 <see cref="GeneralPartnerPlatformProxy"/>
        /// </summary>
        /// <param name="proxykey">平台代理实例的 Key，用以区分实例。</param>
        internal GeneralPartnerPlatformProxy(string proxykey) : base(proxykey) { }

        /// <summary>
        /// 平台开发者访问控制
        /// </summary>
        /// <param name="ass">使用者访问时的调用者程序集</param>
        /// <returns><see cref="DeveloperInfo"/></returns>
        protected override DeveloperInfo AccessValidation(Assembly ass)
        {
            // Repeats the Official-level check at use time against the assembly passed in, so a
            // proxy handed on to other code still checks whoever is calling it.
            return DM.AccessValidation(ass, global::DM.DeveloperLevel.GeneralPartner);
        }
    }
}
