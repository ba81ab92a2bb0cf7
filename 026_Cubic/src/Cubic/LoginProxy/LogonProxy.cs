/*
 * Runs the client's login sequence: it sends the credential request, keeps a local count of failed
 * logins, builds a fresh user context, sends a follow-up login-info query, prepares the per-user
 * folder, database, configuration and theme, opens all service connections and then loads global
 * data through child work items. Control passes from callback to callback: StartLoginProcess sends
 * the request answered in CubicLogin_ResponseCallback, which sends the query answered in
 * Logon_ResponseCallback, which calls BuildAllServiceConnection, which queues the rest on the UI
 * dispatcher. Each outcome is reported through SetLogonStateChange, and an Abort report first
 * tears everything down. CurrentLoginUser and GlobalContext.UserContext hold the state shared
 * between these steps.
 */
using QuadeRia.Common;
using QuadeRia.Common.Database;
using BLToolkit.Data.Linq;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using Cubic.Account;
using Cubic.Business;
using Cubic.CommonComponents;
using Cubic.Config;
using Cubic.Config.User;
using Cubic.Connection;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.Wizard;
using QUABETRO;
using Protocol;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Threading;

namespace Cubic.LoginProxy
{
    /// <summary>
    /// One instance carries one login attempt at a time; the user kept in CurrentLoginUser is
    /// replaced by each StartLoginProcess call and cleared by every abort.
    /// </summary>
    class LogonProxy
    {
        /// <summary>
        /// Optional hook that persists the user after the first answer succeeds; it is skipped when
        /// null, and returning false aborts the login.
        /// </summary>
        internal Func<LoginUser,bool> SaveLoginUser;
        //进行是否需要锁定用户名，取得登录用户账户及验证，如：取得股东账户代码，交易账户代码，交易所代码，主柜ID等
        internal Func<QRYLoginInfoANS,bool> AccountLogin;
        /// <summary>
        /// Called only when the first answer asks for a password change on first login; Item1 false
        /// aborts, and Item2's password replaces the one typed in.
        /// </summary>
        internal Func<LoginUser,Tuple<bool,LoginUser>> AccountFirstLogin;

        /// <summary>
        /// Built in StartLoginProcess and read by both response callbacks, so those callbacks rely
        /// on no abort having nulled it in between.
        /// </summary>
        private LoginUser CurrentLoginUser;

        /// <summary>
        /// Raised for Processing progress text, for Abort with the failure reason and for Finally
        /// once global data has loaded.
        /// </summary>
        public event EventHandler<LogonStateEventArgs> LogonStateChange;

        /// <summary>
        /// The subscription holds a reference to this instance in the connection center's event, so
        /// Dispose must be called to release it.
        /// </summary>
        internal LogonProxy()
        {
            ConnectionCenter.ConnCenter.UnhandledException += ConnCenter_UnhandledException;
        }

        private void ConnCenter_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Invoke runs the report synchronously on the UI dispatcher, so the abort teardown and
            // the event handlers run on that thread; when the payload is not an Exception its
            // string form becomes the message and nothing is logged.
            CommonDispatcher.Dispatcher.Invoke(() =>
            {
                var ex = e.ExceptionObject as Exception;
                SetLogonStateChange(LogonState.Abort, ex != null ? ex.Message : Convert.ToString(e.ExceptionObject));
                if (ex != null)
                {
                    LogHelper.LogErrMsg(ex);
                }
            });
        }

        public void Dispose()
        {
            ConnectionCenter.ConnCenter.UnhandledException -= ConnCenter_UnhandledException;
        }

        /// <summary>
        /// Tears down in this order: pending work items are cleared first so they stop before the
        /// account, trade and connection centers they use are uninitialized. It is called from
        /// SetLogonStateChange on every Abort report.
        /// </summary>
        internal void Abort()
        {
            if (AsyncWorker.Current != null)
            {
                AsyncWorker.Current.Clear();
            }
            CurrentLoginUser = null;
            AccountCenter.Uninitialize();
            TradeCenter.Uninitialize();
            ConnectionCenter.ConnCenter.Reset();
            VersionControlHelper.Uninitialize();
        }

