/*
 * Builds and updates the title row above the plot area. CreateTitleInfos rebuilds its children:
 * the instrument and period text, the attached-instrument labels and one TextBlock per named main
 * index line, each tagged with the object it describes. It runs again whenever the main index, the
 * K-line index or the attached K-lines change. RefreshTitleInfos runs after each Redraw and when
 * the view, cursor bar or focus-line setting changes. It finds the blocks by Tag and rewrites
 * their values and colors without rebuilding them.
 */
using Formula;
using Cubic.Quotation;
using Cubic.Wizard;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System;
using System.Windows.Media;
using System.Collections.Generic;
using System.Linq;
using QuadeRia.Common.Helpers;

namespace Cubic.TechnicalAnalysis
{
    /// <summary>
    /// 标题鼠标移动显示数据的处理
    /// </summary>
    public partial class MainCanvas
    {
        #region 标题鼠标移动显示数据的处理

        /// <summary>
        /// 创建主图主线的区域
        /// </summary>
        private void CreateTitleInfos()
        {
            // Children are rebuilt in a fixed order: K-line text, the attached-instrument panel,
            // the index summary, then one block per named main index line.
            TitleInfos.Children.Clear();
            AttachedKLineInfo.Children.Clear();
            TitleInfos.Children.Add(KLineInfo);
            TitleInfos.Children.Add(AttachedKLineInfo);
            TitleInfos.Children.Add(IndexInfo);
            KLineInfo.Text = string.Empty;
            IndexInfo.Text = string.Empty;

            string periodST = "";
            if (DataSource != null)
            {
                periodST = PeriodName.GetName(DataSource.Period);
                KLineInfo.Text = string.Format("{0}({1})", DataSource.StkName, periodST);
            }

            if (MainIndex != null)
            {
                string mainIndexSummary = MainIndex.Name;
                string mainIndexParamsST = string.Empty;
                foreach (var mip in MainIndex.Parameters)
                {
                    // Each parameter is formatted with three decimals and stripped of trailing
                    // zeros and a trailing point, so 5 becomes "5" and 2.5 becomes "2.5".
                    // Substring(1) drops the leading comma, giving "Name(5,2.5)".
                    mainIndexParamsST += "," + mip.Value.ToString("f3").TrimEnd('0').TrimEnd('.');
                }
                if (mainIndexParamsST.Length > 0)
                {
                    mainIndexSummary += "(" + mainIndexParamsST.Substring(1) + ")";
                }
                IndexInfo.Text = mainIndexSummary;
                // The summary stays hidden until RefreshTitleInfos, which runs after a redraw,
                // makes it visible again.
                IndexInfo.Visibility = Visibility.Hidden;

                //加数据进去
                foreach (NumericLine line in MainIndex.Lines.OfType<NumericLine>())
                {
                    if (!string.IsNullOrEmpty(line.Name))
                    {
                        TextBlock tb = new TextBlock();
                        if (FormulaDataContext != null && FormulaDataContext.DataViewInfo != null)
                        {
                            // Until the cursor moves, each line shows its value at the last
                            // visible bar, DataViewInfo.End.
                            int i = FormulaDataContext.DataViewInfo.End;
                            tb.Text = line.Name + ": " + line[i].ToString("f3").TrimEnd('0').TrimEnd('.');
                        }
                        else
                        {
                            tb.Text = line.Name + ": ";
                        }

                        tb.SnapsToDevicePixels = true;
                        tb.Margin = new Thickness(0, 0, 5, 0);
                        // Tag links the block to its line; RefreshTitleInfos finds the block by
                        // this Tag to rewrite its value.
                        tb.Tag = line;
                        TitleInfos.Children.Add(tb);
                    }
                }
            }

            if (AttachedKLines.Count > 0)
            {
                AttachedKLineInfo.Visibility = Visibility.Hidden;
                // Labels are built from the LabelTemplate resource. If it cannot be found, no
                // attached-instrument labels are shown.
                ControlTemplate ct = AttachedKLineInfo.TryFindResource("LabelTemplate") as ControlTemplate;
                if (ct != null)
                {
                    TextBlock tb = ct.LoadContent() as TextBlock;
                    tb.Text = "【叠加】:";
                    tb.Foreground = Brushes.Yellow;
                    AttachedKLineInfo.Children.Add(tb);

                    foreach (var kIndexKey in AttachedKLines.Keys)
                    {
                        tb = ct.LoadContent() as TextBlock;
                        IndexRender ir = AttachedKLines[kIndexKey];
                        tb.Text = ir.Index.Name;
                        tb.Tag = ir;
                        AttachedKLineInfo.Children.Add(tb);

                        // Clicking a label focuses the first line of that instrument's index. The
                        // gray flags are set first because the FocusedLine setter returns early
                        // when that line is already focused. The mouse-down is marked handled so
                        // ordinary handlers further up skip it.
                        tb.MouseLeftButtonDown += (object d, MouseButtonEventArgs e) =>
                        {
                            if (KIndexRender != null)
                            {
                                KIndexRender.IsGray = true;
                            }
                            foreach (var p in AttachedKLines.Values)
                            {
                                p.IsGray = !(p == ir);
                            }

                            e.Handled = true;
                            FocusedLine = ir.Index.Lines.ToList()[0];

                            Refresh();
                        };
                    }
                }
            }
        }

