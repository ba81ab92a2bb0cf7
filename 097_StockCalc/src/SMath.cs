/*
 * Provides matrix fitting routines that form products of plain arrays and pass them to the Matrix
 * type, plus population variance, standard deviation, covariance, beta and correlation.
 * StandardDeviation is the root of Variance. BetaCoefficient and CorrelationCoefficient divide
 * Covariance by Variance or by a product of StandardDeviation, returning 0 instead of dividing by
 * zero.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace StockCalc
{

    public static class SMath
    {
        #region 解超定方程组

        /// <summary>
        /// 解超定方程组，获取系统稳定的方程参数
        /// </summary>
        /// <param name="value1">数值(严格对应方程参数)</param>
        /// <param name="value2">数值(严格对应方程参数)</param>
        /// <returns>系统参数值，大于或等于Value1的长度</returns>
        public static double[] WeightFitting(double[,] value1, double[,] value2)
        {
            // Appends a row of ones to value1 and a trailing 1 to value2 to give the fit a
            // constant term; a 2×3 value1 becomes a 3×3 cal1.
            var cal1 = new double[value1.GetLength(0) + 1, value1.GetLength(1)];
            var cal2 = new double[1, value2.GetLength(1) + 1];
            for (var i = 0; i < value1.GetLength(0); i++)
            {
                for (var j = 0; j < value1.GetLength(1); j++)
                {
                    cal1[i, j] = value1[i, j];
                }
            }
            for (var i = 0; i < value1.GetLength(1); i++)
            {
                cal1[value1.GetLength(0), i] = 1;
            }


            for (var i = 0; i < value2.GetLength(1); i++)
            {
                cal2[0, i] = value2[0, i];
            }
            cal2[0, value2.GetLength(1)] = 1;


            // hei is the augmented row count and wei the column count; jzz is the wei×hei
            // transpose of cal1.
            var hei = cal1.GetLength(0);
            var wei = cal1.GetLength(1);

            // value1 每一行代表一个事物的属性 和列
            var jzz = new double[wei, hei];

            // 计算 jzz * jzy
            var A = new double[wei, wei];
            var B = new double[1, wei];

            for (var i = 0; i < hei; i++)
            {
                for (var j = 0; j < wei; j++)
                {
                    jzz[j, i] = cal1[i, j];
                }
            }

            // jzz * jzy
            for (var i = 0; i < wei; i++)
            {
                for (var j = 0; j < wei; j++)
                {
                    A[i, j] = 0;
                }
            }

            // A = cal1ᵀ·cal1, the wei×wei left side of the normal equations.
            for (var i = 0; i < wei; i++)
            {
                for (var j = 0; j < wei; j++)
                {
                    for (var k = 0; k < hei; k++)
                    {
                        A[i, j] = A[i, j] + jzz[i, k] * cal1[k, j];
                    }
                }
            }

            // 计算 jzz * value2


            for (var i = 0; i < wei; i++)
            {
                B[0, i] = 0;
            }

            // B[0,i] sums cal1[j,i]·cal2[0,j] over all hei rows, so value2 needs at least as many
            // columns as value1 has rows, or cal2 is indexed past its end.
            for (var i = 0; i < wei; i++)
            {
                for (var j = 0; j < hei; j++)
                {
                    B[0, i] = B[0, i] + jzz[i, j] * cal2[0, j];
                }
            }


            var JZA = new Matrix(B);
            // The result is row B multiplied by the matrix Matrix.RerMatrix builds from A and its
            // order.
            var JZB = Matrix.RerMatrix(A, A.GetLength(0));
            var Res = JZA * JZB;
            return Res.elements;
        }

        public static double[] WeightFittingEx(double[,] value1, double[,] value2)
        {
            // value1 is replaced by what DataAssistant.CheckData returns before its size is
            // compared.
            value1 = DataAssistant.CheckData(value1);

            // value2 must have at least value1's column count; extra columns are dropped, and no
            // constant term is added here.
            if (value1.GetLength(1) > value2.GetLength(1))
            {
                throw new Exception("数据异常");
            }

            var newValue2 = new double[1, value1.GetLength(1)];

            for (var i = 0; i < value1.GetLength(1); i++)
            {
                newValue2[0, i] = value2[0, i];
            }

            value2 = newValue2;


            var B = new Matrix(value2);
            var JZB = Matrix.RerMatrix(value1, value1.GetLength(0));

            var Res = B * JZB;
            return Res.elements;
        }

        #endregion


        #region 方差、标准差

        /// <summary>
        /// 计算方差
        /// </summary>
        /// <param name="data">数组</param>
        public static double Variance(IList<double> data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // Divides by n, unlike the sample deviation in OptionPriceCalc; fewer than two values
            // give 0. For {1, 2, 3} the mean is 2 and the result 2/3.
            if (data.Count == 0 || data.Count == 1)
                return 0;

            double xAverage = data.Average();
            return data.Sum(x => Math.Pow(x - xAverage, 2)) / data.Count;
        }

        /// <summary>
        /// 计算标准差
        /// </summary>
        /// <param name="data">数列</param>
        /// <returns>数列标准差</returns>
        public static double StandardDeviation(IList<double> data)
        {
            return Math.Sqrt(Variance(data));
        }

        #endregion


        #region 协方差、Beta系数、相关系数


        /// <summary>
        /// 计算协方差
        /// </summary>
        /// <param name="x">数列1</param>
        /// <param name="y">数列2</param>
        public static double Covariance(IList<double> x, IList<double> y)
        {
            if (x == null)
            {
                throw new ArgumentNullException("x");
            }

            if (y == null)
            {
                throw new ArgumentNullException("y");
            }

            // Mismatched lengths or empty input give 0 rather than an exception.
            if (x.Count != y.Count || x.Count == 0)
                return 0;

            double sum = 0;
            double xAverage = x.Average();
            double yAverage = y.Average();
            for (int i = 0; i < x.Count; i++)
            {
                sum += (x[i] - xAverage) * (y[i] - yAverage);
            }

            return sum / x.Count;
        }

        /// <summary>
        ///  计算还回系数,适于衡量大盘变化率和投资标的变化率关系
        /// 大于1时浮动大于大盘, 小于1时浮动小于大盘
        /// </summary>
        /// <param name="x">标的变化率数列</param>
        /// <param name="y">大盘变化率数列</param>
        public static double BetaCoefficient(IList<double> x, IList<double> y)
        {
            // Divides by the variance of the market y; a y with zero variance gives 0.
            double variancey = Variance(y);

            // A null y throws from Variance, named data, before Covariance checks its arguments.
            if (variancey != 0)
                return Covariance(x, y) / variancey;

            return 0;
        }

        /// <summary>
        /// 计算两组数据的关联性
        /// -&lt;-0.7为强负相关 -0.7-0.4为弱负相关, 0.4-0.7为弱正相关 &gt;0.7为强正相关
        /// </summary>
        /// <param name="x">大盘变化率数列</param>
        /// <param name="y">标的变化率数列</param>
        public static double CorrelationCoefficient(IList<double> x, IList<double> y)
        {
            // 计算标准差乘积
            double variancegz = StandardDeviation(x) * StandardDeviation(y);

            // Both deviations and the covariance divide by n, so the ratio is the Pearson
            // coefficient; a constant series, or mismatched lengths, give 0.
            if (variancegz != 0)
                return Covariance(x, y) / variancegz;

            return 0;
        }


        #endregion
    }
}
