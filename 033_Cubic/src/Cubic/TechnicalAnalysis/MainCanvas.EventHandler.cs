/*
 * Turns user input into chart state. Left clicks hit-test the renders to choose FocusedLine.
 * Delete removes the main index or the attached instrument that owns that line. Mouse and drag
 * movement update the cursor value and the tooltip. Changes to AttachedKLineSymbols create or
 * release the overlaid K-line renders kept in AttachedKLines. The handlers end by rebuilding the
 * title row or calling Refresh, so the visible update comes from the next OnRender pass. Attached
 * renders get AddRef when added and Release when removed from AttachedKLines.
 */
using QuadeRia.Common.Helpers;
using Cubic.Wizard;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Cubic.Quotation;
using System.Linq;
using Formula;
using System.Collections.Generic;
using Formula.Extends;

namespace Cubic.TechnicalAnalysis
{
    /// <summary>
    /// 坐标系绘图的事件捕获
    /// </summary>
    public partial class MainCanvas
    {
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (CanvasInfo == null)
            {
                return;
            }

            Point p = e.GetPosition(this);
            // Clicks at or above the bottom of the header strip change nothing.
            if (p.Y <= CanvasInfo.Rect.Top + CanvasInfo.YAxisInfo.HeaderHeight)
            {
                return;
            }

            // Renders are hit-tested in priority order: the main K-line, then the main index, then
            // the attached K-lines in dictionary order. The first line hit wins. A click on empty
            // chart space yields null and clears the current focus.
            LineBase line = null;
            if (line == null && KIndexRender != null)
            {
                line = KIndexRender.HitTest(p);
            }
            if (line == null && MainIndexRender != null)
            {
                line = MainIndexRender.HitTest(p);
            }
            if (line == null && AttachedKLines.Count > 0)
            {
                foreach (var kIndex in AttachedKLines.Values)
                {
                    line = kIndex.HitTest(p);
                    if (line != null)
                    {
                        break;
                    }
                }
            }

            // Clicking the line that is already focused, or empty space with nothing focused, ends
            // here without a redraw.
            if (line == FocusedLine)
            {
                return;
            }

            FocusedLine = line;
            // Taking keyboard focus lets the Delete key reach OnKeyDown for the line just
            // selected.
            this.Focus();
            Refresh();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (CanvasInfo == null)
            {
                return;
            }

            // Delete removes whatever owns the focused line: the main index or an attached
            // instrument. A focused line of the main K-line itself is only unfocused.
            if (e.Key == Key.Delete && FocusedLine != null)
            {
                if (MainIndex != null && MainIndex.Lines.Contains(FocusedLine))
                {
                    MainIndex = null;
                }
                // ToList takes a snapshot because both branches below remove entries from
                // AttachedKLines during the loop. When AttachedKLineSymbols is set, its
                // CollectionChanged handler does the removal and the Release; otherwise both
                // happen here directly.
                foreach (var kIndex in AttachedKLines.ToList())
                {
                    if (kIndex.Value.Index.Lines.Contains(FocusedLine))
                    {
                        if (AttachedKLineSymbols != null)
                        {
                            AttachedKLineSymbols.Remove(kIndex.Key);
                        }
                        else
                        {
                            AttachedKLines.Remove(kIndex.Key);
                            kIndex.Value.Release();
                        }

                        CreateTitleInfos();
                    }
                }

                // Clearing the focus and un-graying the K-line returns the chart to its normal
                // look after a delete.
                FocusedLine = null;
                if (KIndexRender != null)
                {
                    KIndexRender.IsGray = false;
                }

                Refresh();
            }
        }

