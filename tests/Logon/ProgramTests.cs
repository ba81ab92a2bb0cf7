/*
 * Tests program-side pieces of the logon: remembered users in the system database, window
 * resolution against the server menu, loading a window class from its dll, a refused logon,
 * loading settings with a trade-day file, and the API server's login over raw TCP frames. Several
 * tests share static state: GlobalContext, the ConnectionCenter singleton and private static
 * fields reached by reflection. Each test resets or restores that state before and after use,
 * because a later test would otherwise see the earlier one's connections, configs or keys.
 * MpsServer plays the remote side, answering only the message codes a test handles.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using BLToolkit.Data.Linq;
using Cubic.Config;
using Cubic.Connection;
using Cubic.GlobalInfo;
using Cubic.LoginProxy;
using Cubic.Quotation;
using Encryption;
using Newtonsoft.Json.Linq;
using TradingServer;
using NorraBex;
using Protocol;
using QuadeRia.Common.Database;
using Xunit;
using Package = Protocol.Package;
using ServerContext = Cubic.Server.ServerContext;
using PackageHeader = Cubic.Server.PackageHeader;
using LoginRequest = Cubic.Server.LoginRequest;
using LoginResponse = Cubic.Server.LoginResponse;
using Timeout = Cubic.Connection.Timeout;

namespace Cubic.Tests.Logon
{
    public class ProgramTests
    {
        [Fact]
        public void SystemDBKeepsARememberedUser()
        {
            // A new database file under a random name starts empty, so Single below finds only the
            // row this test inserts.
            GlobalContext.SystemDB = DBHelper.CreateDBConnectionPool<SystemDBUpdater>(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".db"));
            using (GlobalContext.SystemDB.GetConnection())
            {
                LOGINUSER.Records.Insert(() => new LOGINUSER { UserName = "u1", Password = "p", AutoSavePasswordFlag = true, LastLogonTime = new DateTime(2026, 1, 2) });
                // The update sets AutoLoginFlag alone; the assertions below check that the
                // password, save flag and logon time written by the insert survive it.
                LOGINUSER.Records.Where(x => x.UserName == "u1").Update(x => new LOGINUSER { AutoLoginFlag = true });

                var user = LOGINUSER.Records.Single();
                Assert.Equal("p", user.Password);
                Assert.True(user.AutoSavePasswordFlag && user.AutoLoginFlag);
                Assert.Equal(new DateTime(2026, 1, 2), user.LastLogonTime);
            }
        }

        /// <summary>
        /// Builds a menu item whose function code, function name and CubicRelation all equal the
        /// given key.
        /// </summary>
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
            // Resetting the singleton drops connections left by earlier tests, so this test's
            // connection is the one used.
            center.Reset();
            using (var server = new MpsServer())
            {
                var ans = new QRYSysMenuANS { SysMenuGroup = new QRYSysMenuANS.SysMenu() };
                ans.SysMenuGroup.Add(MenuItem("SETTradeParameter"));
                ans.SysMenuGroup.Add(MenuItem("DefaultWindow2"));
                ans.SysMenuGroup.Add(MenuItem("APP1"));
                ans.SysMenuGroup.Add(MenuItem("APP2"));
                // Only the menu query gets an answer; any other message code gets null.
                server.OnRequest = (code, package) => code == QRYSysMenuREQ.MSGCODE ? new Package(ans).GetBytes() : null;
                Assert.True(center.BuildConnection(server.EndPoint, Service.ConstService.Query, ConnectionType.Longconnection, false, "test", "test", (Timeout)5000));
                // A fresh UserContext and an empty menu list make LoadGlobalData fill both from
                // the server's answer alone.
                GlobalContext.UserContext = new UserContext();
                GlobalContext.Menus.Clear();
                AppSetting.LoadGlobalData();

                string binary, className;
                // A key listed by the server and known to the resolver yields both the dll and the
                // class name.
                Assert.True(WindowResolver.Resolve("SETTradeParameter", out binary, out className));
                Assert.Equal("Cubic.TradeSettingWindow.dll", binary);
                Assert.Equal("Cubic.TradeSettingWindow.DefaultWindow", className);
                Assert.True(WindowResolver.Resolve("DefaultWindow2", out binary, out className));
                Assert.Equal("Cubic.DefaultWindow2.DefaultWindow", className);
                // TESTWINDOW is not in the server's menu, so it resolves to false.
                Assert.False(WindowResolver.Resolve("TESTWINDOW", out binary, out className));
                // An installed extension app: 088 does not hold it, its server menu item says where it is.
                GlobalContext.UserContext.MenuInfos.First(x => x.CubicRelation == "APP1").SetMenuInfo("App", "/apps/app1/App1.dll", "App1.MainWindow");
                Assert.True(WindowResolver.Resolve("APP1", out binary, out className));
                Assert.Equal("/apps/app1/App1.dll", binary);
                Assert.Equal("App1.MainWindow", className);
                // APP2 is listed by the server but has no menu info set, so it does not resolve.
                Assert.False(WindowResolver.Resolve("APP2", out binary, out className));
                // Before the server closes: a line it still held would be reconnected off this thread.
                center.Reset();
            }
        }

        [Fact]
        public void WindowClassLoadsFromTheDllBesideTheProgram()
        {
            GlobalContext.ExecutionPath = AppDomain.CurrentDomain.BaseDirectory;
            // Setting ExecutionPath to the test's base directory makes LoadType find the dll
            // there; the returned Type must be the one already referenced at compile time.
            Assert.Equal(typeof(GlobalData.Menu), WindowResolver.LoadType("Cubic.GlobalData.dll", "Cubic.GlobalData.Menu"));
        }

        [Fact]
        public void RefusedPasswordAbortsTheLogonAndIsCounted()
        {
            // A new database file keeps the error counter checked at the end from holding counts
            // of earlier runs.
            GlobalContext.SystemDB = DBHelper.CreateDBConnectionPool<SystemDBUpdater>(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".db"));
            // The counter's table is made in the system DB when its model is first used, once per
            // process: an earlier test's logon may have made it in another file.
            typeof(DBHelper).GetMethod("UpdateTableSchema").MakeGenericMethod(typeof(LOGINCHECKCODECONTROL).GetNestedType("LOGINCHECKCODECONTROLUpdater", BindingFlags.NonPublic))
                .Invoke(null, new object[] { GlobalContext.SystemDB });
            var center = ConnectionCenter.ConnCenter;
            center.Reset();
            // ClientConnInfo is non-public, so it is set through reflection and cleared again
            // after the logon.
            var machineData = typeof(ConnectionCenter).GetProperty("ClientConnInfo", BindingFlags.NonPublic | BindingFlags.Instance);
            var proxy = new LogonProxy();
            using (var server = new MpsServer())
            {
                var refusal = new ErrorMessage { ErrCode = ErrorMessages.LoginIDOrPasswordFailure, ErrMsg = "bad" };
                // Any login request is answered with the refusal; other message codes get null.
                server.OnRequest = (code, package) => code == CubicLoginREQ.MSGCODE ? new Package(new CubicLoginANS { ErrorMessage = refusal }).GetBytes() : null;
                center.LoginServerInfos.Clear();
                // The login server list holds only the fake server, so the logon can reach no
                // other.
                center.LoginServerInfos.Add(new LoginServerInfo { IP = "127.0.0.1", Port = server.EndPoint.Port });
                // The machine data (Ws2_32, GetVolumeInformation) cannot be probed under Mono: given as gathered.
                machineData.SetValue(center, new ClientConnInfo { ClientIP = "10.0.0.2" });
                // A blocking collection lets this thread wait for states raised on the logon's own
                // thread.
                var states = new BlockingCollection<LogonStateEventArgs>();
                proxy.LogonStateChange += (s, e) => states.Add(e);

                proxy.StartLoginProcess("u1", "p", false, false, false);

                LogonStateEventArgs last;
                // The loop ends on the first Abort, or when no new state arrives within 10
                // seconds; the assertions then check the last state taken.
                while (states.TryTake(out last, 10000) && last.State != LogonState.Abort) { }
                Assert.Equal(LogonState.Abort, last.State);
                Assert.Contains("bad", last.Message);
            }
            proxy.Dispose();
            machineData.SetValue(center, null);
            using (GlobalContext.SystemDB.GetConnection())
            {
                // The single refusal is counted once, in the row with LoginType 'U'.
                Assert.Equal(1, LOGINCHECKCODECONTROL.Records.Where(x => x.LoginType == 'U').Single().LoginErrorCount);
            }
        }

        /// <summary>
        /// AppSetting.Load over a folder of its own; the System and GlobalPara configs it creates
        /// are let go afterwards (ConfigTool keeps the first one per process), as are the paths.
        /// </summary>
        private static void LoadIn(string dir, Action then)
        {
            // The two private static flags on ConfigTool are read and written through reflection.
            var created = new[] { "IsCommonCreate", "IsGlobalCreate" }.Select(x => typeof(ConfigTool).GetField(x, BindingFlags.NonPublic | BindingFlags.Static)).ToArray();
            // The current values are kept so the finally block can put them back, whatever the
            // load or the callback does.
            var before = created.Select(x => x.GetValue(null)).ToArray();
            string executionPath = GlobalContext.ExecutionPath, appDataPath = GlobalContext.AppDataPath;
            // Clearing the flags lets AppSetting.Load create the configs from this folder rather
            // than keep the ones made earlier in the process.
            foreach (var field in created) field.SetValue(null, false);
            try
            {
                AppSetting.Load(dir);
                then();
            }
            finally
            {
                // The flags and both paths are restored even when the load or the callback throws.
                for (int i = 0; i < created.Length; i++) created[i].SetValue(null, before[i]);
                GlobalContext.ExecutionPath = executionPath;
                GlobalContext.AppDataPath = appDataPath;
            }
        }

        /// <summary>
        /// Returns a new, empty folder under a random name, so no files from other runs are found
        /// there.
        /// </summary>
        private static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void ProgramStartOpensTheQuoteDatabaseAndReadsTheTradeDays()
        {
            string dir = NewFolder();
            // 2024-01-01 to 2024-01-10, where Saturday the 6th is a trade day (the weekday rule says not).
            var begin = BitConverter.GetBytes(new DateTime(2024, 1, 1).ToBinary());
            var end = BitConverter.GetBytes(new DateTime(2024, 1, 10).ToBinary());
            // The trade-day file is the start date, then the end date, then the given two bytes.
            File.WriteAllBytes(Path.Combine(dir, "sh_tradeday.td"), begin.Concat(end).Concat(new byte[] { 0xFF, 0xC0 }).ToArray());

            LoadIn(dir, () =>
            {
                using (var conn = QuotationCenter.ConnectionPool.GetConnection())
                {
                    // Querying sqlite_master works only if the quote pool opened a SQLite
                    // database; a name that does not exist counts 0.
                    Assert.Equal(0L, Convert.ToInt64(conn.SetCommand("select count(*) from sqlite_master where name = 'nothing'").ExecuteScalar()));
                }
                // The quotation center is static and may already exist from an earlier test, so it
                // is created only when missing.
                if (QuotationCenter.QuotCenter == null)
                    QuotationCenter.CreateQuotationCenter("test");
                // The same date gives a different answer depending on the market character passed.
                Assert.True(QuotationCenter.QuotCenter.IsTradeDay('0', new DateTime(2024, 1, 6)));
                Assert.False(QuotationCenter.QuotCenter.IsTradeDay('1', new DateTime(2024, 1, 6)));
            });
        }

        private static void Send(NetworkStream stream, uint code, object message)
        {
            // The message is sent as UTF-8 JSON of its public properties.
            var body = Encoding.UTF8.GetBytes(JObject.FromObject(message).ToString());
            // A frame is the header bytes, holding the message code and the body length, followed
            // by the body.
            var frame = new PackageHeader { MessageCode = code, Len = (uint)body.Length }.ToBytes().Concat(body).ToArray();
            stream.Write(frame, 0, frame.Length);
        }

        private static JObject Receive(NetworkStream stream)
        {
            var reader = new BinaryReader(stream);
            var head = new PackageHeader();
            // The header has a fixed length; its Len field says how many body bytes follow.
            head.FromBytes(reader.ReadBytes((int)PackageHeader.Length));
            var answer = JObject.Parse(Encoding.UTF8.GetString(reader.ReadBytes((int)head.Len)));
            // The message code in the header must match MsgCode inside the JSON body.
            Assert.Equal(head.MessageCode, (uint)answer["MsgCode"]);
            return answer;
        }

        private static TcpClient Connect(int port)
        {
            // Each failed attempt sleeps 100 ms before retrying, until 10 seconds have passed; the
            // server's listener may not accept connections at once.
            for (var until = DateTime.Now.AddSeconds(10); ; System.Threading.Thread.Sleep(100))
            {
                try
                {
                    // The 10-second receive timeout makes a read that gets no answer fail the test
                    // instead of blocking it.
                    return new TcpClient("127.0.0.1", port) { ReceiveTimeout = 10000 };
                }
                catch (SocketException)
                {
                    if (DateTime.Now > until) throw;
                }
            }
        }

        [Fact]
        public void ApiServerErrorCodesTellEmptyResultFromAccountNotLoggedIn()
        {
            // The two codes must differ, so a client can tell an empty result from an account that
            // is not logged in.
            Assert.NotEqual(Cubic.Server.ErrorMessages.InvalidAcctIdStatus.ErrCode, Cubic.Server.ErrorMessages.ReturnNullValue.ErrCode);
        }

        [Fact]
        public void ApiServerStartedAfterLogonLetsInTheLoggedOnUserOnly()
        {
            string dir = NewFolder();
            // Binding to port 0 lets the system pick a free port, which is released again so the
            // server can take it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The folder's GlobalParaConfig.xml gives the server that port.
            File.WriteAllText(Path.Combine(dir, "GlobalParaConfig.xml"), string.Format("<GlobalParaConfig><ServerSetting Port='{0}'/></GlobalParaConfig>", port));
            // The program's default AES key is a setting, absent here: the test gives its own.
            var key = typeof(AES).GetField("EncryptKey", BindingFlags.NonPublic | BindingFlags.Static);
            key.SetValue(null, Encoding.ASCII.GetBytes("0123456789abcdef0123456789abcdef"));
            var center = ConnectionCenter.ConnCenter;
            try
            {
                LoadIn(dir, () =>
                {
                    // As the logon leaves it: the password in PasswordControl's AES form.
                    center.SetUserInfo("u1", "a1", EncryptManager.GetEncryptUtil(EncryptAlgorithms.AES).Encrypt("secret1"), "session", null);
                    // Start runs inside LoadIn, while the config loaded from the folder is in
                    // force.
                    ServerContext.Start();
                    Assert.NotNull(ServerContext.ListenThread);
                });

                using (var refused = Connect(port))
                {
                    // The right ID with a wrong password is answered with error code 0002.
                    Send(refused.GetStream(), LoginRequest.MSGCODE, new { LoginID = "u1", LoginPwd = "secret2", RequestID = 6 });
                    Assert.Equal("0002", (string)Receive(refused.GetStream())["ErrorMessage"]["ErrCode"]);
                }
                using (var client = Connect(port))
                {
                    // The ID is sent in upper case yet accepted, so it is compared without regard
                    // to case; the RequestID is sent back in the answer.
                    Send(client.GetStream(), LoginRequest.MSGCODE, new { LoginID = "U1", LoginPwd = "secret1", RequestID = 7 });
                    var answer = Receive(client.GetStream());
                    Assert.Equal(LoginResponse.MSGCODE, (uint)answer["MsgCode"]);
                    Assert.Equal(7L, (long)answer["RequestID"]);
                    Assert.Equal("0000", (string)answer["ErrorMessage"]["ErrCode"]);
                }
                using (var flood = Connect(port))
                {
                    // A head declaring a body beyond any request's: the session is closed, not kept reading.
                    var head = new PackageHeader { MessageCode = LoginRequest.MSGCODE, Len = uint.MaxValue }.ToBytes();
                    flood.GetStream().Write(head, 0, head.Length);
                    // A read returning 0 bytes means the server has closed the connection.
                    Assert.Equal(0, flood.GetStream().Read(new byte[1], 0, 1));
                }
            }
            finally
            {
                // The server, the key and the connection center are reset even when an assertion
                // fails, so later tests start clean.
                ServerContext.Stop();
                key.SetValue(null, null);
                center.Reset();
            }
        }
    }
}
