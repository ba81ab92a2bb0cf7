using System;
using System.Linq;
using System.Text;

namespace QuadeRia.Common.Utils
{
    /// <summary>
    /// Comparisons of prices and amounts that ignore differences below Precision, and small
    /// string helpers.
    /// </summary>
    public static class Functions
    {
        /// <summary>
        /// Differences smaller than this count as equal.
        /// </summary>
        public const double Precision = 0.0000001;

        public static bool Equal(this double a, double b)
        {
            return Math.Abs(a - b) < Precision;
        }

        public static bool DoubleEqual(this double a, double b)
        {
            return Equal(a, b);
        }

        public static bool GreatThen(this double a, double b)
        {
            return a - b >= Precision;
        }

        public static bool LessThen(this double a, double b)
        {
            return b - a >= Precision;
        }

        public static bool GreatThenOrEqual(this double a, double b)
        {
            return !LessThen(a, b);
        }

        public static bool LessThenOrEqual(this double a, double b)
        {
            return !GreatThen(a, b);
        }

        /// <summary>
        /// Whether value is one of the items of list, which are separated by '^': ("A1",
        /// "A0^A1^A2") is true.
        /// </summary>
        public static bool inList(string value, string list)
        {
            return value != null && list != null && list.Split('^').Contains(value);
        }

        /// <summary>
        /// The length of text in bytes of the Chinese (GBK) encoding: a Chinese character counts
        /// two.
        /// </summary>
        public static int GetStringByteLength(string text)
        {
            return string.IsNullOrEmpty(text) ? 0 : Encoding.GetEncoding(936).GetByteCount(text);
        }

        /// <summary>
        /// The id in front of the display text of a list value of a strategy parameter, such as
        /// "N-最新价": the text up to the first '-' (all of it when there is none), trimmed.
        /// </summary>
        public static string ParseId(string text)
        {
            if (text == null)
                return null;
            int i = text.IndexOf('-');
            return (i < 0 ? text : text.Substring(0, i)).Trim();
        }
    }
}
