/*
 * Fits a straight line y = a·x + b to paired samples by ordinary least squares in the constructor,
 * storing slope and intercept rounded to the chosen decimals; GetValue evaluates that line for a
 * new x.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace StockCalc
{
    public class LeastSquareSimple
    {
        /// <summary>
        /// y = ax + b;
        /// </summary>
        public double a { get; private set; }

        public double b { get; private set; }

        readonly int decimals = 4;

        public LeastSquareSimple(IList<double> x1, IList<double> y1, int decimals = 4)
        {
            this.decimals = decimals;

            this.a = 0;
            this.b = 0;

            double totalx = x1.Sum();
            double toatly = y1.Sum();
            double squarex = 0;
            double xyTotal = 0;

            // A zero sum of x or of y is rejected up front, because the slope formula divides by
            // the x sum.
            if ((totalx == 0) || (toatly == 0))
            {
                throw new ArgumentException("数据非法");
            }

            foreach(double x in x1)
            {
                squarex += x * x;
            }

            // Indexes y1 by x1's positions, so y1 needs at least as many elements as x1.
            for (int i = 0; i < x1.Count; i++)
            {
                xyTotal += x1[i] * y1[i];
            }

            // This is n·Σxy − Σx·Σy over n·Σx² − (Σx)², each side divided by Σx. For x {1,2,3} and
            // y {2,4,6}: (28·3/6 − 12)/((3/6)·14 − 6) = 2, then b = (12 − 6·2)/3 = 0.
            this.a = (xyTotal * x1.Count / totalx - toatly) / ((x1.Count / totalx)*squarex - totalx);
            this.b = (toatly - totalx * this.a) / x1.Count;
            // Rounding comes only after b is derived from the unrounded slope.
            this.a = Math.Round(this.a, this.decimals);
            this.b = Math.Round(this.b, this.decimals);
        }

        /// <summary>
        /// 根据x值获取Y的值
        /// </summary>
        public double GetValue(double x)
        {
            return Math.Round(this.a * x + b, this.decimals);
        }

    }
}
