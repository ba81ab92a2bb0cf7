using ClientPlatformInterfaceBase;

namespace ETFArbitragingWindow
{
    /// <summary>
    /// ETF 套利的个性化配置（ETFArbitrageConfig.xml，由平台代理读取）
    /// </summary>
    public class ETFArbitrageConfig : AppConfigRoot
    {
    }
}