        protected override void OnPreviewDragOver(System.Windows.DragEventArgs e)
        {
            base.OnPreviewDragOver(e);
            // Drag-over feeds the same cursor update as mouse movement, so the cursor values keep
            // tracking while something is dragged over the chart.
            OnPrevMouseMove(e.GetPosition(this));
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            OnPrevMouseMove(e.GetPosition(this));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (CanvasInfo == null || CursorLineData == null)
            {
                ToolTipInfo.Visibility = Visibility.Hidden;
                return;
            }

            if (CanShowTooltips)
            {
                Point p = e.GetPosition(this);
                // The tooltip shows only when the cursor price lies within the hovered bar's
                // Low..High and no mouse button is held. The pointer must also be inside that
                // bar's slot, from PerWidth * CursorXValue to PerWidth * (CursorXValue + 1).
                if (CursorYValue <= CursorLineData.High && CursorYValue >= CursorLineData.Low && p.X >= CanvasInfo.XAxisInfo.PerWidth * CursorXValue
                    && p.X <= CanvasInfo.XAxisInfo.PerWidth * (CursorXValue + 1) && e.LeftButton != MouseButtonState.Pressed
                    && e.RightButton != MouseButtonState.Pressed)
                {
                    Point pm = e.GetPosition(this);
                    // The tooltip is placed 16 px below and right of the pointer and flipped above
                    // or left when it would run past the control. For example, width 800, tooltip
                    // 200 and pointer X 700 give 700 + 16 + 200 > 800. X then becomes 484 and the
                    // left margin 500, so the tooltip's right edge lands at the pointer.
                    if (pm.Y + 16 + ToolTipInfo.ActualHeight > base.ActualHeight)
                    {
                        pm.Y -= ToolTipInfo.ActualHeight + 16;
                    }

                    if (pm.X + 16 + ToolTipInfo.ActualWidth > base.ActualWidth)
                    {
                        pm.X -= ToolTipInfo.ActualWidth + 16;
                    }

                    ToolTipInfo.HorizontalAlignment = HorizontalAlignment.Left;
                    ToolTipInfo.VerticalAlignment = VerticalAlignment.Top;
                    ToolTipInfo.Margin = new Thickness(pm.X + 16, pm.Y + 16, 0, 0);
                    ToolTipInfo.Visibility = Visibility.Visible;
                }
                else
                {
                    ToolTipInfo.Visibility = Visibility.Hidden;
                }
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            if (CanvasInfo == null)
            {
                return;
            }

            YAxisLabel.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 添加叠加品种
        /// </summary>
        private void OnAttachedKLineSymbolsChanged()
        {
            // Runs when AttachedKLineSymbols gets a new collection. Every existing attached render
            // is released and dropped, and focus returns to the main K-line, before the new
            // collection's symbols are loaded.
            foreach (var kline in AttachedKLines.Values)
            {
                kline.Release();
            }

            AttachedKLines.Clear();
            FocusedLine = null;
            FocusedKLineRender = KIndexRender;

            if (AttachedKLineSymbols != null)
            {
                AttachedKLineSymbols.CollectionChanged += AttachedKLineSymbols_CollectionChanged;
                if (AttachedKLineSymbols.Count > 0)
                {
                    // Symbols already in the new collection are replayed as one Add, so they get
                    // renders the same way as later additions.
                    AttachedKLineSymbols_CollectionChanged(AttachedKLineSymbols, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, AttachedKLineSymbols.ToList()));
                }
            }

            CreateTitleInfos();
        }

        private void AttachedKLineSymbols_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The previous collection is not unsubscribed when the property is replaced. Its next
            // CollectionChanged lands here, detaches the handler and is otherwise ignored.
            if (sender != AttachedKLineSymbols)
            {
                (sender as ObservableCollection<string>).CollectionChanged -= AttachedKLineSymbols_CollectionChanged;
                return;
            }

            // Without a data source there is no main symbol to compare against and no context to
            // attach new indexes to, so the change is not applied.
            if (FormulaDataContext == null || FormulaDataContext.DataSource == null)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (var newKIndexST in e.NewItems)
                {
                    // Each new symbol is resolved through QuotationCenter. Unknown symbols, the
                    // chart's own instrument (matched by StkID) and symbols already attached are
                    // skipped, so an instrument appears at most once.
                    SymbolBase newKIndex = QuotationCenter.QuotCenter.GetSymbol(newKIndexST as string);
                    if (newKIndex == null)
                    {
                        continue;
                    }

                    if (newKIndex.ServerCode == FormulaDataContext.DataSource.StkID)
                    {
                        continue;
                    }

                    if (AttachedKLines.ContainsKey(newKIndex.ServerCode))
                    {
                        continue;
                    }

                    // Each attached instrument becomes a separate K-line index with the main
                    // chart's K-line type, and its DataContext.StkID points at that instrument. A
                    // valid index gets a render that starts gray, holds one AddRef and is keyed by
                    // ServerCode.
                    Index index = new ExtendIndex(newKIndex.Name, "DRAWKLINE(HIGH,OPEN,LOW,CLOSE); ");

                    //修改为与主图的K线类型一样的
                    index.Lines.OfType<KLine>().ToList().ForEach(x => x.LineType = KLineType);
                    index.DataContext.StkID = newKIndex.ServerCode;
                    if (index.IsValid())
                    {
                        IndexRender milineTechnicalAnalysisRender = new IndexRender(index);
                        milineTechnicalAnalysisRender.IsGray = true;
                        milineTechnicalAnalysisRender.AddRef();
                        AttachedKLines[newKIndex.ServerCode] = milineTechnicalAnalysisRender;
                    }
                }

                // The new indexes are parented to the chart's FormulaDataContext like every other
                // index.
                ResetDataContextForIndexes();
            }

            if (e.OldItems != null)
            {
                foreach (var oldKIndexST in e.OldItems)
                {
                    IndexRender milineTechnicalAnalysisRender = null;
                    // Removal looks the render up by the collection string itself, while additions
                    // are keyed by ServerCode, so the two match when the collection holds server
                    // codes. The removed render is released once, which balances its AddRef.
                    if (AttachedKLines.TryGetValue(oldKIndexST as string, out milineTechnicalAnalysisRender))
                    {
                        AttachedKLines.Remove(oldKIndexST as string);
                        milineTechnicalAnalysisRender.Release();
                    }
                }
            }

            // A Reset, such as Clear on the collection, carries no OldItems. So every attached
            // render is released here and focus returns to the main K-line.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (var kline in AttachedKLines.Values)
                {
                    kline.Release();
                }

                AttachedKLines.Clear();
                FocusedLine = null;
                FocusedKLineRender = KIndexRender;
            }

            CreateTitleInfos();

            Refresh();
        }
    }
}
