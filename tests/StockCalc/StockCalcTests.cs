using System;
using StockCalc;
using Xunit;

namespace Cubic.Tests.StockCalc
{
    public class StockCalcTests
    {
        [Fact]
        public void PricesBlackScholesAndSolvesImpliedVolatility()
        {
            // S = K = 100, r = 5 %, sigma = 20 %, one year (365 days, Actual/365): call 10.4506.
            var start = new DateTime(2024, 1, 2);
            var op = OptionPriceCalc.Calculate(0.2, 100, 100, start, start.AddDays(365), OptionType.Call, 0.05, 10.4506);
            Assert.Equal(10.4506, op.Price, 3);
            Assert.Equal(0.2, op.ImpliedVolatility.Value, 3);
            Assert.Equal(0.6368, op.Delta, 3);
        }

        [Fact]
        public void ExercisePnlOfBuyerAndSeller()
        {
            Assert.Equal((12 - 10 - 1.5) * 2 * 100, OptionPriceCalc.GetExercisePnl(12, 10, 1.5, BSType.Buy, OptionType.Call, 2, 100), 6);
            Assert.Equal(1.5 * 100, OptionPriceCalc.GetExercisePnl(9, 10, 1.5, BSType.Sell, OptionType.Call, 1, 100), 6);
        }

        [Fact]
        public void VarianceAndBetaOfASmallSeries()
        {
            var market = new[] { 1d, 2, 3, 4 };
            Assert.Equal(1.25, SMath.Variance(market), 10);
            // A target that moves twice as much as the market has a Beta of 2; the target comes
            // first, as 011 TrackingAnalysisChartData passes (basket, index).
            Assert.Equal(2, SMath.BetaCoefficient(new[] { 2d, 4, 6, 8 }, market), 10);
        }

        [Fact]
        public void WeightFittingSolvesThroughTheInverse()
        {
            Assert.Equal(new[] { 1d, 2 }, SMath.WeightFittingEx(new double[,] { { 0, 4 }, { 2, 0 } }, new double[,] { { 4, 4 } }));
        }
    }
}
