/*
 * Checks two Mgmt utilities: the register, send and unregister cycle of the process-wide
 * Messenger, and the DataContract round trip of a ServerInfo.
 */
using System.Collections.Generic;
using Mgmt.Models;
using Mgmt.Utilities;
using Mgmt.Utilities.Messaging;
using Xunit;

namespace Cubic.Tests.Mgmt
{
    public class MgmtTests
    {
        [Fact]
        public void MessengerDeliversUntilUnregistered()
        {
            var received = new List<string>();
            var recipient = new object();
            // Messenger.Default is shared by the whole process; recipient is the key that
            // Unregister uses later.
            Messenger.Default.Register<string>(recipient, received.Add);
            Messenger.Default.Send("one");
            // A message sent with a token must not reach a registration made without one.
            Messenger.Default.Send("token only", "token");
            Messenger.Default.Unregister<string>(recipient);
            Messenger.Default.Send("two");
            Assert.Equal(new[] { "one" }, received);
        }

        [Fact]
        public void SerializationRoundTripsAServerInfo()
        {
            var info = new ServerInfo { ServerID = 7, ServerName = "gw", ServerType = ServerType.Gateway,
                PerfCounterDefinitions = new List<CounterCategoryDefinitionWithCounters> { new CounterCategoryDefinitionWithCounters() } };
            var back = (ServerInfo)SerializationHelper.DataContractDeserialize(SerializationHelper.DataContractSerializeToBytes(info), typeof(ServerInfo));
            Assert.Equal("gw", back.ServerName);
            Assert.Equal(ServerType.Gateway, back.ServerType);
            // 32 characters is the length of an MD5 digest in hex, and the value must survive
            // serialization unchanged.
            Assert.Equal(32, info.PerfCounterDefinitionMd5.Length);
            Assert.Equal(info.PerfCounterDefinitionMd5, back.PerfCounterDefinitionMd5);
        }
    }
}
