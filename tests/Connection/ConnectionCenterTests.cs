/*
 * Drives the ConnectionCenter singleton against local MpsServer instances: a test opens lines with
 * ServeLine or BuildConnection, scripts each server's replies through OnRequest, and checks what
 * comes back through Request, RequestAsync, Subscribe and StatusChanged. The cases cover answers
 * and timeouts, error answers, a broken frame, broadcast order, subscriptions moving when a later
 * line takes over a service or a service is removed, and login through the service list. Each test
 * ends with Reset inside its using blocks, so the centre lets its lines go before the servers are
 * disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Cubic.Connection;
using NorraBex;
using Protocol;
using TradingServer;
using Xunit;
using Package = Protocol.Package;
using Timeout = Cubic.Connection.Timeout;

namespace Cubic.Tests.Connection
{
    // One class: the tests share the ConnectionCenter singleton and must not run side by side.
    // Each lets its lines go (Reset) before its server closes: a line that breaks while the centre
    // still holds it is reconnected off the test's thread, and seconds later that reselection
    // (ReconnectedAllService) would drop the lines of whatever test runs then.
    public class ConnectionCenterTests
    {
        /// <summary>
        /// One process-wide instance: lines and subscriptions from one test remain until Reset.
        /// </summary>
        private static readonly ConnectionCenter Center = ConnectionCenter.ConnCenter;

        /// <summary>
        /// xUnit builds a new instance for each test, so this Reset runs before every test and
        /// clears anything a previous one left.
        /// </summary>
        public ConnectionCenterTests()
        {
            Center.Reset();
        }

        /// <summary>
        /// Bytes of a QRYGLBANS answer carrying the given name; tests return them from OnRequest or
        /// wrap them in broadcasts, and read the name back to tell answers apart.
        /// </summary>
        private static byte[] Glb(string name)
        {
            return new Package(new QRYGLBANS { ServiceCenterName = name }).GetBytes();
        }

        /// <summary>
        /// Opens a long connection for the given service or services to a fresh server and waits up
        /// to 5 s for the server's ClientReady, so the test's first request does not race the
        /// connect; the caller disposes the server.
        /// </summary>
        private static MpsServer ServeLine(Service service)
        {
            var server = new MpsServer();
            Assert.True(Center.BuildConnection(server.EndPoint, service, ConnectionType.Longconnection, false, "test", "test", (Timeout)5000));
            Assert.True(server.ClientReady.WaitOne(5000));
            return server;
        }

        [Fact]
        public void RequestComesBackAsResponseItemOrTimesOut()
        {
            using (var server = ServeLine(Service.ConstService.Trade_CNS))
            {
                // Only QRYGLBREQ gets an answer; for other codes the handler returns null and the
                // test expects no answer to reach the client, so the logout request below runs
                // into its timeout.
                server.OnRequest = (code, package) => code == QRYGLBREQ.MSGCODE ? Glb("center") : null;

                ResponseItem answered = Center.Request(Service.ConstService.Trade_CNS, new QRYGLBREQ { Flag = 1 }, (Timeout)5000);
                // A short 300 ms timeout keeps the unanswered case fast.
                ResponseItem unanswered = Center.Request(Service.ConstService.Trade_CNS, new CubicLogoutREQ(), (Timeout)300);

                Assert.True(answered.IsSuccess);
                Assert.Equal("center", (string)((QRYGLBANS)answered.Package.Message).ServiceCenterName);
                Assert.False(unanswered.IsSuccess);
                // A timed-out request comes back as ErrorCode "-1" with no package.
                Assert.Equal("-1", unanswered.ErrorCode);
                Assert.Null(unanswered.Package);
                Center.Reset();
            }
        }

        [Fact]
        public void AsyncReplyWithAnErrorCodeReachesTheCallbackAsAnError()
        {
            using (var server = ServeLine(Service.ConstService.Trade_CNS))
            using (var answered = new ManualResetEvent(false))
            {
                var refusal = new ErrorMessage { ErrCode = ErrorMessages.UNSUCCESS, ErrMsg = "refused" };
                // Every request gets a well-formed answer whose ErrorMessage carries UNSUCCESS;
                // the callback must see it as an exception with a null answer.
                server.OnRequest = (code, package) => new Package(new QRYGLBANS { ServiceCenterName = "center", ErrorMessage = refusal }).GetBytes();
                QRYGLBANS ans = null;
                RequestException err = null;

                // The callback writes both captured values before setting the event, so after
                // WaitOne the asserts read what it stored.
                Center.RequestAsync<QRYGLBANS>(Service.ConstService.Trade_CNS, new QRYGLBREQ { Flag = 1 }, (a, e) => { ans = a; err = e; answered.Set(); }, (Timeout)5000);

                Assert.True(answered.WaitOne(5000));
                Assert.Null(ans);
                Assert.NotNull(err);
                Center.Reset();
            }
        }

        [Fact]
        public void FrameWithBadCheckByteDropsTheLine()
        {
            using (var server = ServeLine(Service.ConstService.Trade_CNF))
            using (var closed = new ManualResetEvent(false))
            {
                EventHandler<ConnectionCenterEventArgs> onChange = (s, e) =>
                {
                    if (e.EventType == ConnectionCenterEventType.ConnectionClosed && e.Service == Service.ConstService.Trade_CNF)
                        closed.Set();
                };
                Center.StatusChanged += onChange;
                try
                {
                    // An empty frame with code 0 whose byte 3 is then overwritten; the centre is
                    // expected to close the line, seen as ConnectionClosed for Trade_CNF.
                    byte[] frame = MpsServer.Frame(0, new byte[0]);
                    frame[3] = 1;
                    server.SendToAll(frame);

                    Assert.True(closed.WaitOne(5000));
                    // The dropped line is reconnected to the same address off the notifying thread;
                    // once it is back, the lines are let go before the server is.
                    for (int i = 0; i < 50 && !Center.GetConnectionInfo(Service.ConstService.Trade_CNF).IsReady; i++)
                        Thread.Sleep(100);
                    // The loop above polls for at most 50 × 100 ms = 5 s before this check.
                    Assert.True(Center.GetConnectionInfo(Service.ConstService.Trade_CNF).IsReady);
                }
                finally
                {
                    // The handler is detached in finally so it cannot fire during later tests, and
                    // Reset runs even when an assert fails.
                    Center.StatusChanged -= onChange;
                    Center.Reset();
                }
            }
        }

        [Fact]
        public void BroadcastReachesItsSubscriberInOrder()
        {
            using (var server = ServeLine(Service.ConstService.Quot_CNS))
            using (var all = new ManualResetEvent(false))
            {
                // Every request is answered with SubscribeANS so the Subscribe call succeeds.
                server.OnRequest = (code, package) => new Package(new SubscribeANS()).GetBytes();
                var received = new List<string>();
                // Broadcasts arrive off the test thread, so the list is locked; the event is set
                // once all 20 have arrived.
                Action<BroadcastItem> callback = item =>
                {
                    lock (received)
                    {
                        received.Add((string)((QRYGLBANS)item.Package.Message).ServiceCenterName);
                        if (received.Count == 20) all.Set();
                    }
                };

                Assert.True(Center.Subscribe(Service.ConstService.Quot_CNS, "QFF:01", "QFF", callback, (Timeout)5000).IsSuccess);
                // The QFF:02 broadcast goes first; since only QFF:01 is subscribed, "other" must
                // not appear, or the sequence check below fails.
                server.SendToAll(MpsServer.Broadcast("QFF:02", Glb("other")));
                for (int i = 0; i < 20; i++)
                    server.SendToAll(MpsServer.Broadcast("QFF:01", Glb(i.ToString())));

                Assert.True(all.WaitOne(5000));
                // Exactly "0" to "19" in send order, with nothing else.
                Assert.Equal(Enumerable.Range(0, 20).Select(i => i.ToString()), received);
                Center.Reset();
            }
        }

        [Fact]
        public void FasterLineTakesOverTheSubscriptionsOfItsService()
        {
            using (var oldServer = ServeLine(Service.ConstService.Quot_CNS))
            using (var newServer = new MpsServer())
            using (var newestServer = new MpsServer())
            using (var resubscribed = new ManualResetEvent(false))
            using (var resubscribedAgain = new ManualResetEvent(false))
            {
                // Makes a handler that signals when a SubscribeREQ with Flag 1 naming QFF:01
                // arrives, and returns null so nothing is answered.
                Func<ManualResetEvent, Func<uint, byte[], byte[]>> watch = seen => (code, package) =>
                {
                    var req = new Package(package, 0).Message as SubscribeREQ;
                    if (req != null && (int)req.Flag == 1 && req.SubscribeItemGroup.Items.Any(x => (string)x.SubscribeSymbol == "QFF:01"))
                        seen.Set();
                    return null;
                };
                // The first line answers so the initial Subscribe succeeds; the later servers only
                // watch.
                oldServer.OnRequest = (code, package) => new Package(new SubscribeANS()).GetBytes();
                newServer.OnRequest = watch(resubscribed);
                newestServer.OnRequest = watch(resubscribedAgain);
                Assert.True(Center.Subscribe(Service.ConstService.Quot_CNS, "QFF:01", "QFF", item => { }, (Timeout)5000).IsSuccess);

                // A line built later with no slower time replaces the one before for the same service.
                Assert.True(Center.BuildConnection(newServer.EndPoint, Service.ConstService.Quot_CNS, ConnectionType.Longconnection, false, "new", "new", (Timeout)5000));
                Assert.True(resubscribed.WaitOne(5000));
                Assert.True(Center.BuildConnection(newestServer.EndPoint, Service.ConstService.Quot_CNS, ConnectionType.Longconnection, false, "newest", "newest", (Timeout)5000));
                // A second replacement shows the move repeats: the newest line receives the
                // subscription as well.
                Assert.True(resubscribedAgain.WaitOne(5000));
                Center.Reset();
            }
        }

        [Fact]
        public void SubscriptionLeftOnALineThatLostOneServiceMovesWithItsOtherService()
        {
            // One line serving two services, their flags OR'd together.
            using (var first = ServeLine((Service)Service.ConstService.Quot_CNS | Service.ConstService.Quot_CNF))
            using (var second = new MpsServer())
            using (var third = new MpsServer())
            using (var resubscribed = new ManualResetEvent(false))
            {
                first.OnRequest = (code, package) => new Package(new SubscribeANS()).GetBytes();
                third.OnRequest = (code, package) =>
                {
                    var req = new Package(package, 0).Message as SubscribeREQ;
                    if (req != null && (int)req.Flag == 1 && req.SubscribeItemGroup.Items.Any(x => (string)x.SubscribeSymbol == "QFF:01"))
                        resubscribed.Set();
                    return null;
                };
                Assert.True(Center.Subscribe(Service.ConstService.Quot_CNF, "QFF:01", "QFF", item => { }, (Timeout)5000).IsSuccess);

                // The first line gives up Quot_CNS and keeps the symbol; then it gives up Quot_CNF.
                Assert.True(Center.BuildConnection(second.EndPoint, Service.ConstService.Quot_CNS, ConnectionType.Longconnection, false, "second", "second", (Timeout)5000));
                Assert.True(Center.BuildConnection(third.EndPoint, Service.ConstService.Quot_CNF, ConnectionType.Longconnection, false, "third", "third", (Timeout)5000));

                // The subscription made under Quot_CNF must reach the third server even though the
                // first line had already lost Quot_CNS to the second one, which has no handler.
                Assert.True(resubscribed.WaitOne(5000));
                Center.Reset();
            }
        }

        [Fact]
        public void RemovedServiceIsNotSubscribedAgainOnTheLineThatGivesItUp()
        {
            using (var server = ServeLine((Service)Service.ConstService.Quot_CNS | Service.ConstService.Quot_CNF))
            {
                // Counted with Interlocked because the handler runs on the server's thread.
                int subscribes = 0;
                server.OnRequest = (code, package) =>
                {
                    var req = new Package(package, 0).Message as SubscribeREQ;
                    if (req != null && (int)req.Flag == 1 && req.SubscribeItemGroup.Items.Any(x => (string)x.SubscribeSymbol == "QFF:01"))
                        Interlocked.Increment(ref subscribes);
                    // QRYGLBREQ gets a Glb answer, anything else a SubscribeANS.
                    return code == QRYGLBREQ.MSGCODE ? Glb("center") : new Package(new SubscribeANS()).GetBytes();
                };
                Assert.True(Center.Subscribe(Service.ConstService.Quot_CNF, "QFF:01", "QFF", item => { }, (Timeout)5000).IsSuccess);

                // The line keeps Quot_CNS; a request on it is answered after all sent before it.
                Center.RemoveConnection(Service.ConstService.Quot_CNF);
                // When this answer returns, any resubscription the removal caused has already
                // reached the server.
                Assert.True(Center.Request(Service.ConstService.Quot_CNS, new QRYGLBREQ { Flag = 1 }, (Timeout)5000).IsSuccess);

                // Only the initial subscribe: removing Quot_CNF sent no new subscribe for QFF:01
                // on this line.
                Assert.Equal(1, subscribes);
                Center.Reset();
            }
        }

        [Fact]
        public void SubscriptionLeftOnALineThatWasRemovedFromOneServiceMovesWithItsOtherService()
        {
            using (var first = ServeLine((Service)Service.ConstService.Quot_CNS | Service.ConstService.Quot_CNF))
            using (var second = new MpsServer())
            using (var resubscribed = new ManualResetEvent(false))
            {
                first.OnRequest = (code, package) => new Package(new SubscribeANS()).GetBytes();
                second.OnRequest = (code, package) =>
                {
                    var req = new Package(package, 0).Message as SubscribeREQ;
                    if (req != null && (int)req.Flag == 1 && req.SubscribeItemGroup.Items.Any(x => (string)x.SubscribeSymbol == "QFF:01"))
                        resubscribed.Set();
                    return null;
                };
                Assert.True(Center.Subscribe(Service.ConstService.Quot_CNF, "QFF:01", "QFF", item => { }, (Timeout)5000).IsSuccess);

                // Quot_CNS is removed from the first line, which keeps the symbol; then a new line takes Quot_CNF.
                Center.RemoveConnection(Service.ConstService.Quot_CNS);
                // The second server seeing the subscribe proves the symbol moved with Quot_CNF.
                Assert.True(Center.BuildConnection(second.EndPoint, Service.ConstService.Quot_CNF, ConnectionType.Longconnection, false, "second", "second", (Timeout)5000));

                Assert.True(resubscribed.WaitOne(5000));
                Center.Reset();
            }
        }

        [Fact]
        public void ServiceLineLoginIsAcceptedOnTheLoginAnswer()
        {
            using (var server = new MpsServer())
            {
                var modes = new List<char>();
                server.OnRequest = (code, package) =>
                {
                    if (code == QRYGLBREQ.MSGCODE)
                    {
                        // The service list points a Query entry back at this same server's port,
                        // so the next connection also lands here.
                        var glb = new QRYGLBANS { ServiceCenterName = "center", GlbDetailsGroup = new QRYGLBANS.GlbDetails() };
                        glb.GlbDetailsGroup.Add(new QRYGLBANS.GlbDetails.GlbDetailsItem { Service = 0x100, ServerIP = "127.0.0.1", ServerPort = server.EndPoint.Port, ConnectionName = "query", ServerName = "local" });
                        return new Package(glb).GetBytes();
                    }
                    // Every request other than QRYGLBREQ is read as a CubicLoginREQ, so the test
                    // expects only logins besides the query.
                    modes.Add((char)((CubicLoginREQ)new Package(package, 0).Message).LoginMode);
                    return new Package(new CubicLoginANS()).GetBytes();
                };

                // The first login goes to the server address; AllServiceConnection then opens the
                // lines named in the returned list.
                Assert.True(Center.ConnectionLogin(server.EndPoint, (Timeout)5000));
                Center.AllServiceConnection(Service.ConstService.Query, Service.ConstService.None, (Timeout)5000);

                Assert.True(Center.GetConnectionInfo(Service.ConstService.Query).IsReady);
                // Exactly one login request, the service line's, with mode 'S'.
                Assert.Equal(new[] { 'S' }, modes);
                Center.Reset();
            }
        }
    }
}
