/*
 * Root user config node that groups the trade, amount, logon, default symbol, theme, option
 * symbol, main window location and check-settle sections. Each section is its own property.
 */
using QuadeRia.Common.Utils;

namespace Cubic.Config.User
{
    public class Common : ConfigNode
    {
        public TradeSetting TradeSetting { get; set; }
        public AmountSetting AmountSetting { get; set; }
        public LogonSetting LogonSetting { get; set; }
        public DefaultSymbolID DefaultSymbolID { get; set; }
        public ThemeSetting ThemeSetting { get; set; }
        public OptionSelectedSymbolSetting OptionSelectedSymbolSetting { get; set; }
        public MianWindowLocation MianWindowLocation { get; set; }
        public CheckSettleInfos CheckSettleInfos { get; set; }
    }
}
