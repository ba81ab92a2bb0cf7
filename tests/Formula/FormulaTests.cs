/*
 * Tests the formula engine by building an indicator, attaching bars to its DataContext and reading
 * computed line values back by line name. Each test keeps the same order: construct the index,
 * either the built-in MACD or an ExtendIndex from formula text, check IsValid, attach a
 * LineDataSource, and only then read lines. The two helpers build bars and pull the first values
 * of a named NumericLine. The tests cover system functions, recomputation on ticks and parameter
 * changes, syntax error positions, and reading another code's closes through a parent context.
 */
using System;
using System.Linq;
using Formula;
using Formula.Extends;
using Formula.InnerIndex;
using Xunit;

namespace Cubic.Tests.Formula
{
    public class FormulaTests
    {
        // Bars as (open, high, low, close, vol).
        private static LineDataSource Bars(string stkId, params double[][] bars)
        {
            // Writing at index Count appends each bar, so bars keep the order given; each array
            // needs at least five values.
            var source = new LineDataSource() { StkID = stkId };
            foreach (var b in bars)
                source[source.Count] = new LineData() { Open = b[0], High = b[1], Low = b[2], Close = b[3], Vol = b[4] };
            return source;
        }

        /// <summary>
        /// Single throws when no line, or more than one line, has the name, so a misspelled line
        /// name fails the test instead of reading the wrong line.
        /// </summary>
        private static double[] Values(Index index, string line, int count)
        {
            var l = (NumericLine)index.Lines.Single(x => x.Name == line);
            return Enumerable.Range(0, count).Select(i => l[i]).ToArray();
        }

        [Fact]
        public void MacdFromItsFormulaOverBars()
        {
            var index = new MACD();
            Assert.True(index.IsValid(), index.ErrorInfo);
            // The parameters are set after the bars are attached, and the asserted values match
            // the new parameters, so changing a parameter recomputes the lines.
            index.DataContext.AttachToDataSource(Bars("A", new double[] { 10, 10, 10, 10, 0 }, new double[] { 12, 12, 12, 12, 0 }, new double[] { 11, 11, 11, 11, 0 }));
            // SHORT=1 makes EMA(CLOSE,1) the close; LONG=3 and MID=3 smooth by 0.5.
            index.Parameters[0].SetValue(1);
            index.Parameters[1].SetValue(3);
            index.Parameters[2].SetValue(3);
            // EMA3(CLOSE) = 10, 11, 11; DIF = 0, 1, 0; DEA = 0, 0.5, 0.25; MACD = 0, 1, -0.5.
            Assert.Equal(new[] { 0, 1, 0d }, Values(index, "DIF", 3));
            Assert.Equal(new[] { 0, 0.5, 0.25 }, Values(index, "DEA", 3));
            Assert.Equal(new[] { 0, 1, -0.5 }, Values(index, "MACD", 3));
            Assert.Equal(LineType.COLORSTICK, ((NumericLine)index.Lines.Single(x => x.Name == "MACD")).LineType);
        }

