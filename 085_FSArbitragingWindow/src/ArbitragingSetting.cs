/*
 * Groups the trade-condition node and the combo-settings node under one config node, each held in
 * a settable property.
 */
using QuadeRia.Common.Utils;
using System.Security;


namespace FSArbitragingWindow
{
    public class ArbitragingSetting : ConfigNode
    {

        public ArbitragingTrade ArbitragingTrade
        {
            get;
            set;
        }

        public ComboSetting ComboSetting
        {
            get;
            set;
        }
    }
}
