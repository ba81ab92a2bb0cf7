/*
 * Holds a market code, a market name and the NorraBex.Service used for that market. All three are
 * set once through the constructor and cannot be changed afterwards.
 */
using Cubic.GlobalInfo.EntityClass;
using QuadeRia.Common.Helpers;
using Protocol;

namespace Cubic.GlobalInfo
{
    public class GrantMarketInfo
    {
        public string MarketCode { get; private set; }
        public string MarketName { get; private set; }
        public NorraBex.Service ConnectionService { get; private set; }
        /// <summary>
        /// Stores the arguments exactly as given, with no checks on them.
        /// </summary>
        public GrantMarketInfo(string marketCode, string marketName, NorraBex.Service connectionService)
        {
            MarketCode = marketCode;
            MarketName = marketName;
            ConnectionService = connectionService;
        }
    }
}