        [Fact]
        public void SystemFunctionsOnKnownBars()
        {
            var index = new ExtendIndex("T", @"Input:N=2;
A:MA(CLOSE,N);
B:REF(CLOSE,1);
C:HHV(HIGH,N);
D:SUM(CLOSE,N);
E:IIF(CLOSE>OPEN,1,-1);
F:BARSSINCE(CLOSE>11);
G:=CLOSE-1;
H:G*2+VOL,VOLSTICK;");
            Assert.True(index.IsValid(), index.ErrorInfo);
            index.DataContext.AttachToDataSource(Bars("A", new double[] { 10, 11, 9, 10, 1 }, new double[] { 10, 13, 10, 12, 2 },
                new double[] { 12, 12, 10, 11, 3 }, new double[] { 11, 14, 11, 13, 4 }));
            var nan = double.NaN;
            // Closes are 10, 12, 11, 13: MA over 2 bars is NaN until two bars exist, then
            // (10+12)/2 = 11, then 11.5 and 12.
            Assert.Equal(new[] { nan, 11, 11.5, 12 }, Values(index, "A", 4));
            Assert.Equal(new[] { nan, 10, 12, 11d }, Values(index, "B", 4));
            // HHV already gives 11 on the first bar, while MA, REF and SUM give NaN until enough
            // bars exist.
            Assert.Equal(new[] { 11, 13, 13, 14d }, Values(index, "C", 4));
            Assert.Equal(new[] { nan, 22, 23, 24d }, Values(index, "D", 4));
            Assert.Equal(new[] { -1, 1, -1, 1d }, Values(index, "E", 4));
            // A close above 11 first occurs at bar 1, so BARSSINCE counts 0, 1, 2 from that bar
            // even though bar 3 also closes above 11; bar 0 is NaN before any match.
            Assert.Equal(new[] { nan, 0, 1, 2d }, Values(index, "F", 4));
            // G is CLOSE - 1, so H = (10-1)*2+1 = 19, then (12-1)*2+2 = 24, 23 and 28.
            Assert.Equal(new[] { 19, 24, 23, 28d }, Values(index, "H", 4));
            Assert.Equal(LineType.VOLSTICK, ((NumericLine)index.Lines.Single(x => x.Name == "H")).LineType);
            // The seven lines are A to F and H; G, assigned with :=, is not an output line.
            Assert.Equal(7, index.Lines.Count);
        }

        [Fact]
        public void TickAndParameterChangeRecomputeCachedBars()
        {
            var index = new ExtendIndex("C", "Input:N=1;\nA:CLOSE*N;");
            var source = Bars("A", new double[] { 0, 0, 0, 10, 0 }, new double[] { 0, 0, 0, 11, 0 });
            index.DataContext.AttachToDataSource(source);
            Assert.Equal(new[] { 10, 11d }, Values(index, "A", 2));
            // Both an earlier close and the last close change before the tick, so the next
            // assertion can tell which bars are recomputed.
            source[1].Close = 12;
            source[0].Close = 9;
            index.DataContext.RaiseOnTickEvent(source, false);
            // A tick drops the last bar only; the earlier bar keeps its cached value.
            Assert.Equal(new[] { 10, 12d }, Values(index, "A", 2));
            // A parameter change recomputes every bar from current data: 9 * 2 = 18 and 12 * 2 =
            // 24, so the changed first close is read only now.
            index.Parameters[0].SetValue(2);
            Assert.Equal(new[] { 18, 24d }, Values(index, "A", 2));
        }

        [Fact]
        public void DmaSmoothsEachBarByItsOwnWeight()
        {
            var index = new ExtendIndex("W", "A:DMA(CLOSE,IIF(CLOSE>10,1,0.5));");
            Assert.True(index.IsValid(), index.ErrorInfo);
            index.DataContext.AttachToDataSource(Bars("A", new double[] { 0, 0, 0, 10, 0 }, new double[] { 0, 0, 0, 12, 0 }, new double[] { 0, 0, 0, 8, 0 }));
            // Weights 0.5, 1, 0.5: 10, then 12, then (8 - 12) * 0.5 + 12 = 10.
            Assert.Equal(new[] { 10, 12, 10d }, Values(index, "A", 3));
        }

        [Fact]
        public void AFunctionResultServesAsACondition()
        {
            var index = new ExtendIndex("M", "A:IIF(MOD(CLOSE,2),1,-1);");
            Assert.True(index.IsValid(), index.ErrorInfo);
            index.DataContext.AttachToDataSource(Bars("A", new double[] { 0, 0, 0, 10, 0 }, new double[] { 0, 0, 0, 11, 0 }));
            // A non-zero remainder is true.
            Assert.Equal(new[] { -1, 1d }, Values(index, "A", 2));
        }

        [Fact]
        public void SyntaxErrorGivesRowAndColumn()
        {
            var index = new ExtendIndex("E", "A:MA(CLOSE,5);\nB:CLOSE+*2;\nC:NOSUCH(1);");
            Assert.False(index.IsValid());
            // Row 2, column 9 is the '*' right after '+', and row 3, column 3 is where the unknown
            // name NOSUCH starts; both errors appear in one ErrorInfo.
            Assert.Contains("行2,列9", index.ErrorInfo);
            Assert.Contains("行3,列3", index.ErrorInfo);
        }

        [Fact]
        public void CloseOfAnotherCodeComesFromItsDataSource()
        {
            var chart = new FormulaDataContext();
            var other = Bars("1000002", new double[] { 0, 0, 0, 7, 0 }, new double[] { 0, 0, 0, 8, 0 });
            // The handler hands out the second source only for its own code and returns null for
            // any other.
            chart.RetrieveDataSource += id => id == "1000002" ? other : null;
            chart.AttachToDataSource(Bars("1000001", new double[] { 0, 0, 0, 10, 0 }, new double[] { 0, 0, 0, 11, 0 }));
            var index = new ExtendIndex("D", "Diff:CLOSE - CLOSE[1000002], COLORSTICK;\nOther:CLOSE[1000002];");
            Assert.True(index.IsValid(), index.ErrorInfo);
            // After the parent context is set, CLOSE comes from the chart's source and
            // CLOSE[1000002] from the handler's source: 10 - 7 = 3 and 11 - 8 = 3.
            index.SetParentDataContext(chart);
            Assert.Equal(new[] { 3, 3d }, Values(index, "Diff", 2));
            Assert.Equal(new[] { 7, 8d }, Values(index, "Other", 2));
        }
    }
}