        /// <summary>
        /// 处理鼠标移动之后显示切换的位置的数据信息
        /// </summary>
        private void RefreshTitleInfos()
        {
            // CanvasInfo is required, so nothing updates before the first successful render.
            if (DataSource == null || FormulaDataContext == null || FormulaDataContext.DataViewInfo == null || CanvasInfo == null)
            {
                return;
            }

            KLineInfo.Visibility = Visibility.Visible;
            IndexInfo.Visibility = Visibility.Visible;
            AttachedKLineInfo.Visibility = Visibility.Visible;

            List<TextBlock> textValues = new List<TextBlock>(TitleInfos.Children.Cast<UIElement>().OfType<TextBlock>());

            if (MainIndex != null)
            {
                foreach (NumericLine line in MainIndex.Lines.OfType<NumericLine>())
                {
                    if (!string.IsNullOrEmpty(line.Name))
                    {
                        TextBlock textValue = textValues.FirstOrDefault(x => line == x.Tag);
                        if (textValue != null)
                        {
                            // With focus lines on, values follow the cursor bar, and a cursor
                            // outside the visible window leaves the text unchanged. With focus
                            // lines off, the last visible bar is shown. For example, Start 100 and
                            // CursorXValue 5 read line[105].
                            if (!IsShowFocusLines || (CursorXValue >= 0 && CursorXValue <= FormulaDataContext.DataViewInfo.End - FormulaDataContext.DataViewInfo.Start))
                            {
                                int i = IsShowFocusLines ? CursorXValue + FormulaDataContext.DataViewInfo.Start : FormulaDataContext.DataViewInfo.End;
                                double value = line[i];
                                // A NaN value shows as nothing after the line name.
                                textValue.Text = line.Name + ": " + (!Double.IsNaN(value) ? (value.ToString("f3").TrimEnd('0').TrimEnd('.')) : "");

                                LineExtendInfo extend = line.ExtendInfo as LineExtendInfo;
                                // The line's own color from LineExtendInfo is used when set;
                                // otherwise the chart foreground is used, or null when there are
                                // no CanvasColors.
                                textValue.Foreground = extend != null && extend.Color != null ? extend.Color : (CanvasColors == null ? null : CanvasColors.Foreground);
                            }
                        }
                    }
                }
            }

            if (AttachedKLines.Count > 0)
            {
                foreach (TextBlock tb in AttachedKLineInfo.Children.OfType<TextBlock>())
                {
                    if (tb.Tag is IndexRender)
                    {
                        IndexRender render = tb.Tag as IndexRender;
                        // The non-gray, focused instrument's label is red on yellow. The others
                        // use the normal foreground on a transparent background.
                        tb.Foreground = render.IsGray ? CanvasColors.Foreground : Brushes.Red;
                        tb.Background = render.IsGray ? Brushes.Transparent : Brushes.Yellow;
                    }
                }
            }
        }
        #endregion
    }
}
