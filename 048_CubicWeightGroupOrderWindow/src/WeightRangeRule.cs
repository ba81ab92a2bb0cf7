/*
 * Checks a weight typed as text. It passes only when the text parses to a number from MinValue to
 * MaxValue inclusive, and otherwise returns either an invalid-character message or the allowed
 * range.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace Cubic.WeightGroupOrderWindow
{
    /// <summary>
    /// 权重范围校验规则
    /// </summary>
    public class WeightRangeRule : ValidationRule
    {
        /// <summary>
        /// 最小值
        /// </summary>
        public double MinValue { get; set; }

        /// <summary>
        /// 最大值
        /// </summary>
        public double MaxValue { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            double weight = 0;
            try
            {
                string text = (string)value;
                // Empty text counts as 0. A null or non-string value fails inside the try and gets
                // the invalid-character message.
                if (text.Length > 0)
                {
                    // double.Parse uses the current culture, not the cultureInfo argument.
                    weight = double.Parse(text);
                }
            }
            catch (Exception)
            {
                return new ValidationResult(false, "非法的字符！");
            }
            if (weight < MinValue || weight > MaxValue)
            {
                return new ValidationResult(false, string.Format("输入的值应在如下范围内:{0}-{1}", MinValue, MaxValue));
            }
            return new ValidationResult(true, null);
        }
    }
}
