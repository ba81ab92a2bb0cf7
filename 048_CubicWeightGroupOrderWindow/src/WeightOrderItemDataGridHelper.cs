/*
 * Provides an attached property that, when set on a DataGrid to an OrderStatus character, removes
 * columns by their header text to suit that order state. The change callback defers the removal
 * onto the grid's dispatcher. GetStrategyColumns and SetStrategyColumns are the accessors that
 * read and write the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Cubic.WeightGroupOrderWindow
{
    public class WeightOrderItemDataGridHelper:DependencyObject
    {
        //权重组单，单子类型
        public static readonly DependencyProperty StrategyColumnsProperty =
            DependencyProperty.RegisterAttached("StrategyColumns", typeof(char), typeof(WeightOrderItemDataGridHelper),
            new UIPropertyMetadata(new PropertyChangedCallback((x, y) =>
            {
                var datagrid = x as DataGrid;
                // Queued at Loaded priority instead of run inline, so the removal happens after
                // the dispatcher's higher-priority pending work on the grid rather than during the
                // property change.
                datagrid.Dispatcher.BeginInvoke(new Action(() =>
            {
                int i = datagrid.Columns.Count;
                if (datagrid.Columns != null)
                {
                    // Compares string forms. A value of '1' (Execute) removes three columns, '2'
                    // or '3' removes two, and '4' or '5' matches neither branch, leaving the
                    // columns as they are.
                    if (y.NewValue.ToString() == ((char)OrderStatus.Execute).ToString())
                    {
                        var elementAtsell = datagrid.Columns.FirstOrDefault(w => w.Header.ToString() == "可卖数量");
                        datagrid.Columns.Remove(elementAtsell);
                        elementAtsell = datagrid.Columns.FirstOrDefault(w => w.Header.ToString() == "当前权重");
                        datagrid.Columns.Remove(elementAtsell);
                        elementAtsell = datagrid.Columns.FirstOrDefault(w => w.Header.ToString() == "持仓数量");
                        datagrid.Columns.Remove(elementAtsell);
                    }


                    if (y.NewValue.ToString() == ((char)OrderStatus.FullFill).ToString() || y.NewValue.ToString() == ((char)OrderStatus.OrderFail).ToString())
                    {
                        var elementAt = datagrid.Columns.FirstOrDefault(w => w.Header.ToString() == "当前权重");
                        datagrid.Columns.Remove(elementAt);
                        elementAt = datagrid.Columns.FirstOrDefault(w => w.Header.ToString() == "目标权重");
                        datagrid.Columns.Remove(elementAt);
                    }

                }
            }), DispatcherPriority.Loaded);
            })));

        /// <summary>
        /// Unboxes the stored value as char, matching the char type the property was registered
        /// with.
        /// </summary>
        public static char GetStrategyColumns(DependencyObject obj)
        {
            return (char)obj.GetValue(StrategyColumnsProperty);
        }

        public static void SetStrategyColumns(DependencyObject obj, char value)
        {
            obj.SetValue(StrategyColumnsProperty, value);
        }
    }
}
