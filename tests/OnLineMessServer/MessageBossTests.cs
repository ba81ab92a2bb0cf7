/*
 * Feeds account pushes into an AccountCenter and checks that MessageBoss turns each one into an
 * OnLineMessage row, raises its event and keeps DataSource newest first. The static
 * AccountCenter.Instance is replaced before MessageBoss.Instance is used here. The handler is
 * removed in finally so that later tests do not feed this collection.
 */
using System.Collections.Concurrent;
using Cubic.Account;
using Cubic.OnLineMessServer;
using Cubic.Tests.Account;
using Protocol;
using Xunit;

namespace Cubic.Tests.OnLineMessServer
{
    public class MessageBossTests
    {
        [Fact]
        public void AccountPushesBecomeMessageRowsNewestFirst()
        {
            var center = AccountCenterTests.CenterWithCashAccount();
            // MessageBoss listens to the process's account center, which a logon would create.
            typeof(AccountCenter).GetProperty("Instance").SetValue(null, center);
            var boss = MessageBoss.Instance;
            // Events are collected in a BlockingCollection and each take waits up to five seconds,
            // so rows raised on another thread are still caught.
            var received = new BlockingCollection<OnLineMessage>();
            boss.OnReceiveMessageEvent += received.Add;
            try
            {
                center.OnRTSMessage(7, new TRDOrderConfirmANS { InternalAcctId = 7, StkID = "600000", ExchID = '1', BSType = 'B', OrderQty = 300, StatusCode = "WD", ErrMsg = "资金不足" });
                OnLineMessage confirm, exception;
                Assert.True(received.TryTake(out confirm, 5000));
                center.OnRTSMessage(7, new RTSAccountExceptionInfoANS { InternalAcctId = 7 });
                Assert.True(received.TryTake(out exception, 5000));

                // The confirm's ErrMsg ends up in memo, and its OrderQty is copied unchanged.
                Assert.Equal("资金不足", confirm.memo);
                Assert.Equal(300, confirm.OrderQty);
                // An account exception asks for a manual sync (StatusCode "AF" opens the sync dialog).
                Assert.Equal("AF", exception.StatusCode);
                Assert.Equal(7, exception.InternalAcctId);
                // The exception arrived second, so it sits at index 0 with the confirm below it.
                Assert.Same(exception, boss.DataSource[0]);
                Assert.Same(confirm, boss.DataSource[1]);
            }
            finally
            {
                boss.OnReceiveMessageEvent -= received.Add;
            }
        }
    }
}
