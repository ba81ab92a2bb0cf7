/*
 * Gives a plugin, keyed by product number, access to platform services: server requests, logged-in
 * accounts, symbols, per-user config files and databases, logging and process-exit callbacks. Each
 * public service method first hands the calling assembly to the subclass's AccessValidation and
 * then forwards to a platform singleton. Quit actions are kept in a list guarded by a lock. The
 * first registration hooks ProcessExit, and OnProcessExit runs a snapshot of the list. Dispose
 * unhooks and clears the list, then drops the proxy from PlatformProxyProvider's cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Cubic.Account;
using Cubic.Connection;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Log4cb;
using Protocol;
using QuadeRia.Common.Database;

namespace ClientPlatformInterfaceBase
{
    /// <summary>
    /// 插件的平台代理：请求、配置、数据库、日志和退出通知。每次调用都按子类的开发者级别重新验证调用方程序集。
    /// </summary>
    public abstract class PlatformProxyBase : IDisposable
    {
        /// <summary>
        /// Guarded by locking the list itself; its count also tells whether OnProcessExit is
        /// currently subscribed.
        /// </summary>
        private readonly List<Action> quitActions = new List<Action>();
        private readonly Log4cbHelper log;

        protected PlatformProxyBase(string key)
        {
            this.Key = key;
            this.log = new Log4cbHelper(key, null);
        }

        /// <summary>
        /// 代理的键（产品号）
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// Receives the assembly that invoked a public method of this proxy.
        /// </summary>
        protected abstract DM.Developer AccessValidation(Assembly ass);

        /// <summary>
        /// NoInlining keeps this method a real stack frame, so GetCallingAssembly returns the
        /// plugin that called it and not the caller's caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ResponseItem Request(NorraBex.Service service, IBusinessMessage req, Timeout timeout)
        {
            AccessValidation(Assembly.GetCallingAssembly());
            return ConnectionCenter.ConnCenter.Request(service, req, timeout);
        }

        /// <summary>
        /// 按内部账户号取已登录的资金账户，没有时为 null
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AccountInfo GetAccount(long internalAcctId)
        {
            AccessValidation(Assembly.GetCallingAssembly());
            return AccountCenter.Instance.GetAccount(internalAcctId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T GetAccount<T>(long internalAcctId) where T : AccountInfo
        {
            AccessValidation(Assembly.GetCallingAssembly());
            return AccountCenter.Instance.GetAccount<T>(internalAcctId);
        }

        /// <summary>
        /// 按服务器代码（市场代码+证券代码）取证券，没有时为 null
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SymbolBase GetSymbol(string serverCode)
        {
            AccessValidation(Assembly.GetCallingAssembly());
            return QuotationCenter.QuotCenter.GetSymbol(serverCode);
        }

        /// <summary>
        /// 读取用户目录下的插件配置文件，app 为配置节点类所在的命名空间
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T CreateAppConfig<T>(string xml, string app) where T : AppConfigRoot, new()
        {
            AccessValidation(Assembly.GetCallingAssembly());
            T config = new T();
            // The file name is taken relative to the current user's config directory; app is
            // passed through to Load unchanged.
            config.Load(Path.Combine(GlobalContext.UserContext.UserConfigPath, xml), app);
            return config;
        }

        /// <summary>
        /// 打开（或建立）用户目录下的插件数据库，并按 TUpdater 更新表结构
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DBConnectionPool CreateDBConnectionPool<TUpdater>(string db, string password) where TUpdater : DBUpdater
        {
            AccessValidation(Assembly.GetCallingAssembly());
            // The database file lives in the same per-user directory as the config files.
            return DBHelper.CreateDBConnectionPool<TUpdater>(Path.Combine(GlobalContext.UserContext.UserConfigPath, db), password: password);
        }

        /// <summary>
        /// 程序退出时执行
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterQuitAction(Action action)
        {
            AccessValidation(Assembly.GetCallingAssembly());
            lock (quitActions)
            {
                // Subscribes only for the first action, so one handler serves the whole list;
                // after Dispose clears the list, the next call subscribes again.
                if (quitActions.Count == 0)
                    AppDomain.CurrentDomain.ProcessExit += OnProcessExit;
                quitActions.Add(action);
            }
        }

        private void OnProcessExit(object sender, EventArgs e)
        {
            Action[] actions;
            lock (quitActions)
            {
                // Actions run on a copy taken under the lock, so the list can change while they
                // run without breaking the loop.
                actions = quitActions.ToArray();
            }
            foreach (var action in actions)
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    // A failing action is logged and the remaining ones still run.
                    log.LogErrMsg(ex, "退出操作异常");
                }
            }
        }

        public void LogMsg(string format, params object[] args)
        {
            log.LogInfoMsg(format, args);
        }

        public void LogErrMsg(string format, params object[] args)
        {
            log.LogErrMsg(format, args);
        }

        public void LogErrMsg(Exception ex, string format, params object[] args)
        {
            log.LogErrMsg(ex, format, args);
        }

        /// <summary>
        /// 释放代理：取消退出通知，下次取代理时重新建立
        /// </summary>
        public void Dispose()
        {
            lock (quitActions)
            {
                // Unsubscribing and clearing under the same lock keeps an empty list in step with
                // the handler being unhooked.
                AppDomain.CurrentDomain.ProcessExit -= OnProcessExit;
                quitActions.Clear();
            }
            // Drops the cached instance, so the next GetProxyInstance call for this key builds a
            // fresh proxy.
            PlatformProxyProvider.Remove(this);
        }
    }
}
