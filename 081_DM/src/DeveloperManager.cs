/*
 * Decides whether an assembly's licensed developer meets a required level. The developer ID comes
 * from the assembly's RWDeveloperIDAttribute. The assembly must then pass strong-name
 * verification, and its public key and token must match the licence that Developer.GetDeveloper
 * loads. A successful match is cached per assembly. AccessValidation first requires the calling
 * assembly itself to resolve to an unexpired InternalDev licence, then checks the target assembly
 * against the minimum level.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace DM
{
    public static class DeveloperManager
    {
        static Dictionary<Assembly, Developer> DeveloperForAssemblyDic = new Dictionary<Assembly, Developer>();

        /// <summary>
        /// No inlining keeps GetCallingAssembly reporting the real caller; inlined, the check would
        /// see the caller's caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerNonUserCode]
        public static Developer AccessValidation(Assembly ass, DeveloperLevel minlevel)
        {
            if (!IsInternalDeveloper(Assembly.GetCallingAssembly()))
                throw new DeveloperException("您没有权限调用此方法！");

            Developer DevID = GetDeveloperFromAssembly(ass);
            if (DevID == null)
                throw new DeveloperException("未找到对应的开发者信息！");

            // Levels compare by enum value: with minlevel GeneralPartner (1), SeniorPartner (2)
            // passes and PublicUser (0) throws.
            if (DevID.Level < minlevel)
                throw new DeveloperException("您没有权限调用此方法！");

            return DevID;
        }

        [DebuggerNonUserCode]
        static bool IsInternalDeveloper(Assembly ass)
        {
            Developer DevID = GetDeveloperFromAssembly(ass);
            if (DevID == null)
                return false;
            else
                return DevID.Level == DeveloperLevel.InternalDev;
        }

        [DebuggerNonUserCode]
        static Developer GetDeveloperFromAssembly(Assembly ass)
        {
            if (ass == null)
                return null;

            Developer dev = null;

            // Only successful matches are cached; each failing step returns null without storing
            // anything, so it is retried on the next call.
            if (!DeveloperForAssemblyDic.TryGetValue(ass, out dev))
            {
                var devid = GetDeveloperIDFromAssembly(ass);
                if (devid != null)
                {
                    bool wasVerified = false;
                    if (!API.StrongNameSignatureVerificationEx(ass.Location, true, ref wasVerified))
                        return null;

                    dev = Developer.GetDeveloper(devid);
                    if (dev == null)
                        return null;

                    AssemblyName assName = ass.GetName();
                    // Token and full public key must both equal the licence's bytes, tying the ID
                    // to the key that signed the assembly.
                    if (!IsArraySame(assName.GetPublicKeyToken(), dev.PublicKeyToken))
                        return null;

                    if (!IsArraySame(assName.GetPublicKey(), dev.PublicKey))
                        return null;

                    lock (((System.Collections.ICollection)DeveloperForAssemblyDic).SyncRoot)
                    {
                        if (!DeveloperForAssemblyDic.ContainsKey(ass))
                            DeveloperForAssemblyDic[ass] = dev;
                    }
                }
            }

            // Expiry is checked on every call, cached entries included, so a licence lapses
            // without a restart while its entry stays cached.
            if (dev != null && dev.ExpirationDate < DateTime.Now)
                return null;

            return dev;
        }
        
        [DebuggerNonUserCode]
        static bool IsArraySame(byte[] key1, byte[] key2)
        {
            // Null on either side is a mismatch, so a licence or assembly without a key never
            // matches.
            if (key1 == null || key2 == null)
                return false;

            if (key1.Length != key2.Length)
                return false;

            for (int i = 0; i < key1.Length; i++)
            {
                if (key1[i] != key2[i])
                    return false;
            }
            return true;
        }

        [DebuggerNonUserCode]
        static string GetDeveloperIDFromAssembly(Assembly ass)
        {
            string development = null;

            var assAttr = ass.GetCustomAttributes(typeof(RWDeveloperIDAttribute), true);
            // The typed lookup needs exactly one instance; otherwise the raw attribute data is
            // searched by simple type name, which also matches a same-named attribute declared in
            // another assembly.
            if (assAttr != null
                && assAttr.Length == 1)
                development = (assAttr[0] as RWDeveloperIDAttribute).DeveloperID;
            else
            {
                var assAttrs = ass.GetCustomAttributesData();

                foreach (var assAttr2 in assAttrs)
                {
                    var at = assAttr2.GetType().GetProperty("AttributeType").GetValue(assAttr2, null);
                    var name = at.GetType().GetProperty("Name").GetValue(at, null) as string;
                    if (name == "RWDeveloperIDAttribute"
                        && assAttr2.ConstructorArguments.Count == 1)
                    {
                        development = assAttr2.ConstructorArguments[0].Value as string;
                        break;
                    }
                }
            }
            return development;
        }
    }
}
