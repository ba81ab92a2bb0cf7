using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using BLToolkit.Data.Linq;
using Cubic.Connection;
using Cubic.GlobalInfo;
using Cubic.LoginProxy;
using TradingServer;
using NorraBex;
using Protocol;
using QuadeRia.Common.Database;
using Xunit;
using Package = Protocol.Package;
using Timeout = Cubic.Connection.Timeout;

namespace Cubic.Tests.Logon
{
    public class ProgramTests
    {
        [Fact]
        public void SystemDBKeepsARememberedUser()
        {
            GlobalContext.SystemDB = DBHelper.CreateDBConnectionPool<SystemDBUpdater>(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".db"));
            using (GlobalContext.SystemDB.GetConnection())
            {
                LOGINUSER.Records.Insert(() => new LOGINUSER { UserName = "u1", Password = "p", AutoSavePasswordFlag = true, LastLogonTime = new DateTime(2026, 1, 2) });
                LOGINUSER.Records.Where(x => x.UserName == "u1").Update(x => new LOGINUSER { AutoLoginFlag = true });

                var user = LOGINUSER.Records.Single();
                Assert.Equal("p", user.Password);
                Assert.True(user.AutoSavePasswordFlag && user.AutoLoginFlag);
                Assert.Equal(new DateTime(2026, 1, 2), user.LastLogonTime);
            }
        }

        private static QRYSysMenuANS.SysMenu.SysMenuItem MenuItem(string relation)
        {
            return new QRYSysMenuANS.SysMenu.SysMenuItem
            {
                ProductId = "P1", ProductName = "P", ProductType = 'S', funcCode = relation, funcName = relation,
                funcType = 1, funclevel = 1, isDisplay = 'Y', CubicRelation = relation, DisplayCategory = 1, IsReadOnly = 'N'
            };
        }

        [Fact]
        public void WindowKeyOpensOnlyWhenTheServerMenuListsIt()
        {
            var center = ConnectionCenter.ConnCenter;
            center.Reset();
            using (var server = new MpsServer())
            {
                var ans = new QRYSysMenuANS { SysMenuGroup = new QRYSysMenuANS.SysMenu() };
                ans.SysMenuGroup.Add(MenuItem("SETTradeParameter"));
                ans.SysMenuGroup.Add(MenuItem("DefaultWindow2"));
                server.OnRequest = (code, package) => code == QRYSysMenuREQ.MSGCODE ? new Package(ans).GetBytes() : null;
                Assert.True(center.BuildConnection(server.EndPoint, Service.ConstService.Query, ConnectionType.Longconnection, false, "test", "test", (Timeout)5000));
                GlobalContext.UserContext = new UserContext();
                GlobalContext.Menus.Clear();
                AppSetting.LoadGlobalData();

                string binary, className;
                Assert.True(WindowResolver.Resolve("SETTradeParameter", out binary, out className));
                Assert.Equal("Cubic.TradeSettingWindow.dll", binary);
                Assert.Equal("Cubic.TradeSettingWindow.DefaultWindow", className);
                Assert.True(WindowResolver.Resolve("DefaultWindow2", out binary, out className));
                Assert.Equal("Cubic.DefaultWindow2.DefaultWindow", className);
                Assert.False(WindowResolver.Resolve("TESTWINDOW", out binary, out className));
            }
            center.Reset();
        }

        [Fact]
        public void WindowClassLoadsFromTheDllBesideTheProgram()
        {
            GlobalContext.ExecutionPath = AppDomain.CurrentDomain.BaseDirectory;
            Assert.Equal(typeof(GlobalData.Menu), WindowResolver.LoadType("Cubic.GlobalData.dll", "Cubic.GlobalData.Menu"));
        }

        [Fact]
        public void RefusedPasswordAbortsTheLogonAndIsCounted()
        {
            GlobalContext.SystemDB = DBHelper.CreateDBConnectionPool<SystemDBUpdater>(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".db"));
            var center = ConnectionCenter.ConnCenter;
            center.Reset();
            var machineData = typeof(ConnectionCenter).GetProperty("ClientConnInfo", BindingFlags.NonPublic | BindingFlags.Instance);
            var proxy = new LogonProxy();
            using (var server = new MpsServer())
            {
                var refusal = new ErrorMessage { ErrCode = ErrorMessages.LoginIDOrPasswordFailure, ErrMsg = "bad" };
                server.OnRequest = (code, package) => code == CubicLoginREQ.MSGCODE ? new Package(new CubicLoginANS { ErrorMessage = refusal }).GetBytes() : null;
                center.LoginServerInfos.Clear();
                center.LoginServerInfos.Add(new LoginServerInfo { IP = "127.0.0.1", Port = server.EndPoint.Port });
                // The machine data (Ws2_32, GetVolumeInformation) cannot be probed under Mono: given as gathered.
                machineData.SetValue(center, new ClientConnInfo { ClientIP = "10.0.0.2" });
                var states = new BlockingCollection<LogonStateEventArgs>();
                proxy.LogonStateChange += (s, e) => states.Add(e);

                proxy.StartLoginProcess("u1", "p", false, false, false);

                LogonStateEventArgs last;
                while (states.TryTake(out last, 10000) && last.State != LogonState.Abort) { }
                Assert.Equal(LogonState.Abort, last.State);
                Assert.Contains("bad", last.Message);
            }
            proxy.Dispose();
            machineData.SetValue(center, null);
            using (GlobalContext.SystemDB.GetConnection())
            {
                Assert.Equal(1, LOGINCHECKCODECONTROL.Records.Where(x => x.LoginType == 'U').Single().LoginErrorCount);
            }
        }
    }
}
