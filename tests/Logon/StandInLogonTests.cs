using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using Cubic.Account;
using Cubic.Account.Position;
using Cubic.Connection;
using Cubic.GlobalInfo;
using Cubic.LoginProxy;
using Cubic.Quotation;
using Cubic.Tests.Quotation;
using Cubic.WeightGroupOrderWindow;
using Encryption;
using NorraBex;
using Protocol;
using QuadeRia.Common;
using QuadeRia.Common.Database;
using TradingServer;
using Xunit;
using Timeout = Cubic.Connection.Timeout;

namespace Cubic.Tests.Logon
{
    public class StandInLogonTests
    {
        /// <summary>
        /// The logon of LogonProxy against the trading stand-in, up to where it first touches WPF
        /// (the theme); then the service lines and LoadGlobalData's works (global constants, third systems,
        /// products: none held, the accounts); then the stand-in's futures basic info as the program's
        /// futures market reads it; then, on the
        /// futures account holding 1 lot from yesterday (previous settlement 3520, multiplier 300), open
        /// 2 @3520.4, close 1 @3519.8 (yesterday's lot at 3520: -60, its margin 105,600 freed) and 1 @3520
        /// (today's at 3520.4: 105,612 freed), open 2 @3520: today's closed lot now stands at the open
        /// average 3520.2 (-60) as 004 counts it, so the stand-in's usable funds are 004's (500,000 + 105,600
        /// - 316,812 margin - 120 closed and the 3 lots left at -180), and the lots left cost 3520.13.
        /// Then a short (open sell 1 @3519.8) and a contract not held (IC2406, multiplier 200, open 1
        /// @5400.2) each get their own record from the fill push: 105,594 and 108,004 margin, -60 and
        /// -40 at the last prices, so both sides count 74,790. The orders carry no hedge flag, as the 026 API's.
        /// </summary>
        [Fact]
        public void LogonThroughTheStandInConnectsTheServicesAndLoadsTheAccounts()
        {
            var cipher = new AES("test aes key");
            var data = TradingData.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TradingData.xml"));
            GlobalContext.ExecutionPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(GlobalContext.ExecutionPath);
            GlobalContext.SystemDB = DBHelper.CreateDBConnectionPool<SystemDBUpdater>(Path.Combine(GlobalContext.ExecutionPath, "System.db"));
            var center = ConnectionCenter.ConnCenter;
            center.Reset();
            var machineData = typeof(ConnectionCenter).GetProperty("ClientConnInfo", BindingFlags.NonPublic | BindingFlags.Instance);
            var proxy = new LogonProxy();
            using (var broker = new Broker(data, cipher, IPAddress.Loopback, 0, System.Threading.Timeout.Infinite))
            {
                try
                {
                    center.LoginServerInfos.Clear();
                    center.LoginServerInfos.Add(new LoginServerInfo { IP = "127.0.0.1", Port = broker.EndPoint.Port });
                    // The machine data (Ws2_32, GetVolumeInformation) cannot be probed under Mono: given as gathered.
                    machineData.SetValue(center, new ClientConnInfo { ClientIP = "10.0.0.2" });
                    var states = new BlockingCollection<LogonStateEventArgs>();
                    proxy.LogonStateChange += (s, e) => states.Add(e);

                    proxy.StartLoginProcess("demo", cipher.Encrypt("demo123"), false, false, false);

                    // Under Mono the logon stops at the theme (WPF), once the login-info answer has made the user's database.
                    string userDB = Path.Combine(GlobalContext.ExecutionPath, "User", "DEMO0001", "UserData.db");
                    for (int i = 0; i < 100 && !File.Exists(userDB); i++)
                        Thread.Sleep(100);
                    Assert.DoesNotContain(states, x => x.State == LogonState.Abort);
                    Assert.Equal("demo", GlobalContext.UserContext.LoginID);

                    // What the logon does next: the service lines, the quotation center, then LoadGlobalData.
                    center.AllServiceConnection(Service.ConstService.All, Service.ConstService.Query, Timeout.Long);
                    QuotationCenter.Initialize(GlobalContext.ExecutionPath);
                    QuotationCenter.CreateQuotationCenter(GlobalContext.UserContext.AuthCode);
                    // LoadGlobalData pumps WPF (WPFApplication.DoEvents) and the logon's AsyncWorker tells the UI (CommonDispatcher),
                    // which Mono cannot load: its seven works (its own lambdas, in source order) run as it runs them, on a fresh
                    // AsyncWorker with its limits and waits, then what it does before LogonState.Finally.
                    var works = typeof(LogonProxy).GetNestedTypes(BindingFlags.NonPublic).Concat(new[] { typeof(LogonProxy) })
                        .SelectMany(t => t.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic).Where(m => m.Name.StartsWith("<LoadGlobalData>b__")))
                        .OrderBy(m => int.Parse(m.Name.Substring(m.Name.LastIndexOf('_') + 1)))
                        .Select(m => (Action<AsyncWorker>)(x => m.Invoke(m.DeclaringType == typeof(LogonProxy) ? proxy : m.DeclaringType.GetField("<>9").GetValue(null), new object[] { x }))).ToArray();
                    AsyncWorker.Initialize();
                    VersionControlHelper.Initialize();
                    AsyncWorker.CreateChildWork(works[0], "获取用户信息");
                    var thirdSystemInfo = AsyncWorker.CreateChildWork(works[1], "取第三方系统信息");
                    AsyncWorker.CreateChildWork(works[2], "取产品信息");
                    AsyncWorker.CreateChildWork(works[3], "获取菜单");
                    var globalConst = AsyncWorker.CreateChildWork(works[4], "获取全局常量", 3);
                    var initAccount = AsyncWorker.CreateChildWork(works[5], "初始化资金账户信息", 30, globalConst, thirdSystemInfo);
                    AsyncWorker.CreateChildWork(works[6], "初始化交易账户信息", 30, initAccount);
                    AsyncWorker.Current.Start(true);
                    Assert.True(AsyncWorker.Current.Join(300000) && !AsyncWorker.Current.IsCanceled);
                    AsyncWorker.Initialize();
                    AccountCenter.Instance.RefreshPositionExchRate();
                    center.RemoveLoginConnection();

                    Assert.Empty(GlobalContext.UserContext.Products); // what UserHelper.IsHasProduct reads (its type needs WPF): none held
                    Assert.Equal("NP", new WeightOrderGroup("A").SelectedBuyStrategy.InteriorId);
                    Assert.Equal(int.Parse(DateTime.Today.ToString("yyyyMMdd")), ThirdSystemInfo.ThirdSystemInfos.Single(x => x.ThirdSystemId == "T1").TradeDate);
                    Assert.True(center.GetConnectionInfo(Service.ConstService.Trade_CNS).IsReady);
                    Assert.Equal(new long[] { 1001, 2001 }, AccountCenter.Instance.AccountInfos.Select(x => x.InternalAcctId).OrderBy(x => x));
                    Assert.Equal(1000000, AccountCenter.Instance.GetAccount(1001).UsableAmt);

                    // The market applies the answer as CNMarket.Initialize does (its constructor needs kernel32).
                    var market = QuotationTests.Market();
                    var basic = ConnectionHelper.Request<MKTGetBasicInfoANS>(center, Service.ConstService.Quotation, new MKTGetBasicInfoREQ { QuotationSource = "QFF" }, Timeout.Short);
                    typeof(CNMarketBase).GetMethod("UpdateSymbolBasicInfo", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(MKTGetBasicInfoANS) }, null).Invoke(market, new object[] { basic });
                    var future = market.GetSymbol("FIF2406");
                    Assert.Equal(new object[] { 'F', "IF2406", SymbolType.Future, 1, 300, 0.2 }, new object[] { future.ExchID, future.Code, future.SymbolType, future.TradeUnit, future.ContractTimes, future.OrderPriceUnit });

                    typeof(QuotationCenter).GetMethod("AddMarket", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(QuotationCenter.QuotCenter, new object[] { market });
                    foreach (var order in new[] { Tuple.Create('B', 'O', 3520.4, 2L, "IF2406"), Tuple.Create('S', 'C', 3519.8, 1L, "IF2406"), Tuple.Create('S', 'C', 3520.0, 1L, "IF2406"),
                        Tuple.Create('B', 'O', 3520.0, 2L, "IF2406"), Tuple.Create('S', 'O', 3519.8, 1L, "IF2406"), Tuple.Create('B', 'O', 5400.2, 1L, "IC2406") })
                    {
                        var req = new TRDTradeOrderREQ { BatchSerialNo = 1, OrderDetailsGroup = new TRDTradeOrderREQ.OrderDetails() };
                        req.OrderDetailsGroup.Add(new TRDTradeOrderREQ.OrderDetails.OrderDetailsItem { InternalAcctId = 2001, ExchID = 'F', StkID = order.Item5, RegID = "F000000001", BSType = order.Item1, OCFlag = order.Item2, MktOrderFlag = '0', OrderPrice = order.Item3, OrderQty = order.Item4 });
                        ConnectionHelper.Request<TRDTradeOrderANS>(center, Service.ConstService.Trade_CNF, req, Timeout.Short);
                    }
                    var futures = AccountCenter.Instance.GetAccount<FAccountInfo>(2001);
                    Func<string, char, FPositionRecord> held = (code, side) => futures.Position.Positions.OfType<FPositionRecord>().Single(x => x.StkID == code && x.BSType == side);
                    var funds = new QRYMultiAccountREQ { AccountInfoGroupGroup = new QRYMultiAccountREQ.AccountInfoGroup() };
                    funds.AccountInfoGroupGroup.Add(new QRYMultiAccountREQ.AccountInfoGroup.AccountInfoGroupItem { InternalAcctId = 2001 });
                    Func<double> usable = () => ConnectionHelper.Request<QRYMultiAccountANS>(center, Service.ConstService.Query, funds, Timeout.Short).MultiAccountGroup.Items.Single().UsableAmt;
                    for (int i = 0; i < 200 && Math.Round(usable(), 2) != Math.Round(futures.UsableAmt, 2); i++)
                        Thread.Sleep(100);
                    var longs = held("IF2406", 'B');
                    Assert.Equal(new[] { 74790, 74790, -120, 3520.13, 3520.2, 1, 3519.8, 1, 5400.2 }, new[] { usable(), futures.UsableAmt, longs.ClosePnl, longs.FIFOCost, longs.TdPositionCostPrice,
                        held("IF2406", 'S').RealTimePositionQty, held("IF2406", 'S').OpenAvgPrice, held("IC2406", 'B').RealTimePositionQty, held("IC2406", 'B').OpenAvgPrice }.Select(x => Math.Round(x, 2)));
                    // The API's stock position query (2013) of the futures account: no rows.
                    Assert.Empty(ConnectionHelper.Request<QRYStockPositionANS>(center, Service.ConstService.Query, new QRYStockPositionREQ { InternalAcctId = 2001 }, Timeout.Short).StockPositionGroupGroup.Items);
                }
                finally
                {
                    proxy.Dispose();
                    AccountCenter.Uninitialize();
                    typeof(GlobalConst).GetField("GlobalConstDatas", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                    machineData.SetValue(center, null);
                    center.Reset();
                }
            }
        }
    }
}
