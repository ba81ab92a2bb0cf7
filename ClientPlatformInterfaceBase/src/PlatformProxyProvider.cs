/*
 * Caches one proxy per developer and product number and creates it through the caller's factory on
 * the first request. Every access to the cache is under a lock on the dictionary.
 */
using System;
using System.Collections.Generic;

namespace ClientPlatformInterfaceBase
{
    /// <summary>
    /// 按开发者和产品号缓存平台代理；调用方须先通过 DM 的验证取得 Developer
    /// </summary>
    public static class PlatformProxyProvider
    {
        private static readonly Dictionary<string, PlatformProxyBase> proxies = new Dictionary<string, PlatformProxyBase>();

        public static T GetProxyInstance<T>(DM.Developer developer, string productid, Func<string, T> creator) where T : PlatformProxyBase
        {
            if (developer == null)
                throw new ArgumentNullException("developer");
            // Example: developer ID 7 and product "P1" give the key "7/P1".
            string key = developer.DeveloperID + "/" + productid;
            lock (proxies)
            {
                PlatformProxyBase proxy;
                if (!proxies.TryGetValue(key, out proxy))
                {
                    proxy = creator(productid);
                    proxies.Add(key, proxy);
                }
                // The cast throws if the key was first created with a different proxy type.
                return (T)proxy;
            }
        }

        internal static void Remove(PlatformProxyBase proxy)
        {
            lock (proxies)
            {
                foreach (var pair in proxies)
                {
                    if (pair.Value == proxy)
                    {
                        // The removal is followed at once by break, so the enumerator is not
                        // advanced after the change.
                        proxies.Remove(pair.Key);
                        break;
                    }
                }
            }
        }
    }
}
