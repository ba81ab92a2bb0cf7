using System.IO;
using Cubic.Config;
using Cubic.Config.System;
using Cubic.Config.User;
using QuadeRia.Common.Utils;
using Xunit;

namespace Cubic.Tests.Config
{
    public class QuoteWindowSetting : WindowNode
    {
        public string Columns { get; set; }
    }

    public class ConfigToolTests
    {
        [Fact]
        public void UserConfigSavesAWindowNodeAndReadsItBack()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "UserConfig.xml");
            ConfigTool.CreateUserConfig(path);
            ConfigTool.SaveUserConfig(new QuoteWindowSetting { Columns = "Code,Name" });

            ConfigTool.CreateUserConfig(path);
            QuoteWindowSetting node;
            ConfigTool.GetNodeInUserConfig(out node);
            Assert.Equal("Code,Name", node.Columns);
            TradeWindow trade;
            ConfigTool.GetNodeInUserConfig(out trade);
            Assert.NotNull(trade);
        }

        [Fact]
        public void SystemConfigReadsItsNodesFromTheFile()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            File.WriteAllText(path, "<SystemConfig><ProxySetting IsUsingProxy='true' ProxyServerIP='127.0.0.1' Port='1080'/></SystemConfig>");
            ConfigTool.CreateCommonConfig(path);
            ProxySetting proxy;
            ConfigTool.GetNodeInCommonConfig(out proxy);
            Assert.True(proxy.IsUsingProxy);
            Assert.Equal(1080, proxy.Port);
        }
    }
}
