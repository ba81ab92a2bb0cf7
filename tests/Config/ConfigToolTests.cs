using System.IO;
using Cubic.Config;
using Cubic.Config.System;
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
        public void UserConfigSavesAWindowNodeForANewUser()
        {
            // A new file's root is named after it, as the program's UserConfig.xml is.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "UserConfig.xml");
            ConfigTool.CreateUserConfig(path);
            ConfigTool.SaveUserConfig(new QuoteWindowSetting { Columns = "Code,Name" });

            QuoteWindowSetting node;
            ConfigTool.GetNodeInUserConfig(out node);
            Assert.Equal("Code,Name", node.Columns);
            Assert.Contains("<QuoteWindowSetting Columns=\"Code,Name\"", File.ReadAllText(path));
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

        [Fact]
        public void UnsignedSettingTakesItsDefaultValue()
        {
            Assert.Equal(1688u, new Cubic.Config.Parameter.ServerSetting().Port);
        }
    }
}