        /// <summary>
        /// Only sends the first request and returns; the outcome arrives later through the callback
        /// chain and the LogonStateChange event, not through a return value.
        /// </summary>
        public void StartLoginProcess(string username, string password,bool isAutoSaveAccount, bool bAutoSavePwd, bool bAutoLogin)
        {
            AsyncWorker.Initialize();
            // Each worker Info notice that carries a non-empty action description becomes a
            // Processing report such as the description prefixed by the "in progress" text;
            // notices without a description are ignored.
            AsyncWorker.Current.Info += (object d, EventArgs arg) =>
                {
                    AsyncWorker worker = d as AsyncWorker;
                    if (worker != null && !string.IsNullOrEmpty(worker.ActionDescription))
                    {
                        AsyncWorker.Invoke(() =>
                        {
                            SetLogonStateChange(LogonState.Processing,
                                string.Format("正在 {0}...", worker.ActionDescription));
                        });
                    }
                };

            SetLogonStateChange(LogonState.Processing, "正在 连接服务器...");
            // The logon socket is created before the request is built, because SetClientConnInfo
            // and RequestAsync below use the connection center.
            ConnectionCenter.ConnCenter.CreateLogonSocket();    
            CurrentLoginUser = new LoginUser();
            CurrentLoginUser.UserName = username;
            CurrentLoginUser.Password = password;
            CurrentLoginUser.AutoSaveAccountFlag = isAutoSaveAccount;
            CurrentLoginUser.AutoSavePasswordFlag = bAutoSavePwd;
            CurrentLoginUser.AutoLoginFlag =bAutoLogin;
            CubicLoginREQ logonReq = new CubicLoginREQ();
            logonReq.LoginID = CurrentLoginUser.UserName;
            logonReq.LoginPwd = CurrentLoginUser.Password;
            logonReq.LoginMode = 'L';


            //加载单位管理员证书
            var userCertificate  = UserCertificate.GetUserCertificate(logonReq.LoginID);
            // With a stored certificate for this login ID, the request carries it exported as
            // X509ContentType.Cert, which holds the certificate without its private key, and the
            // connection center gets the full certificate; without one the request goes out with
            // no certificate.
            if (userCertificate != null)
            {
                logonReq.Certificate = userCertificate.Export(X509ContentType.Cert);
                ConnectionCenter.ConnCenter.SetUserCertificate(userCertificate);
            }
            // Client connection details are taken from the finished request, so this must follow
            // the certificate step.
            ConnectionCenter.ConnCenter.SetClientConnInfo(logonReq);

            SetLogonStateChange(LogonState.Processing, "正在 登录服务器...");
            // Sent with the long timeout; the answer, or a failed ResponseItem, is handled by
            // CubicLogin_ResponseCallback.
            ConnectionCenter.ConnCenter.RequestAsync(NorraBex.Service.ConstService.Login, logonReq, CubicLogin_ResponseCallback, Timeout.Long);
        }

