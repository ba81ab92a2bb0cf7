/*
 * Maps single-character exchange IDs to trading-day file names. The table is fixed by a private
 * constructor and private setters, and Items returns a fresh list copy on each read.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cubic.GlobalData
{
    /// <summary>
    /// 交易日对象。
    /// </summary>
    public sealed class TradeDay
    {
        /// <summary>
        /// Eight entries, each with a distinct ExchID. Only '1' points to "sz_tradeday.td"; every
        /// other ID shares "sh_tradeday.td". A search for a character not listed here finds no
        /// entry.
        /// </summary>
        private static readonly List<TradeDay> items = new List<TradeDay>() {
            new TradeDay() { ExchID = '0', FilePath = "sh_tradeday.td" },
			new TradeDay() { ExchID = '1', FilePath = "sz_tradeday.td" },
			new TradeDay() { ExchID = '2', FilePath = "sh_tradeday.td" },
			new TradeDay() { ExchID = '3', FilePath = "sh_tradeday.td" },
			new TradeDay() { ExchID = 'F', FilePath = "sh_tradeday.td" },
			new TradeDay() { ExchID = 'D', FilePath = "sh_tradeday.td" },
			new TradeDay() { ExchID = 'S', FilePath = "sh_tradeday.td" },
			new TradeDay() { ExchID = 'Z', FilePath = "sh_tradeday.td" }
        };

        /// <summary>
        /// 获取 交易日对象列表。
        /// </summary>
        public static List<TradeDay> Items { get { return items.ToList(); } }

        /// <summary>
        /// 市场代码。
        /// </summary>
        public char ExchID { get; private set; }

        /// <summary>
        /// 路径。
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// 构造器。
        /// </summary>
        private TradeDay() { }
    }
}
