/*
 * Wraps a WPF DrawingContext so chart code draws through one object that can also record some of
 * its calls for a later redraw at another scale. DrawGeometry, DrawRectangle and DrawText record
 * an entry in DrawInfos when called with cache = true. DrawCache replays every recorded entry,
 * multiplying its coordinates by x and y factors, onto whichever DrawingContext is set at that
 * moment. All other methods forward straight to the wrapped context and record nothing, so Push
 * calls made through them must be balanced by Pop exactly as on a plain DrawingContext.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Cubic.TechnicalAnalysis
{
    public class DrawingContextProxy
    {
        public Size RenderSize { get; private set; }

        /// <summary>
        /// Settable, so the recorded list outlives a change of context, and DrawCache draws onto
        /// whatever context is assigned when it runs.
        /// </summary>
        public DrawingContext DrawingContext { set; get; }

        /// <summary>
        /// Holds only calls made with cache = true, in the order they were drawn, with their
        /// original unscaled coordinates.
        /// </summary>
        public List<DrawInfo> DrawInfos { private set; get; }

        public DrawingContextProxy(DrawingContext stub, Size renderSize)
        {
            this.DrawingContext = stub;
            this.RenderSize = renderSize;
            this.DrawInfos = new List<DrawInfo>();
        }

        /// <summary>
        /// Works on a copy and restores it at the end, so the stored entries keep their original
        /// coordinates and each call scales from those, not from the last replay. For example, a
        /// point at (10, 20) replayed with xScale 2 and yScale 0.5 draws at (20, 10), and a later
        /// replay with 1 and 1 draws it at (10, 20) again.
        /// </summary>
        public void DrawCache(double xScale, double yScale) //主要是针对绘图线的缩放
        {
            List<DrawInfo> drawingList = new List<DrawInfo>(DrawInfos);
            DrawInfos.Clear();
            foreach (DrawInfo drawInfo in drawingList)
            {
                if (drawInfo.DrawType == DrawType.Geometry)
                {
                    PathGeometry geometry = new PathGeometry();
                    // Flattening turns curves into line and polyline segments, so only those two
                    // segment types need scaling below; when flattening yields no figures, the
                    // widened outline for the entry's pen is used instead.
                    PathGeometry tempGeometry = drawInfo.Geometry.GetFlattenedPathGeometry();
                    if (tempGeometry.Figures.Count <= 0)
                    {
                        tempGeometry = drawInfo.Geometry.GetWidenedPathGeometry(drawInfo.Pen);
                    }
                    //遍历线
                    foreach (PathFigure figure in tempGeometry.Figures)
                    {
                        //线的起点
                        Point startPoint = figure.StartPoint;
                        // Point is a struct, so this changes a local copy and leaves the recorded
                        // geometry untouched.
                        startPoint.X = startPoint.X * xScale;
                        startPoint.Y = startPoint.Y * yScale;
                        PathFigure newFigure = new PathFigure { StartPoint = startPoint, IsClosed = figure.IsClosed };
                        //遍历线的段
                        foreach (PathSegment segment in figure.Segments)
                        {
                            PathSegment newSegment = null;
                            if (segment is LineSegment)
                            {
                                //线段的结束点
                                var s = segment as LineSegment;
                                var endPoint = s.Point;
                                endPoint.X = endPoint.X * xScale;
                                endPoint.Y = endPoint.Y * yScale;
                                newSegment = new LineSegment { Point = endPoint, IsStroked = segment.IsStroked };
                            }
                            else if (segment is PolyLineSegment)
                            {
                                newSegment = new PolyLineSegment();
                                var s = segment as PolyLineSegment;
                                foreach (var p in s.Points)
                                {
                                    var endPoint = p;
                                    endPoint.X = endPoint.X * xScale;
                                    endPoint.Y = endPoint.Y * yScale;
                                    (newSegment as PolyLineSegment).Points.Add(endPoint);
                                }
                            }

                            // Any segment that is neither a line nor a polyline is dropped from
                            // the scaled figure.
                            if (newSegment != null)
                            {
                                newFigure.Segments.Add(newSegment);
                            }
                        }
                        geometry.Figures.Add(newFigure);
                    }
                    // Replayed with the default cache = false, so redrawing does not append new
                    // entries to the list while it is being rebuilt.
                    DrawGeometry(drawInfo.Brush, drawInfo.Pen, geometry);
                }
                else if (drawInfo.DrawType == DrawType.Rectangle)
                {
                    var position = drawInfo.Rect;
                    // Left and width scale by xScale, top and height by yScale; Rect(10, 20, 30,
                    // 40) with factors 2 and 0.5 becomes Rect(20, 10, 60, 20).
                    Rect rect = new Rect(position.Left * xScale, drawInfo.Rect.Top * yScale, drawInfo.Rect.Width * xScale, drawInfo.Rect.Height * yScale);
                    DrawRectangle(drawInfo.Brush, drawInfo.Pen, rect);
                }
                else if (drawInfo.DrawType == DrawType.Text)
                {
                    // Only the origin moves; the text keeps its size because the FormattedText
                    // object is reused unchanged.
                    Point p = drawInfo.Point;
                    p.X = p.X * xScale;
                    p.Y = p.Y * yScale;
                    DrawText(drawInfo.FormattedText, p);
                }
            }
            // Puts back the unscaled entries saved before the replay.
            DrawInfos = new List<DrawInfo>(drawingList);
        }

        /// <summary>
        /// When DrawHelper.DrawToDevicePixels is on and a pen is given, a guideline set built from
        /// the geometry and pen thickness is pushed to snap edges to device pixels. The push
        /// happens even when the set is null, so the following Pop always has a matching entry.
        /// </summary>
        public void DrawGeometry(Brush brush, Pen pen, Geometry geometry, bool cache = false)
        {
            GuidelineSet guidelineSet = null;
            if (DrawHelper.DrawToDevicePixels && pen != null)
            {
                guidelineSet = DrawHelper.GetGuidelineSetFromGeometry(geometry, pen.Thickness);
            }
            DrawingContext.PushGuidelineSet(guidelineSet);
            DrawingContext.DrawGeometry(brush, pen, geometry);
            DrawingContext.Pop();
            // Records the brush, pen and geometry objects passed in, so a later change to those
            // objects also shows up when DrawCache replays them.
            if (cache)
            {
                DrawInfos.Add(new DrawInfo { DrawType = DrawType.Geometry, Brush = brush, Pen = pen, Geometry = geometry });
            }
        }

        /// <summary>
        /// Same guideline handling and recording as DrawGeometry, with the guideline set taken from
        /// the rectangle's edges.
        /// </summary>
        public void DrawRectangle(Brush brush, Pen pen, Rect rectangle, bool cache = false)
        {
            GuidelineSet guidelineSet = null;
            if (DrawHelper.DrawToDevicePixels && pen != null)
            {
                guidelineSet = DrawHelper.GetGuidelineSetFromRect(rectangle, pen.Thickness);
            }
            DrawingContext.PushGuidelineSet(guidelineSet);
            DrawingContext.DrawRectangle(brush, pen, rectangle);
            DrawingContext.Pop();
            if (cache)
            {
                DrawInfos.Add(new DrawInfo { DrawType = DrawType.Rectangle, Brush = brush, Pen = pen, Rect = rectangle });
            }
        }

        /// <summary>
        /// Text gets no guideline set, so nothing is pushed or popped around it.
        /// </summary>
        public void DrawText(FormattedText formattedText, Point origin, bool cache = false)
        {
            DrawingContext.DrawText(formattedText, origin);
            if (cache)
            {
                DrawInfos.Add(new DrawInfo { DrawType = DrawType.Text, FormattedText = formattedText, Point = origin });
            }
        }

        /// <summary>
        /// Image, ellipse, line and other drawing calls below are never recorded, so DrawCache does
        /// not reproduce them after a rescale.
        /// </summary>
        public void DrawImage(ImageSource imgSource, Rect rectangle)
        {
            DrawingContext.DrawImage(imgSource, rectangle);
        }

        /// <summary>
        /// Draws the image's Source only; other settings on the Image control play no part here.
        /// </summary>
        public void DrawImage(Image image, Rect rectangle)
        {
            DrawingContext.DrawImage(image.Source, rectangle);
        }

        public void DrawDrawing(Drawing drawing)
        {
            DrawingContext.DrawDrawing(drawing);
        }

        /// <summary>
        /// Undoes the most recent push made on the wrapped context, whether through the Push
        /// methods here or directly on DrawingContext.
        /// </summary>
        public void Pop()
        {
            DrawingContext.Pop();
        }

        public void PushGuidelineSet(GuidelineSet guidelines)
        {
            DrawingContext.PushGuidelineSet(guidelines);
        }

        public void DrawEllipse(Brush brush, Pen pen, Point center, double radiusX, double radiusY)
        {
            DrawingContext.DrawEllipse(brush, pen, center, radiusX, radiusY);
        }

        public void DrawEllipse(Brush brush, Pen pen, Point center, AnimationClock centerAnimations, double radiusX, AnimationClock radiusXAnimations, double radiusY, AnimationClock radiusYAnimations)
        {
            DrawingContext.DrawEllipse(brush, pen, center, centerAnimations, radiusX, radiusXAnimations, radiusY, radiusYAnimations);
        }

        public void DrawGlyphRun(Brush foregroundBrush, GlyphRun glyphRun)
        {
            DrawingContext.DrawGlyphRun(foregroundBrush, glyphRun);
        }

        public void DrawImage(ImageSource imageSource, Rect rectangle, AnimationClock rectangleAnimations)
        {
            DrawingContext.DrawImage(imageSource, rectangle, rectangleAnimations);
        }

        public void DrawLine(Pen pen, Point point0, Point point1)
        {
            DrawingContext.DrawLine(pen, point0, point1);
        }

        public void DrawLine(Pen pen, Point point0, AnimationClock point0Animations, Point point1, AnimationClock point1Animations)
        {
            DrawingContext.DrawLine(pen, point0, point0Animations, point1, point1Animations);
        }

        public void DrawRectangle(Brush brush, Pen pen, Rect rectangle, AnimationClock rectangleAnimations)
        {
            DrawingContext.DrawRectangle(brush, pen, rectangle, rectangleAnimations);
        }

        public void DrawRoundedRectangle(Brush brush, Pen pen, Rect rectangle, double radiusX, double radiusY)
        {
            DrawingContext.DrawRoundedRectangle(brush, pen, rectangle, radiusX, radiusY);
        }

        public void DrawRoundedRectangle(Brush brush, Pen pen, Rect rectangle, AnimationClock rectangleAnimations, double radiusX, AnimationClock radiusXAnimations, double radiusY, AnimationClock radiusYAnimations)
        {
            DrawingContext.DrawRoundedRectangle(brush, pen, rectangle, rectangleAnimations, radiusX, radiusXAnimations, radiusY, radiusYAnimations);
        }

        public void DrawVideo(MediaPlayer player, Rect rectangle)
        {
            DrawingContext.DrawVideo(player, rectangle);
        }

        public void DrawVideo(MediaPlayer player, Rect rectangle, AnimationClock rectangleAnimations)
        {
            DrawingContext.DrawVideo(player, rectangle, rectangleAnimations);
        }

        public void PushClip(Geometry clipGeometry)
        {
            DrawingContext.PushClip(clipGeometry);
        }

        public void PushOpacity(double opacity)
        {
            DrawingContext.PushOpacity(opacity);
        }

        public void PushOpacity(double opacity, AnimationClock opacityAnimations)
        {
            DrawingContext.PushOpacity(opacity, opacityAnimations);
        }

        public void PushOpacityMask(Brush opacityMask)
        {
            DrawingContext.PushOpacityMask(opacityMask);
        }

        /// <summary>
        /// The transform applies only to drawing done on the current context; it is not recorded
        /// and has no effect on coordinates that DrawCache replays later.
        /// </summary>
        public void PushTransform(Transform transform)
        {
            DrawingContext.PushTransform(transform);
        }
    }
}
