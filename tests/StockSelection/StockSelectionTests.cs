/*
 * Tests text saving of a chart Line. Points are written as "(x,y)" pairs joined by ';', and
 * reading back skips segments that do not parse. Text with no readable point returns null. Round
 * trips also hold under a culture that uses a comma decimal separator.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows;
using Cubic.IntelligentizedStockSelectionWindow.Models;
using Xunit;

namespace Cubic.Tests.StockSelection
{
    public class StockSelectionTests
    {
        [Fact]
        public void SavedLineReadsBackItsPointsAndSkipsBadSegments()
        {
            var line = new Line(new List<Point> { new Point(1, 2), new Point(3.5, -4) });

            var text = line.Serialize();
            // The appended "(x,1)" segment fails to parse and is dropped, so the points still
            // match.
            var back = Line.TryDeserialize(text + ";(x,1)");

            Assert.Equal("(1,2);(3.5,-4)", text);
            Assert.Equal(line.Points, back.Points);
            Assert.Null(Line.TryDeserialize("junk"));
        }

        [Fact]
        public void SavedLineReadsBackUnderACommaDecimalCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes 1.5 as "1,5", which would clash with the comma between x and y unless
            // the format ignores culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var line = new Line(new List<Point> { new Point(1.5, 2), new Point(3.5, -4) });

                Assert.Equal(line.Points, Line.TryDeserialize(line.Serialize()).Points);
            }
            finally
            {
                // Restores the culture so later tests on this thread are unaffected.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