        /// <summary>
        /// Handles the credential answer: on failure it updates the error counter and aborts,
        /// possibly showing a forward page; on success it fills a new user context, runs
        /// first-login and save hooks, then sends the login-info query.
        /// </summary>
        private void CubicLogin_ResponseCallback(ResponseItem ri)
        {
            // Any missing level, a message code other than the login answer code, or a server-side
            // failure flag counts as failure; this ordered null chain is what lets the success
            // path below read ri.Package.Message without further checks.
            if(ri == null || ri.Package == null || ri.Package.Message == null || ri.Package.Message.Code != CubicLoginANS.MSGCODE || ConnectionHelper.ResponseFailed(ri.Package.Message))
            {
                // The error text is built as "[code]message" from the answer; with no error block
                // it stays empty.
                string msg = ri != null && ri.Package != null && ri.Package.Message != null && ri.Package.Message.ErrorMessage != null  ? string.Format("[{0}]{1}",ri.Package.Message.ErrorMessage.ErrCode,ri.Package.Message.ErrorMessage.ErrMsg)  : ""; 
                // Only the wrong-ID-or-password error code raises the local failure count; other
                // server errors leave it unchanged.
                if(ri!=null && ri.Package!=null && ri.Package.Message != null && ri.Package.Message.ErrorMessage != null && ri.Package.Message.ErrorMessage.ErrCode == ErrorMessages.LoginIDOrPasswordFailure)
                {
                    //密码错误，修改控制表
                    SetLoginControl(false);
                }
                // A transport-level failure replaces the server text with the ResponseItem's own
                // error message.
                if (ri != null && !ri.IsSuccess)
                {

                    msg = ri.ErrorMessage; 
                }
                SetLogonStateChange(LogonState.Abort, "登录用户验证失败: " + msg);
                // The Abort report above has already run Abort, so a forward page shown here opens
                // after the session has been torn down.
                if (ri != null && ri.Package != null && ri.Package.Message != null && ri.Package.Message.Code == CubicLoginANS.MSGCODE)
                {
                    CubicLoginANS ans = ri.Package.Message as CubicLoginANS;
                    if (ans != null && !string.IsNullOrEmpty(ans.ForwardURL))
                    {
                        // BeginInvoke queues the modal browser window on the UI dispatcher so this
                        // callback returns without waiting for the dialog to close.
                        CommonDispatcher.Dispatcher.BeginInvoke(
                            new Action(() =>
                            {
                                var webBrowserWindow = new WebBrowserWindow(ans.ForwardURL.Value);
                                webBrowserWindow.ShowDialog();
                            }));
                    }
                }
                return;
            }

            // The failure check above guarantees the code matched the login answer code, so this
            // cast is expected to succeed.
            CubicLoginANS logonInfoAns = ri.Package.Message as CubicLoginANS;

            try
            {
                //更新控制表
                SetLoginControl(true);

                // Any context left by an earlier login is disposed and replaced, so nothing from a
                // previous user carries into this one.
                if (GlobalContext.UserContext != null)
                {
                    GlobalContext.UserContext.Dispose();
                }
                GlobalContext.UserContext = new UserContext();
                GlobalContext.UserContext.AuthCode = logonInfoAns.AuthCode;
                GlobalContext.UserContext.LastLoginIP = logonInfoAns.LastLoginIP;
                // A zero or negative date from the server means none is given; the context field
                // then keeps its default value. The fail time below follows the same rule.
                if (logonInfoAns.LastLoginDate > 0)
                {
                    GlobalContext.UserContext.LastLoginDate =
                        DateTimeHelper.ToDateTime(logonInfoAns.LastLoginDate);
                }
                GlobalContext.UserContext.LastLoginFailIP = logonInfoAns.LastLoginFailIP;
                if (logonInfoAns.LastLoginFailTime > 0)
                {
                    GlobalContext.UserContext.LastLoginFailTime =
                        DateTimeHelper.ToDateTime(logonInfoAns.LastLoginFailTime);
                }
                GlobalContext.UserContext.LoginErrorCount = logonInfoAns.LoginErrorCount;
                GlobalContext.UserContext.PermitFlag = logonInfoAns.PermitFlag;

                //首次登录是否强制修改密码
                if (logonInfoAns.FirstLoginModifyPwdFlag != null &&
                    ((char)logonInfoAns.FirstLoginModifyPwdFlag).Equals('Y'))
                {
                    //调用确认登录界面
                    Tuple<bool,LoginUser> result = AccountFirstLogin(CurrentLoginUser);
                    // A refused or failed password change aborts before the user is saved or the
                    // second request is sent.
                    if (!result.Item1)
                    {
                        SetLogonStateChange(LogonState.Abort, "首次登录账户修改密码失败");
                        return;
                    }
                    // The changed password is kept so that SetUserInfo, the saved user and the
                    // context's LoginPwd all use the new one.
                    CurrentLoginUser.Password = result.Item2.Password;
                }

                // A false result or any exception inside the hooks aborts, and the catch below
                // reports the exception text.
                if (SaveLoginUser != null)
                {
                    bool bRet = SaveLoginUser(CurrentLoginUser);
                    if (!bRet)
                    {
                        SetLogonStateChange(LogonState.Abort, "保存用户登录账户信息失败");
                        return;
                    }
                }

            }
            catch (Exception e)
            {
                // Exceptions from the control-table update, the context setup and the first-login
                // hook all end here under the same save-failure message.
                SetLogonStateChange(LogonState.Abort, string.Format("保存用户登录账户信息失败,{0}",e.Message));
                return;
            }
            //应答回的密码有误，使用登录的密码
            ConnectionCenter.ConnCenter.SetUserInfo(CurrentLoginUser.UserName, GlobalContext.UserContext.AuthCode, CurrentLoginUser.Password, logonInfoAns.SessionIDKey, logonInfoAns.CertificateText);
            // The login-info query is sent with the short timeout after the credentials are
            // registered, and its answer goes to Logon_ResponseCallback.
            ConnectionCenter.ConnCenter.RequestAsync(NorraBex.Service.ConstService.Login, new QRYLoginInfoREQ(), Logon_ResponseCallback, Timeout.Short);
        }

