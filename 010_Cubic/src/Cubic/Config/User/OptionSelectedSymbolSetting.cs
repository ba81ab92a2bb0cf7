/*
 * Config node that remembers a selected option as three strings: ProdectId, SymbolId and Month.
 */
using QuadeRia.Common.Utils;

namespace Cubic.Config.User
{
    public class OptionSelectedSymbolSetting : ConfigNode
    {
        public string ProdectId
        {
            get;
            set;
        }
        public string SymbolId
        {
            get;
            set;
        }
        public string Month
        {
            get;
            set;
        }
    }
}
