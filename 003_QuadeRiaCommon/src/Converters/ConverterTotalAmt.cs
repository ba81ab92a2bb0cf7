using System;
using QuadeRia.Common.Utils;

namespace QuadeRia.Common.Converters
{
    public class ConverterTotalAmt
    {
        /// <summary>
        /// An amount for display: from 100 million in 亿 with two decimals, from one million in 万,
        /// else as it is, both without decimals. 123456789 gives "1.23亿", 2500000 gives "250万".
        /// </summary>
        public static string GetFormatAmt(double amount)
        {
            double abs = Math.Abs(amount);
            if (abs.GreatThenOrEqual(100000000d))
                return string.Format("{0:N2}亿", amount / 100000000d);
            if (abs.GreatThenOrEqual(1000000d))
                return string.Format("{0:N0}万", amount / 10000d);
            return string.Format("{0:N0}", amount);
        }
    }
}
