/*
 * Adjusts a price for dividend and share events. Forward mode removes the effect of events dated
 * after the bar, and Backward mode adds back events dated on or before it. Any other mode returns
 * the value unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Formula.Functions
{
    public class ExdividendHelper
    {
        /// <summary>
        /// 计算除权
        /// </summary>
        /// <param name="exType">除权类型</param>
        /// <param name="value">值</param>
        /// <param name="dateTime">日期</param>
        /// <param name="exInfo">除权信息</param>
        /// <returns>除权后的值</returns>
        public static double CalculateExdividend(ExdividendType exType, double value, DateTime dateTime, List<ExdividendInfo> exInfo)
        {
            if (exInfo == null || exInfo.Count == 0)
            {
                return value;
            }

            var result = value;
            if (exType == ExdividendType.Forward)
            {
                foreach (var item in exInfo)
                {
                    if (item.ExDate > dateTime)
                    {
                        double denominator = (1 + item.BonusStkRatio + item.AddIssueRatio + item.ConvertStkRatio + item.RationedStkRatio);
                        if (denominator == 0)
                        {
                            continue;
                        }
                        // Example: value 10 with cash 0.5, bonus 0.1 and the other ratios 0 gives
                        // (10 - 0.5) / 1.1, about 8.636; later events in the list then apply to
                        // this adjusted result.
                        result = (result - item.CashRatio + item.RationedStkRatio * item.RationedStkPrice) / denominator;
                    }
                }

            }
            else if (exType == ExdividendType.Backward)
            {
                var reverseData = exInfo.ToList();
                reverseData.Reverse();
                foreach (var item in reverseData)
                {
                    if (item.ExDate <= dateTime)
                    {
                        // Inverse step, walking the list from last to first: 8.636 with bonus 0.1
                        // and cash 0.5 gives 8.636 * 1.1 + 0.5, about 10.
                        result = result * (1 + item.BonusStkRatio + item.ConvertStkRatio + item.RationedStkRatio)
                            - item.RationedStkRatio * item.RationedStkPrice
                            + item.CashRatio;
                    }
                }
            }
            return result;
        }
    }
}
