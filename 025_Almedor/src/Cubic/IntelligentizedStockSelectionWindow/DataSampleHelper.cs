/*
 * Turns a drawn curve into a fixed-length series of relative changes: points are ordered by X,
 * their Y is inverted against 20, each value is expressed as change from the first, then the
 * series is linearly resampled to the requested count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Cubic.IntelligentizedStockSelectionWindow
{
    internal class DataSampleHelper
    {
        private const double MAX = 20;
        private const double MIN = 1;

        public static List<double> ConvertPointsToSampleData(List<Point> points, int sampleCount = 20)
        {
            // Subtracting Y from MAX inverts the axis, so a point with smaller Y yields a larger
            // sample.
            var samples = from p in points.OrderBy(p => p.X)
                          select MAX - p.Y;
            var samplePoints = cleanSamplePoints(samples.ToList());
            if (samplePoints.Count != sampleCount)
                samplePoints = LinearInterpolate(samplePoints, sampleCount);

            return samplePoints;
        }

        public static List<double> LinearInterpolate(List<double> samplePoints, int pointCount)
        {
            var baseDataCount = Convert.ToDouble(samplePoints.Count - 1);
            // Spacing of output points in input-index units, e.g. 3 samples to 5 points gives 0.5,
            // so positions are 0, 0.5, 1, 1.5, 2.
            var basePointWidth = baseDataCount / (pointCount - 1);

            var resultPoints = new List<double>();
            for (int i = 0; i < pointCount; i++)
            {
                var position = basePointWidth * i;
                var x = (int)position;
                var next = x + 1;
                double value;
                // Only a position at the last index has no right neighbour, so it copies the last
                // sample.
                if (next < samplePoints.Count)
                {
                    value = LinearInterpolation.getY(x, samplePoints[x], next, samplePoints[next], position);
                }
                else
                {
                    value = samplePoints[x];
                }
                resultPoints.Add(value);
            }
            return resultPoints;
        }

        private static List<double> cleanSamplePoints(List<double> samplePoints)
        {
            bool adjusted;
            return GetDelta(ref samplePoints, out adjusted);
        }

        public static List<double> GetDelta(ref List<double> samplePoints, out bool adjusted)
        {
            adjusted = false;
            var firstValue = samplePoints.First();
            // A zero first value would make the division by firstValue a division by zero, so
            // every sample shifts up by 1, e.g. [0,1] becomes [1,2], then the deltas are [0,1].
            if (firstValue == 0)
            {
                var shifted = from s in samplePoints
                         select s + 1;
                samplePoints = shifted.ToList();
                firstValue = 1;
                adjusted = true;
            }

            var delta = from s in samplePoints
                        select (s - firstValue) / firstValue;

            return delta.ToList();
        }
    }
}
