using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QuadeRia.Common.Utils
{
    /// <summary>
    /// Pinyin initials of Chinese text, for finding a symbol by the abbreviation of its name
    /// ("中国平安" is found by "ZGPA").
    /// </summary>
    public static class HZ2PY
    {
        /// <summary>
        /// The GB2312 code where the characters of each initial A..Z begin (the first-level
        /// characters are in pinyin order; no syllable begins with I, U or V).
        /// </summary>
        private static readonly int[] AreaCodes = { 0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7, 0xBBF7, 0xBFA6, 0xC0AC, 0xC2E8, 0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCDDA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1, 0xD7FA };

        /// <summary>
        /// Characters with more than one reading that are common in names.
        /// </summary>
        private static readonly Dictionary<char, string> Polyphones = new Dictionary<char, string>
        {
            { '行', "HX" }, { '长', "CZ" }, { '重', "ZC" }, { '乐', "LY" }, { '厦', "XS" }, { '藏', "ZC" }, { '调', "TD" }, { '传', "CZ" },
        };

        /// <summary>
        /// The initials of text, letters and digits kept (upper case); other characters are left
        /// out. Where a character has several readings, each reading gives one abbreviation, and
        /// the abbreviations are separated by ','.
        /// </summary>
        public static string Convert(string text)
        {
            var results = new List<string> { "" };
            if (string.IsNullOrEmpty(text))
                return "";
            Encoding gb2312 = Encoding.GetEncoding(936);
            foreach (char c in text)
            {
                string initials;
                if (c < 0x80)
                    initials = char.IsLetterOrDigit(c) ? char.ToUpperInvariant(c).ToString() : "";
                else if (!Polyphones.TryGetValue(c, out initials))
                    initials = Initial(gb2312.GetBytes(c.ToString()));
                if (initials.Length == 0)
                    continue;
                results = results.SelectMany(r => initials.Select(i => r + i)).ToList();
            }
            return string.Join(",", results.Distinct());
        }

        private static string Initial(byte[] bytes)
        {
            if (bytes.Length != 2)
                return "";
            int code = bytes[0] << 8 | bytes[1];
            for (int i = 0; i < 26; i++)
            {
                if (code >= AreaCodes[i] && code < AreaCodes[i + 1])
                    return ((char)('A' + i)).ToString();
            }
            return "";
        }
    }
}
