/*
 * Runs each render pass for the chart. It first checks that a parent canvas, a data source and a
 * data view exist. It then builds a fresh CanvasInfo for the main K-line and main index and a
 * separate one for each attached K-line, and chooses which of them drives the axes. Finally it
 * calls Redraw and resizes the graphic canvas and upper layers to match. Failures other than
 * HandeledException are logged and reported in a message box instead of leaving OnRender.
 */
using Formula;
using Cubic.Wizard;
using System.Windows;
using System;
using QuadeRia.Common;
using QuadeRia.Common.Exceptions;
using QuadeRia.Common.Helpers;
using System.Windows.Controls;
using System.Windows.Input;
using Cubic.Quotation;
using System.Windows.Media;
using QuadeRia.Common.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Cubic.TechnicalAnalysis
{
    public partial class MainCanvas
    {
        /// <summary>
        /// 技术分析坐标系渲染功能
        /// </summary>
        /// <param name="drawingContext"></param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // Nothing is rendered in the designer or off the main thread; the constructor skips
            // Initialze in the same cases.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }

            if (Double.IsNaN(this.RenderSize.Width) || Double.IsNaN(this.RenderSize.Height) || this.RenderSize.Width < 0 || this.RenderSize.Height < 0)
            {
                return;
            }

            // Drawing needs a parent canvas and a non-empty data source. Otherwise CanvasInfo is
            // cleared, so the input handlers stop early until a later pass succeeds.
            if (ParentCanvasInfo == null || FormulaDataContext == null || FormulaDataContext.DataViewInfo == null || FormulaDataContext.DataSource == null || FormulaDataContext.DataSource.Count <= 0)
            {
                this.CanvasInfo = null;
                return;
            }

            try
            {
                using (new ProcessTime("MainCanvas_Redraw", true))
                {

                    // All drawing in this pass goes through one proxy over the drawing context,
                    // shared by the main and attached CanvasInfo objects.
                    DrawingContextProxy drawingContextProxy = new DrawingContextProxy(drawingContext, RenderSize);
                    CanvasInfo tempCanvasInfo = null;
                    // The main K-line and main index are ranged together, so they share one Y
                    // scale. MainIndexRender may be null; CalculateMaxMinYValue skips null
                    // renders.
                    List<IndexRender> indexRenders = new List<IndexRender>() { KIndexRender, MainIndexRender };
                    if (!InitCanvasInfo(new Rect(RenderSize), indexRenders, out tempCanvasInfo))
                    {
                        return;
                    }
                    tempCanvasInfo.DrawingContext = drawingContextProxy;
                    MainCanvasInfo = tempCanvasInfo;
                    KIndexRender.CanvasInfo = tempCanvasInfo;
                    if (MainIndexRender != null)
                    {
                        MainIndexRender.CanvasInfo = tempCanvasInfo;
                    }

                    // Each attached instrument is scaled on its own value range, so instruments at
                    // different price levels each fill the height. If its info cannot be built, it
                    // falls back to the main one.
                    foreach (var attachedKLine in AttachedKLines.Values)
                    {
                        CanvasInfo kIndexCanvasInfo = null;
                        if (InitCanvasInfo(new Rect(RenderSize), new List<IndexRender>() { attachedKLine }, out kIndexCanvasInfo))
                        {
                            kIndexCanvasInfo.DrawingContext = drawingContextProxy;
                            attachedKLine.CanvasInfo = kIndexCanvasInfo;
                        }
                        else
                        {
                            attachedKLine.CanvasInfo = tempCanvasInfo;
                        }
                    }

                    // The active CanvasInfo drives the axis labels, the cursor values and the
                    // focus band. It is the attached K-line's info when the focused line belongs
                    // to one, else the main K-line's.
                    var focuKLine = AttachedKLines.FirstOrDefault(x => x.Value.Index.Lines.Contains(FocusedLine));
                    if (focuKLine.Value != null)
                    {
                        this.CanvasInfo = focuKLine.Value.CanvasInfo;
                    }
                    else
                    {
                        this.CanvasInfo = this.KIndexRender.CanvasInfo;
                    }

                    Redraw();
                    // The cursor value is recomputed with the new scale from the current mouse
                    // position.
                    OnPrevMouseMove(Mouse.GetPosition(this));
                    GraphicCanvas.Width = this.RenderSize.Width;
                    GraphicCanvas.Height = this.RenderSize.Height;
                    GraphicCanvas.ReDraw();

                    if (UpperLayers != null)
                    {
                        foreach (FrameworkElement element in UpperLayers)
                        {
                            element.Width = this.RenderSize.Width;
                            element.Height = this.RenderSize.Height;
                            element.InvalidateVisual();
                        }
                    }

                    if (this.CanvasInfo.XAxisInfo.Width <= 0)
                    {
                        LogHelper.LogErrMsg("图形区域大小计算有误，出现了负数");
                    }
                    // The title row stops where the Y axis band begins.
                    this.Title.Width = this.CanvasInfo.XAxisInfo.Width;
                }
            }
            catch (HandeledException)
            {
                throw;
            }
            catch (Exception err)
            {
                LogHelper.LogErrMsg(err, "显示K线图错误：{0}", err.Message);
                // The error box is queued on the Dispatcher rather than shown inside OnRender.
                // HandeledException is rethrown without logging.
                Dispatcher.BeginInvoke(new Action(() => 
                {
                    MessageBox.Show(string.Format("显示K线图错误：{0}", err.Message), "错误信息", MessageBoxButton.OK,MessageBoxImage.Hand,MessageBoxResult.OK, MessageBoxOptions.None);
                }), System.Windows.Threading.DispatcherPriority.Send);
            }
        }
    }
}
