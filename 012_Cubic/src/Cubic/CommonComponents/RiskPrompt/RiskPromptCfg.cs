/*
 * User-config node that stores a per-day flag suppressing the risk prompt, with its date.
 */
using QuadeRia.Common.Utils;
using System.ComponentModel;


namespace Cubic.CommonComponents.RiskPrompt
{
    public class RiskPromptCfg:WindowNode
    {
        [DefaultValue(false)]
        public bool DoNotPrompted { get; set; }

        public string Date { get; set; }
    }
}
