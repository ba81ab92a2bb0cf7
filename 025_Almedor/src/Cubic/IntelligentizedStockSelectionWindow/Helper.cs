using System;
using System.Collections.Generic;
using Cubic.IntelligentizedStockSelectionWindow.Models;

namespace Cubic.IntelligentizedStockSelectionWindow
{
    public static class Helper
    {
        /// <summary>
        /// 市场标志转成请求里的市场代码列表（上海 0，深圳 1，逗号分隔）
        /// </summary>
        public static string SerializeExchanges(Exchange exchange)
        {
            var ids = new List<string>();
            // Both flags give "0,1"; neither gives "".
            if ((exchange & Exchange.Shanghai) == Exchange.Shanghai) ids.Add("0");
            if ((exchange & Exchange.Shenzhen) == Exchange.Shenzhen) ids.Add("1");
            return string.Join(",", ids);
        }
    }

    public static class LinearInterpolation
    {
        /// <summary>
        /// 过 (x1, y1)、(x2, y2) 的直线在 x 处的值
        /// </summary>
        public static double getY(double x1, double y1, double x2, double y2, double x)
        {
            // Through (0, 10) and (10, 20), x = 5 gives 15. x outside x1..x2 extrapolates. When x1
            // == x2, the division gives NaN or infinity.
            return y1 + (y2 - y1) * (x - x1) / (x2 - x1);
        }
    }

    /// <summary>
    /// 服务调用失败，Message 为服务返回的错误信息
    /// </summary>
    public class CallException : Exception
    {
        public CallException(string message) : base(message) { }
    }
}
