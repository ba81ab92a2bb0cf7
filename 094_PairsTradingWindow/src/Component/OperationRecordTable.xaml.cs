/*
 * Shows the operation records in a table. On first activation it binds OperationRecordDetail to
 * the read-only observable collection OperationRecord.Records, so the table follows changes raised
 * by that collection.
 */
using QuadeRia.Common.Helpers;
using Cubic.Wizard;
using PairsTradingWindow.Entity;
using System;
using System.Windows;
using System.Windows.Controls;

namespace PairsTradingWindow.Component
{
    /// <summary>
    /// OperationRecordTable.xaml 的交互逻辑
    /// </summary>
    public class OperationRecordTable : WindowBase
    {
        /// <summary>
        /// OperationRecordDetail stays null until first activation assigns it. Because the
        /// collection is read-only, the bound table can show records but cannot add or remove them
        /// through it.
        /// </summary>
        public static readonly DependencyProperty OperationRecordDetailProperty = DependencyProperty.Register("OperationRecordDetail", typeof(System.Collections.ObjectModel.ReadOnlyObservableCollection<OperationRecord>), typeof(OperationRecordTable), new FrameworkPropertyMetadata(
            null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        public System.Collections.ObjectModel.ReadOnlyObservableCollection<OperationRecord> OperationRecordDetail
        {
            get { return (System.Collections.ObjectModel.ReadOnlyObservableCollection<OperationRecord>)GetValue(OperationRecordDetailProperty); }
            set { SetValue(OperationRecordDetailProperty, value); }
        }

        public event PropertyChangedHandler OperationRecordChanged;
        public OperationRecordTable()
        {
            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("Component\\OperationRecordTable.xaml", UriKind.Relative));
        }
        /// <summary>
        /// 第一次激活
        /// </summary>
        protected override void OnFirstActived()
        {
            // The collection is assigned before the base activation call, so it is in place by the
            // time base.OnFirstActived runs.
            OperationRecordDetail = OperationRecord.Records;
            base.OnFirstActived();
        }
    }
}
