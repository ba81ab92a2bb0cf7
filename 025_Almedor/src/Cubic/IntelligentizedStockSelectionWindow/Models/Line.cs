/*
 * Stores a line of points as text. Serialize writes each point as "(x,y)" and joins them with
 * semicolons. TryDeserialize splits on semicolons and keeps only the pieces that match that
 * pattern.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Windows;
using System.Text.RegularExpressions;

namespace Cubic.IntelligentizedStockSelectionWindow.Models
{
    public class Line
    {
        public Line(List<Point> points)
        {
            Points = points;
        }
        
        public List<Point> Points { get; private set; }

        /// <summary>
        /// Points (1,2) and (3.5,-4) give "(1,2);(3.5,-4)". Null or empty Points give an empty
        /// string, which TryDeserialize turns into null.
        /// </summary>
        public string Serialize()
        {
            var pointTexts = new List<string>();
            if(Points != null)
            {
                foreach(var p in Points)
                {
                    // Formatting uses the invariant culture, so the decimal separator is always
                    // a dot and TryDeserialize reads the point back regardless of the current
                    // culture.
                    var pText = string.Format(CultureInfo.InvariantCulture, "({0},{1})", p.X, p.Y);
                    pointTexts.Add(pText);
                }
            }
            return string.Join(";", pointTexts);
        }

        public static Line TryDeserialize(string str)
        {
            if(string.IsNullOrEmpty(str))
            {
                return null;
            }

            var steps = str.Split(new char[]{';'});
            var pts = new List<Point>();
            foreach(var s in steps)
            {
                // Accepts an optional sign, digits and an optional decimal point, and allows
                // whitespace after the comma. Pieces that do not match are skipped silently, so
                // "(1,2);x;(3,4)" yields two points.
                var match = Regex.Match(s, @"\(([-+]?\b[0-9]*\.?[0-9]+)\,\s*([-+]?\b[0-9]*\.?[0-9]+)\)");
                if(match.Success)
                {
                    // Parsed with the invariant culture, matching the formatting in Serialize.
                    var pt = new Point(double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture), double.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture));
                    pts.Add(pt);
                }
            }

            // Input with no valid piece yields null rather than a Line with no points.
            if(pts.Count > 0)
            {
                return new Line(pts);
            }

            return null;
        }
    }
}
