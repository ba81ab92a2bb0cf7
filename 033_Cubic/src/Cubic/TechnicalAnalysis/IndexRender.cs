using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Formula;

namespace Cubic.TechnicalAnalysis
{
    /// <summary>
    /// Draws an indicator (Formula.Index) on a canvas: one line render per output line of the index,
    /// chosen by the line's kind. Reference counted like the index it holds.
    /// </summary>
    public class IndexRender
    {
        public Index Index { get; private set; }

        public List<ILineRender> LineRenders { get; private set; }

        /// <summary>
        /// The geometry the owner computed for this render before drawing.
        /// </summary>
        public CanvasInfo CanvasInfo { get; set; }

        private int RefCount;

        public IndexRender(Index index)
        {
            LineRenders = new List<ILineRender>();
            SetIndex(index);
        }

        public void SetIndex(Index index)
        {
            ReleaseLineRenders();
            if (Index != null)
                Index.Release();
            Index = index;
            if (Index == null)
                return;
            Index.AddRef();
            foreach (var line in Index.Lines)
            {
                LineRenderBase render = null;
                if (line is KLine)
                    render = new KLineRender(line as KLine);
                else if (line is NumericLine)
                    render = new NumericLineRender(line as NumericLine);
                else if (line is TextLine)
                    render = new TextLineRender(line as TextLine);
                else if (line is IconLine)
                    render = new IconLineRender(line as IconLine);
                if (render != null)
                {
                    render.AddRef();
                    render.IsGray = IsGray;
                    LineRenders.Add(render);
                }
            }
        }

        /// <summary>
        /// Greys every line, as when another line of the canvas has the focus.
        /// </summary>
        public bool IsGray
        {
            get { return _IsGray; }
            set
            {
                _IsGray = value;
                foreach (var render in LineRenders.OfType<LineRenderBase>())
                    render.IsGray = value;
            }
        }
        private bool _IsGray;

        /// <summary>
        /// The highest value of the lines, NaN when none has a value.
        /// </summary>
        public double MaxValue
        {
            get
            {
                var values = LineRenders.Select(x => x.MaxValue).Where(x => !double.IsNaN(x) && !double.IsInfinity(x)).ToList();
                return values.Count == 0 ? double.NaN : values.Max();
            }
        }

        /// <summary>
        /// The lowest value of the lines, NaN when none has a value.
        /// </summary>
        public double MinValue
        {
            get
            {
                var values = LineRenders.Select(x => x.MinValue).Where(x => !double.IsNaN(x) && !double.IsInfinity(x)).ToList();
                return values.Count == 0 ? double.NaN : values.Min();
            }
        }

        /// <summary>
        /// Draws every line. A numeric line without a colour of its own takes the next of the
        /// canvas's curve colours, so the title shows it in the same colour.
        /// </summary>
        public void Draw(CanvasInfo info, OverlieMode mode)
        {
            if (info == null || Index == null)
                return;
            var colors = info.Colors == null ? null : info.Colors.CurvedLineColors;
            int n = 0;
            foreach (var line in Index.Lines.OfType<NumericLine>())
            {
                if (line.ExtendInfo == null && colors != null && colors.Count > 0)
                    line.ExtendInfo = new LineExtendInfo { Color = colors[n % colors.Count] };
                n++;
            }
            foreach (var render in LineRenders)
                render.Draw(info);
        }

        /// <summary>
        /// The line drawn under the point, or null.
        /// </summary>
        public LineBase HitTest(Point p)
        {
            foreach (var render in LineRenders)
            {
                var line = render.HitTest(p);
                if (line != null)
                    return line;
            }
            return null;
        }

        /// <summary>
        /// Marks the render of the given line as focused and the others not; true when the line
        /// belongs to this index.
        /// </summary>
        public bool FocusLine(LineBase line)
        {
            bool found = false;
            foreach (var render in LineRenders.OfType<LineRenderBase>())
            {
                render.Focused = line != null && render.Line == line;
                found |= render.Focused;
            }
            return found;
        }

        public void AddRef()
        {
            lock (this)
                RefCount++;
        }

        public void Release()
        {
            lock (this)
            {
                RefCount--;
                if (RefCount > 0)
                    return;
            }
            ReleaseLineRenders();
            if (Index != null)
                Index.Release();
            Index = null;
        }

        private void ReleaseLineRenders()
        {
            foreach (var render in LineRenders.OfType<LineRenderBase>())
                render.Release();
            LineRenders.Clear();
        }
    }
}
