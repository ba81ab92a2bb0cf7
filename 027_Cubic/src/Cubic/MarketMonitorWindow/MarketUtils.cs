/*
 * Formats numbers as display text. The int, long and double overloads take the default ToString
 * output and insert thousands separators into the integer part through one shared character
 * walker. The string overload parses the text and renders it as a two-decimal percentage.
 */
using System;
using System.Text;

namespace Cubic.MarketMonitorWindow
{
    internal class MarketUtils
    {
        #region 为显示格式化数据

        public static string FormatNumberForDisplay(int num)
        {
            Char[] chars = num.ToString().ToCharArray();

            return FormatNumberForDisplay(chars);
        }

        public static string FormateNumberForDisplay(string num)
        {
            // Parsing and percentage layout follow the current culture; e.g. "0.0123" becomes 1.23
            // with the culture's percent symbol.
            return string.Format("{0:P2}", Convert.ToDouble(num));
        }

        public static string FormatNumberForDisplay(long num)
        {
            Char[] chars = num.ToString().ToCharArray();

            return FormatNumberForDisplay(chars);
        }

        public static string FormatNumberForDisplay(double num)
        {
            Char[] chars = num.ToString().ToCharArray();

            return FormatNumberForDisplay(chars);
        }

        /// <summary>
        /// Walks the characters from the end, copying each to the front. Digits after the decimal
        /// point get no separators, and from the point leftwards a comma follows every third digit
        /// unless the next character is the start or a minus sign. Example: -1234567.5 gives
        /// -1,234,567.5, and -123 stays -123.
        /// </summary>
        private static string FormatNumberForDisplay(char[] CharArray)
        {
            bool isPoint = false;

            for (int i = 1; i <= CharArray.Length; i++)
            {
                if (CharArray[i - 1] == '.')
                {
                    isPoint = true;

                    break;
                }
            }

            var sb = new StringBuilder();
            int j = 1;

            for (int i = 1; i <= CharArray.Length; i++)
            {
                sb.Insert(0, CharArray[CharArray.Length - i]);

                // Reaching the point switches counting on, so j starts at the first integer digit.
                if (isPoint && CharArray[CharArray.Length - i] == '.')
                {
                    isPoint = false;
                }
                else if (!isPoint)
                {
                    if (j++%3 == 0 && i < CharArray.Length && CharArray[CharArray.Length - i - 1] != '-')
                    {
                        sb.Insert(0, ',');
                    }
                }
            }

            return sb.ToString();
        }

        #endregion
    }
}
