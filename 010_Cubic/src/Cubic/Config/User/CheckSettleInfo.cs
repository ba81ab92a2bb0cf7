/*
 * Config nodes keeping a list of entries. Each entry pairs a trade date, stored as an int, with an
 * internal account ID.
 */
using System.Collections.Generic;
using QuadeRia.Common.Utils;

namespace Cubic.Config.User
{
    public class CheckSettleInfos : ConfigNode
    {
        public List<CheckSettleInfo> CheckSettleInfoList { get; set; }
    }

    public class CheckSettleInfo : ConfigNode
    {
        public int TradeDate { get; set; }
        public long InternalAcctID { get; set; }
    }
}
