/*
 * Checks that ConfigTool loads a system config file and returns a node from it as a typed setting,
 * and that a parameter setting carries its default port.
 */
using System.IO;
using Cubic.Config;
using Cubic.Config.System;
using Xunit;

namespace Cubic.Tests.Config
{
    public class ConfigToolTests
    {
        [Fact]
        public void SystemConfigReadsItsNodesFromTheFile()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            // The temporary file holds only a ProxySetting node, and its attributes become the
            // typed fields read back below.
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
            // No file is involved here; the value comes from a newly constructed ServerSetting.
            Assert.Equal(1688u, new Cubic.Config.Parameter.ServerSetting().Port);
        }
    }
}
