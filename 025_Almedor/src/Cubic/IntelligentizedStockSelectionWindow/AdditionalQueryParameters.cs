using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using Cubic.IntelligentizedStockSelectionWindow.Models;
using Cubic.IntelligentizedStockSelectionWindow.Repositories;
using Cubic.Wizard;

namespace Cubic.IntelligentizedStockSelectionWindow
{
    /// <summary>
    /// 附加查询条件对话框：在副本上编辑保存的过滤条件，确定后写回配置并保存
    /// </summary>
    public class AdditionalQueryParameters : WindowBase
    {
        IRepository _repository = RepositoryFactory.GetRepository();

        public AdditionalQueryParameters()
        {
            Caption = "附加条件";
            Parameters = new IntStockSelectionQueryParameters();
            // The dialog edits a copy, so Cancel leaves the stored parameters untouched.
            copy(_repository.GetQueryParameters(), Parameters);
            // StockTypes holds comma-separated IDs. Null reads as empty, and empty entries are
            // dropped: "1,,2" gives two types.
            SelectedStockTypes = new ObservableCollection<StockType>(
                (Parameters.StockTypes ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(id => new StockType { ID = id }));
            OKCommand = new DelegateCommand(ok);
            // Cancel only closes, so IsResultOK stays false.
            CancelCommand = new DelegateCommand(Close);
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("AdditionalQueryParameters.xaml", UriKind.Relative));
        }

        /// <summary>
        /// 确定关闭时为 true
        /// </summary>
        public bool IsResultOK { get; private set; }

        public IntStockSelectionQueryParameters Parameters { get; private set; }

        public ObservableCollection<StockType> SelectedStockTypes
        {
            get { return (ObservableCollection<StockType>)GetValue(SelectedStockTypesProperty); }
            set { SetValue(SelectedStockTypesProperty, value); }
        }
        public static readonly DependencyProperty SelectedStockTypesProperty =
            DependencyProperty.Register("SelectedStockTypes", typeof(ObservableCollection<StockType>), typeof(AdditionalQueryParameters), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public ICommand OKCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        void ok()
        {
            // The selection is joined back, e.g. "1,2". An empty or null selection stores "".
            Parameters.StockTypes = string.Join(",", (SelectedStockTypes ?? new ObservableCollection<StockType>()).Select(st => st.ID));
            // The edits are copied into the object the repository returns, and that object is
            // saved.
            var config = _repository.GetQueryParameters();
            copy(Parameters, config);
            _repository.SaveQueryPamameters(config);
            IsResultOK = true;
            Close();
        }

        static void copy(IntStockSelectionQueryParameters from, IntStockSelectionQueryParameters to)
        {
            // Only properties declared on this class are copied; inherited ones are not. Each must
            // have a public getter and setter, or SetValue throws.
            foreach (var p in typeof(IntStockSelectionQueryParameters).GetProperties().Where(p => p.DeclaringType == typeof(IntStockSelectionQueryParameters)))
                p.SetValue(to, p.GetValue(from, null), null);
        }
    }
}
