/*
 * Maps two-letter price strategy codes to single letters and back, using one static table that is
 * filled once before first use.
 */
using System.Linq;
using System.Collections.Generic;

namespace Cubic.OptionTradeWindow
{
    public class PriceStrategyInfo
    {
        static Dictionary<string, char> StrategyDic;
        static PriceStrategyInfo()
        {
            // Keys must be unique because Add throws on a repeated key; each letter is also used
            // once, so the reverse lookup finds a single match.
            StrategyDic = new Dictionary<string, char>();
            StrategyDic.Add("AT", 'A');//现在价
            StrategyDic.Add("B1", 'B');//买一价
            StrategyDic.Add("B2", 'C');//买二价
            StrategyDic.Add("B3", 'D');//买三价
            StrategyDic.Add("B4", 'E');//买四价
            StrategyDic.Add("B5", 'F');//买五价
            StrategyDic.Add("MP", 'G');//中间价
            StrategyDic.Add("NP", 'H');//最新价
            StrategyDic.Add("S1", 'I');//卖一价
            StrategyDic.Add("S2", 'J');//卖二价
            StrategyDic.Add("S3", 'K');//卖三价
            StrategyDic.Add("S4", 'L');//卖四价
            StrategyDic.Add("S5", 'M');//卖五价
            StrategyDic.Add("ST", 'N');//市价
            StrategyDic.Add("ZT", 'O');//涨停价
        }

        /// <summary>
        /// 根据策略名称获取策略对应的字母值
        /// </summary>
        /// <param name="strategy">策略名称</param>
        /// <returns>策略字母值</returns>
        public static char GetStrategy(string strategy)
        {
            char value = '\0';
            if (!string.IsNullOrEmpty(strategy))
            {
                // An unknown code matches nothing, so FirstOrDefault returns a default pair and
                // the result is '\0'; for example "B2" gives 'C' and "XX" gives '\0'.
                value = StrategyDic.Where(p => p.Key == strategy).FirstOrDefault().Value;
            }
            return value;
        }

        /// <summary>
        /// 根据策略字母值获取对应的策略名称
        /// </summary>
        /// <param name="strategy">策略字母值</param>
        /// <returns>策略名称</returns>
        public static string GetStrategy(char strategy)
        {
            string value = string.Empty;
            // A char always converts to a one-character string, so this check passes even for
            // '\0'.
            if (!string.IsNullOrEmpty(strategy.ToString()))
            {
                // An unknown letter yields the default pair's null key, so the result is null, not
                // string.Empty; for example 'N' gives "ST".
                value = StrategyDic.Where(p => p.Value == strategy).FirstOrDefault().Key;
            }
            return value;
        }
    }
}