        /// <summary>
        /// Keeps one row of login type 'U' in the local system database counting consecutive
        /// failures: success sets it to 0 and failure adds 1, e.g. a stored 2 becomes 3 on a wrong
        /// password and 0 after the next success.
        /// </summary>
        private void SetLoginControl(bool bSuccuss)
        {
            try
            {
                using(DBConnection cn = GlobalContext.SystemDB.GetConnection())
                {                    
                    // With no such row yet, the insert below starts the count at 0 for success or
                    // 1 for failure.
                    var datas = LOGINCHECKCODECONTROL.Records.Where(x => x.LoginType == 'U');
                    if (datas != null && datas.Count() > 0)
                    {

                        LOGINCHECKCODECONTROL.Records.Where(x => x.LoginType == 'U').Update(
                        x => new LOGINCHECKCODECONTROL
                        {
                            //调整登录错误次数
                            LoginErrorCount = bSuccuss ? 0 : x.LoginErrorCount + 1
                        });
                    }
                    else
                    {
                        LOGINCHECKCODECONTROL.Records.Insert(() => new LOGINCHECKCODECONTROL
                        {
                            LoginType = 'U',
                            LoginErrorCount = bSuccuss ? 0 : 1
                        });
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are only logged, so a broken control table never blocks or aborts the
                // login.
                LogHelper.LogErrMsg(e, "保存登录控制表异常");
            }
        }

        /// <summary>
        /// Handles the login-info answer: it checks for failure, syncs server time, completes the
        /// user context, prepares the per-user folder, database, configuration and theme, records
        /// granted markets and then opens all services.
        /// </summary>
        private void Logon_ResponseCallback(ResponseItem response)
        {
            if (response == null || !response.IsSuccess || response.Package == null)
            {
                SetLogonStateChange(LogonState.Abort, "接收登录请求应答消息失败：" + (response != null ? response.ErrorMessage : ""));
                return;
            }

            // A package with this message code aborts with the error text carried in its message.
            if(response.Package.MsgCode == 99996)
            {
                SetLogonStateChange(LogonState.Abort, string.Format("登录失败,{0}",response.Package.Message.ErrorMessage.ErrMsg));
                return;
            }

            QRYLoginInfoANS LogonInfoAns = response.Package.Message as QRYLoginInfoANS;
            // The answer must be the login-info type and must not carry a server-side failure;
            // otherwise the login aborts with the answer's error text, or an empty one when the
            // cast failed.
            if(LogonInfoAns == null ||ConnectionHelper.ResponseFailed(LogonInfoAns) )
            {
                SetLogonStateChange(LogonState.Abort, string.Format("登录失败,{0}",LogonInfoAns != null ? LogonInfoAns.ErrorMessage.ErrMsg : ""));
                return;
            }
            // Server time is set from the answer's system time together with the response's
            // Milliseconds value.
            DateTimeHelper.SetServerTime(DateTimeHelper.ToDateTime(LogonInfoAns.SysTime), response.Milliseconds);

            GlobalContext.UserContext.LoginID = LogonInfoAns.LoginID;
            // The password kept in the context is the one from the login user, which includes any
            // change made on first login.
            GlobalContext.UserContext.LoginPwd = CurrentLoginUser.Password;
            GlobalContext.UserContext.PreReserveMsg = LogonInfoAns.PreReserveMsg;
            GlobalContext.UserContext.ClientType = LogonInfoAns.ClientType;
            GlobalContext.UserContext.AcctIDNum = LogonInfoAns.AcctIdNum;
            GlobalContext.UserContext.AcctGroupNum = LogonInfoAns.AcctGroupNum;

            // The auth code names the per-user folder below, so a blank one stops the login with
            // an exception instead of building a shared path.
            if (string.IsNullOrWhiteSpace(GlobalContext.UserContext.AuthCode))
            {
                throw new Exception("授权码为空，肯定是出错了");
            }
            // Example: an execution path of C:\App and auth code A1 give the folder
            // C:\App\User\A1, which holds the user database, configuration and custom windows.
            GlobalContext.UserContext.UserConfigPath = Path.GetFullPath(Path.Combine(GlobalContext.ExecutionPath, "User", GlobalContext.UserContext.AuthCode));

            //如果用户文件夹不存在新建用户文件夹
            if (!Directory.Exists(GlobalContext.UserContext.UserConfigPath))
            {
                try
                {
                    Directory.CreateDirectory(GlobalContext.UserContext.UserConfigPath);
                }
                catch
                {
                    throw new IOException("创建用户配置文件夹失败！" + GlobalContext.UserContext.UserConfigPath);
                }
            }

            //初始化用户数据库
            var dbFilePath = Path.GetFullPath(Path.Combine(GlobalContext.UserContext.UserConfigPath, "UserData.db"));

            // A missing database file is created empty and then opened through a pool with
            // UserDBUpdater as its updater type.
            if (!File.Exists(dbFilePath))
            {
                SQLiteConnection.CreateFile(dbFilePath);
            }
            GlobalContext.UserContext.UserDB = DBHelper.CreateDBConnectionPool<UserDBUpdater>(dbFilePath); 

            var userConfigFilePath = Path.GetFullPath(Path.Combine(GlobalContext.UserContext.UserConfigPath, "UserConfig.xml"));
            //如果用户文件夹下没有配置文件，从执行目录的配置文件拷贝一份过去
            ConfigTool.CreateUserConfig(userConfigFilePath);

            //加载皮肤
            ThemeSetting setting;
            ConfigTool.GetNodeInUserConfig(out setting);

            string themename = null;
            // A missing theme node or a blank theme name falls back to the built-in default name,
            // which is written back to the user configuration so later reads find it.
            if (setting == null || string.IsNullOrWhiteSpace(setting.CurrentTheme))
            {
                themename = "黑色梦幻";
                if (setting == null)
                {
                    setting = new ThemeSetting();
                }
                setting.CurrentTheme = themename;
                ConfigTool.SaveUserConfig(setting);
            }
            else
            {
                themename = setting.CurrentTheme;
            }

            using (var timer = new ProcessTime("SetCurrentTheme"))
            {
                // A name that matches no known theme leaves the current theme unchanged instead of
                // failing the login.
                var theme = ThemeManager.AllThemeInfo.FirstOrDefault(x => x.ThemeName == themename);
                if (theme != null)
                {
                    ThemeManager.SetCurrentTheme(theme);
                }
            }
            if (LogonInfoAns.GrantMarketGroupGroup != null)
            {
                foreach (QRYLoginInfoANS.GrantMarketGroup.GrantMarketGroupItem item in LogonInfoAns.GrantMarketGroupGroup)
                {
                    // Service arrives as a raw value and is cast to NorraBex.Service. Markets
                    // are appended to the context list as received.
                    GlobalContext.UserContext.GrantMarkets.Add(new GrantMarketInfo(item.QuotationSource, item.ExchName,
                        (NorraBex.Service)(uint)item.Service.Value));
                }
            }


            // Exceptions thrown anywhere in this callback are not caught here, so they leave it
            // without an Abort report.
            BuildAllServiceConnection(LogonInfoAns);
        }

        /// <summary>
        /// Opens connections to all services synchronously, then queues quotation setup, account
        /// verification and global-data loading on the UI dispatcher.
        /// </summary>
        private void BuildAllServiceConnection(QRYLoginInfoANS ans)
        {
            try
            {
                //所有服务建立连线
                SetLogonStateChange(LogonState.Processing, "正在 建立服务连线...");
                // This call runs on the current thread before anything is queued; an exception
                // from it reaches the outer catch and aborts.
                ConnectionCenter.ConnCenter.AllServiceConnection(NorraBex.Service.ConstService.All, NorraBex.Service.ConstService.Query, Cubic.Connection.Timeout.Long);

                // Exceptions inside the queued action cannot reach the outer catch, because it
                // runs later on the dispatcher; each step below therefore has its own try and
                // reports Abort itself.
                CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        SetLogonStateChange(LogonState.Processing, "正在 初始化行情中心...");
                        try
                        {
                            // The quotation center is created with the user's auth code; if this
                            // fails, account verification and data loading are never reached.
                            QuotationCenter.CreateQuotationCenter(GlobalContext.UserContext.AuthCode);
                        }
                        catch (Exception ex)
                        {
                            string msg = string.Format("初始化行情中心失败：{0}", ex.Message);
                            SetLogonStateChange(LogonState.Abort, msg);
                            return;
                        }

                        try
                        {
                            // When the account hook is set and returns false the login aborts with
                            // the logout message; when it is null this step is skipped.
                            if(AccountLogin != null)
                            {
                                SetLogonStateChange(LogonState.Processing, "正在 验证资金账户...");
                                var bRet = AccountLogin(ans);
                                if(!bRet)
                                {
                                    SetLogonStateChange(LogonState.Abort, "退出登录");
                                    return;
                                }
                            }
                        }
                        catch(Exception ex)
                        {
                            SetLogonStateChange(LogonState.Abort, string.Format("资金账户验证出错,{0}",ex.Message));
                            return;
                        }

                        CreateAllLogicCenters();
                    }));
            }
            catch (Exception e)
            {
                var msg = string.Format("建立服务连线失败,{0}", e.Message);
                SetLogonStateChange(LogonState.Abort, msg);
            }
        }

        /// <summary>
        /// Runs only after quotation setup and account verification have passed.
        /// </summary>
        private void CreateAllLogicCenters()
        {
            LoadGlobalData();
        }

        /// <summary>
        /// Runs child work items that fetch user, third-party, product, menu, constant, account and
        /// trade data, waits for them, then removes the login connection and reports Finally.
        /// </summary>
        private void LoadGlobalData()
        {
            SetLogonStateChange(LogonState.Processing, "正在 加载全局数据...");
            // Lets the dispatcher render the new status text before the blocking wait below.
            WPFApplication.DoEvents(DispatcherPriority.Background);

            try
            {
                using (new ProcessTime("加载全局数据"))
                {
                    VersionControlHelper.Initialize();
                    #region 取用户信息
                    // Each child catches and logs its own exception without rethrowing, so a
                    // failed fetch does not reach the worker from this lambda.
                    AsyncWorker.CreateChildWork(x =>
                    {
                        try
                        {
                            GetUserData();
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogErrMsg("获取用户信息异常, {0}", ex.ToString());
                        }
                    }, "获取用户信息");
                    #endregion

                    #region Oms
                    // The handle is kept because account initialization below receives it as a
                    // trailing argument.
                    var thirdSystemInfo = AsyncWorker.CreateChildWork(x =>
                    {
                        try
                        {
                            var thirdSystemInfos = ThirdSystemInfo.ThirdSystemInfos;
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogErrMsg("取第三方系统信息异常, {0}", ex.ToString());
                        }
                    }, "取第三方系统信息");
                    #endregion

                    AsyncWorker.CreateChildWork(x =>
                    {
                        try
                        {
                            var products = GlobalContext.UserContext.Products;
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogErrMsg("取产品信息异常, {0}", ex.ToString());
                        }
                    }, "取产品信息");

                    AsyncWorker.CreateChildWork(x =>
                    {
                        try
                        {
                            var menuInfos = GlobalContext.UserContext.MenuInfos;
                            ExtAppHelper.MakeSureAllExtAppMenuItemRegisteredAndIconLoaded();
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogErrMsg("获取菜单异常, {0}", ex.ToString());
                        }
                    }, "获取菜单");

                    #region 全局常量
                    // This child's handle is passed to account initialization, which reads refresh
                    // constants from GlobalConst.
                    var globalConst = AsyncWorker.CreateChildWork(x =>
                    {
                        try
                        {
                            GlobalConst.InitGlobalConst();
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogErrMsg("获取全局常量异常, {0}", ex.ToString());
                        }
                    }, "获取全局常量", 3);
                    #endregion

                    // Receives the constants and third-party handles as trailing arguments, and
                    // its own handle is given to trade initialization.
                    var initAccount = AsyncWorker.CreateChildWork(x =>
                    {
                        try
                        {
                            // The refresh interval starts at 5 and never ends below 5: a first
                            // entry of "12" gives 12, "3" is raised to 5, and unparsable text
                            // makes TryParse give 0, which is also raised to 5.
                            int refreshInterval = 5;
                            List<GlobalConst> refreshConsts = GlobalConst.GetGlobalConstDataList("CubicPara_RefreshAssetOMinTime");
                            if (refreshConsts.Count > 0)
                            {
                                int.TryParse(refreshConsts[0].InteriorId, out refreshInterval);
                                if (refreshInterval < 5)
                                {
                                    refreshInterval = 5;
                                }
                            }
                            AccountCenter.OptionAccountQueryInterval = refreshInterval;

                            CheckSettleInfos checkSettleInfos;
                            ConfigTool.GetNodeInUserConfig(out checkSettleInfos);
                            // A missing settle list is replaced by an empty one, so the loop adds
                            // nothing; each entry becomes a tuple of trade date and internal
                            // account ID before the account center is initialized.
                            if (checkSettleInfos.CheckSettleInfoList == null)
                            {
                                checkSettleInfos.CheckSettleInfoList = new List<CheckSettleInfo>();
                            }
                            foreach (CheckSettleInfo info in checkSettleInfos.CheckSettleInfoList)
                            {
                                AccountCenter.checkSettleInfos.Add(new Tuple<int, long>(info.TradeDate, info.InternalAcctID));
                            }

                            AccountCenter.Initialize();
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogErrMsg("初始化资金账号信息异常, {0}", ex.ToString());
                        }
                    }, "初始化资金账户信息", 30, globalConst, thirdSystemInfo);

                    AsyncWorker.CreateChildWork(x =>
                    {
                        try
                        {
                            TradeCenter.Initialize();
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogErrMsg("初始化交易账号信息异常, {0}", ex.ToString());
                        }
                    }, "初始化交易账户信息", 30, initAccount);

                    // All child work items are created before Start.
                    AsyncWorker.Current.Start(true);

                    // If the wait reaches its 300000 limit before the work finishes, loading is
                    // cancelled with the timeout message and the login aborts.
                    if (!AsyncWorker.Current.Join(300000))
                    {
                        //超时
                        LoadGlobalDataCancelled("加载全局数据失败：超时！");
                        return;
                    }

                    // A cancelled worker also aborts, with its own message.
                    if (AsyncWorker.Current.IsCanceled)
                    {
                        LoadGlobalDataCancelled("加载全局数据被取消");
                        return;
                    }

                    // The worker is re-initialized after loading completes, before the exchange
                    // rates are refreshed and the login connection is removed.
                    AsyncWorker.Initialize();
                    AccountCenter.Instance.RefreshPositionExchRate();

                    // The login connection is dropped only after every step succeeded, just before
                    // the Finally report.
                    ConnectionCenter.ConnCenter.RemoveLoginConnection();

                    SetLogonStateChange(LogonState.Finally, "登录获取资料完成");
                }
            }
            catch (AsyncWorker.AsyncWorkerException ex)
            {
                // A worker exception keeps its own message, while any other exception gets the
                // load-failure prefix; both clear pending work and abort.
                LogHelper.LogErrMsg(ex);
                LoadGlobalDataCancelled(ex.Message);
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex);
                LoadGlobalDataCancelled(string.Format("加载全局数据，原因：{0}", ex.Message));
            }
        }

        /// <summary>
        /// Clears pending work before the Abort report, which calls Abort and clears it again.
        /// </summary>
        private void LoadGlobalDataCancelled(string msg)
        {
            AsyncWorker.Current.Clear();
            SetLogonStateChange(LogonState.Abort, msg);
        }

        /// <summary>
        /// 取用户数据
        /// </summary>
        private void GetUserData()
        {
            //获取用户自定义窗体信息
            GlobalContext.UserContext.DiyWindowsPath = Path.Combine(GlobalContext.UserContext.UserConfigPath, "DiyWindows");
            //如果用户文件夹不存在新建用户文件夹
            if (!Directory.Exists(GlobalContext.UserContext.DiyWindowsPath))
            {
                // A folder that cannot be created becomes an IOException with the path, which the
                // child work item catches and logs.
                try
                {
                    Directory.CreateDirectory(GlobalContext.UserContext.DiyWindowsPath);
                }
                catch
                {
                    throw new IOException("创建自定义窗体的存储路径失败！" + GlobalContext.UserContext.DiyWindowsPath);
                }
            }
            // The names are rebuilt on each load from the top-level .xaml files only, without
            // extension, e.g. Quote.xaml becomes Quote.
            GlobalContext.UserContext.DiyWindowNames = new ObservableCollection<string>();
            string[] files = Directory.GetFiles(GlobalContext.UserContext.DiyWindowsPath, "*.xaml", SearchOption.TopDirectoryOnly);
            foreach (string filename in files)
            {
                GlobalContext.UserContext.DiyWindowNames.Add(Path.GetFileNameWithoutExtension(filename));
            }

            //获取常用窗体数量
            Cubic.Config.User.AmountSetting amount;
            // The same nine fields are copied for each of the six product kinds, stock, future,
            // basket, ETF, option and credit, from the user configuration into the shared amount
            // settings.
            ConfigTool.GetNodeInUserConfig(out amount);
            GlobalContext.UserContext.CommonAmountSetting.StockAmountSetting.DefaultAmount = amount.StockAmount.DefaultAmount;
            GlobalContext.UserContext.CommonAmountSetting.StockAmountSetting.Amount1 = amount.StockAmount.Amount1;
            GlobalContext.UserContext.CommonAmountSetting.StockAmountSetting.Amount2 = amount.StockAmount.Amount2;
            GlobalContext.UserContext.CommonAmountSetting.StockAmountSetting.Amount3 = amount.StockAmount.Amount3;
            GlobalContext.UserContext.CommonAmountSetting.StockAmountSetting.Type = amount.StockAmount.AmountType;
            GlobalContext.UserContext.CommonAmountSetting.StockAmountSetting.Ratio1 = amount.StockAmount.Ratio1;
            GlobalContext.UserContext.CommonAmountSetting.StockAmountSetting.Ratio2 = amount.StockAmount.Ratio2;
            GlobalContext.UserContext.CommonAmountSetting.StockAmountSetting.Ratio3 = amount.StockAmount.Ratio3;
            GlobalContext.UserContext.CommonAmountSetting.StockAmountSetting.MaxAmount = amount.StockAmount.MaxAmount;

            GlobalContext.UserContext.CommonAmountSetting.FutureAmountSetting.DefaultAmount = amount.FutureAmount.DefaultAmount;
            GlobalContext.UserContext.CommonAmountSetting.FutureAmountSetting.Amount1 = amount.FutureAmount.Amount1;
            GlobalContext.UserContext.CommonAmountSetting.FutureAmountSetting.Amount2 = amount.FutureAmount.Amount2;
            GlobalContext.UserContext.CommonAmountSetting.FutureAmountSetting.Amount3 = amount.FutureAmount.Amount3;
            GlobalContext.UserContext.CommonAmountSetting.FutureAmountSetting.Type = amount.FutureAmount.AmountType;
            GlobalContext.UserContext.CommonAmountSetting.FutureAmountSetting.Ratio1 = amount.FutureAmount.Ratio1;
            GlobalContext.UserContext.CommonAmountSetting.FutureAmountSetting.Ratio2 = amount.FutureAmount.Ratio2;
            GlobalContext.UserContext.CommonAmountSetting.FutureAmountSetting.Ratio3 = amount.FutureAmount.Ratio3;
            GlobalContext.UserContext.CommonAmountSetting.FutureAmountSetting.MaxAmount = amount.FutureAmount.MaxAmount;

            GlobalContext.UserContext.CommonAmountSetting.BasketAmountSetting.DefaultAmount = amount.BasketAmount.DefaultAmount;
            GlobalContext.UserContext.CommonAmountSetting.BasketAmountSetting.Amount1 = amount.BasketAmount.Amount1;
            GlobalContext.UserContext.CommonAmountSetting.BasketAmountSetting.Amount2 = amount.BasketAmount.Amount2;
            GlobalContext.UserContext.CommonAmountSetting.BasketAmountSetting.Amount3 = amount.BasketAmount.Amount3;
            GlobalContext.UserContext.CommonAmountSetting.BasketAmountSetting.Type = amount.BasketAmount.AmountType;
            GlobalContext.UserContext.CommonAmountSetting.BasketAmountSetting.Ratio1 = amount.BasketAmount.Ratio1;
            GlobalContext.UserContext.CommonAmountSetting.BasketAmountSetting.Ratio2 = amount.BasketAmount.Ratio2;
            GlobalContext.UserContext.CommonAmountSetting.BasketAmountSetting.Ratio3 = amount.BasketAmount.Ratio3;
            GlobalContext.UserContext.CommonAmountSetting.BasketAmountSetting.MaxAmount = amount.BasketAmount.MaxAmount;

            GlobalContext.UserContext.CommonAmountSetting.ETFARAmountSetting.DefaultAmount = amount.ETFARAmount.DefaultAmount;
            GlobalContext.UserContext.CommonAmountSetting.ETFARAmountSetting.Amount1 = amount.ETFARAmount.Amount1;
            GlobalContext.UserContext.CommonAmountSetting.ETFARAmountSetting.Amount2 = amount.ETFARAmount.Amount2;
            GlobalContext.UserContext.CommonAmountSetting.ETFARAmountSetting.Amount3 = amount.ETFARAmount.Amount3;
            GlobalContext.UserContext.CommonAmountSetting.ETFARAmountSetting.Type = amount.ETFARAmount.AmountType;
            GlobalContext.UserContext.CommonAmountSetting.ETFARAmountSetting.Ratio1 = amount.ETFARAmount.Ratio1;
            GlobalContext.UserContext.CommonAmountSetting.ETFARAmountSetting.Ratio2 = amount.ETFARAmount.Ratio2;
            GlobalContext.UserContext.CommonAmountSetting.ETFARAmountSetting.Ratio3 = amount.ETFARAmount.Ratio3;
            GlobalContext.UserContext.CommonAmountSetting.ETFARAmountSetting.MaxAmount = amount.ETFARAmount.MaxAmount;

            GlobalContext.UserContext.CommonAmountSetting.OptionAmountSetting.DefaultAmount = amount.OptionAmount.DefaultAmount;
            GlobalContext.UserContext.CommonAmountSetting.OptionAmountSetting.Amount1 = amount.OptionAmount.Amount1;
            GlobalContext.UserContext.CommonAmountSetting.OptionAmountSetting.Amount2 = amount.OptionAmount.Amount2;
            GlobalContext.UserContext.CommonAmountSetting.OptionAmountSetting.Amount3 = amount.OptionAmount.Amount3;
            GlobalContext.UserContext.CommonAmountSetting.OptionAmountSetting.Type = amount.OptionAmount.AmountType;
            GlobalContext.UserContext.CommonAmountSetting.OptionAmountSetting.Ratio1 = amount.OptionAmount.Ratio1;
            GlobalContext.UserContext.CommonAmountSetting.OptionAmountSetting.Ratio2 = amount.OptionAmount.Ratio2;
            GlobalContext.UserContext.CommonAmountSetting.OptionAmountSetting.Ratio3 = amount.OptionAmount.Ratio3;
            GlobalContext.UserContext.CommonAmountSetting.OptionAmountSetting.MaxAmount = amount.OptionAmount.MaxAmount;

            GlobalContext.UserContext.CommonAmountSetting.CreditAmountSetting.DefaultAmount = amount.CreditAmount.DefaultAmount;
            GlobalContext.UserContext.CommonAmountSetting.CreditAmountSetting.Amount1 = amount.CreditAmount.Amount1;
            GlobalContext.UserContext.CommonAmountSetting.CreditAmountSetting.Amount2 = amount.CreditAmount.Amount2;
            GlobalContext.UserContext.CommonAmountSetting.CreditAmountSetting.Amount3 = amount.CreditAmount.Amount3;
            GlobalContext.UserContext.CommonAmountSetting.CreditAmountSetting.Type = amount.CreditAmount.AmountType;
            GlobalContext.UserContext.CommonAmountSetting.CreditAmountSetting.Ratio1 = amount.CreditAmount.Ratio1;
            GlobalContext.UserContext.CommonAmountSetting.CreditAmountSetting.Ratio2 = amount.CreditAmount.Ratio2;
            GlobalContext.UserContext.CommonAmountSetting.CreditAmountSetting.Ratio3 = amount.CreditAmount.Ratio3;
            GlobalContext.UserContext.CommonAmountSetting.CreditAmountSetting.MaxAmount = amount.CreditAmount.MaxAmount;
        }

        /// <summary>
        /// 提示登录的状态发生改变
        /// </summary>
        /// <param name="state"></param>
        private void SetLogonStateChange(LogonState state, string message)
        {
            // Abort runs before the event is raised, so handlers of an Abort report already see
            // the worker, user and centers torn down.
            if (state == LogonState.Abort)
            {
                this.Abort();
            }

            // With no subscriber the state change is silent, but an Abort still tears down the
            // session.
            if (LogonStateChange != null)
            {
                LogonStateChange(this, new LogonStateEventArgs(state, message));
            }
        }
    }
}
