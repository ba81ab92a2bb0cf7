/*
 * Turns a common-query answer message into a grouped list of result views and handles exporting
 * the selected results to spreadsheet files. When QueryConfiguration is set, GetQueryResults walks
 * the message's nested dynamic groups, keeps the rows that match one third-system id, and groups
 * them by the part of their display name before a colon. The control fills ItemsSource with those
 * groups, selects the first, and chooses a "OneResult" or "MultiResults" template by the group
 * count. Selecting a group sets CurResultID and a fresh save-as command, and ResultMessage is
 * copied onto every item of the selected group.
 */
#pragma warning disable 1591
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;

using Cubic.Wizard;
using QUABETRO;
using Microsoft.Win32;
using Protocol;
using System.IO;
using System.Collections.Generic;
namespace Cubic.CommonComponents
{
    /// <summary>
    /// A window whose dependency properties are kept in step by private handlers that
    /// OnInitializeData attaches to the matching change events.
    /// </summary>
    public class QueryResults : WindowBase
    {
        public QueryResults()
        {
            checked
            {
                // Loads the control's markup from the relative path
                // "CommonQuery\\QueryResults.xaml" rather than from a generated
                // InitializeComponent.
                Application.LoadComponent(this, XamlHelper.GetRelativeUri("CommonQuery\\QueryResults.xaml", UriKind.Relative));
            }
        }

        /// <summary>
        /// Guarantees ItemsSource is non-null, then subscribes each change handler and runs it once
        /// so values set before initialization are applied. The query configuration handler runs
        /// last, so groups it builds replace whatever the earlier handlers selected. DisplayName is
        /// only subscribed and not applied at this point.
        /// </summary>
        protected override void OnInitializeData()
        {
            checked
            {
                base.OnInitializeData();
                if (this.ItemsSource == null)
                {
                    // The later handlers call Clear and Add on this collection, so it must exist
                    // before they run.
                    this.ItemsSource = new ObservableCollection<QueryResults.ComboQueryResultItem>();
                }
                this.ItemsSourceChanged += this.QueryResults_ItemsSourceChanged;
                this.QueryResults_ItemsSourceChanged();
                this.SelectedItemChanged += this.QueryResults_SelectedItemChanged;
                this.QueryResults_SelectedItemChanged();
                this.ResultMessageChanged += this.QueryResults_ResultMessageChanged;
                this.QueryResults_ResultMessageChanged();
                this.QueryConfigurationChanged += this.QueryResults_QueryConfigurationChanged;
                this.QueryResults_QueryConfigurationChanged();
                this.DisplayNameChanged += this.QueryResults_DisplayNameChanged;
            }
        }

        /// <summary>
        /// Fills in blank names from the control's DisplayName. A group with an empty DisplayName
        /// takes the control's value, and each item with an empty ResultName then takes its group's
        /// name, which may be the value just copied. Names that are already set are left alone.
        /// </summary>
        private void QueryResults_DisplayNameChanged()
        {
            foreach (QueryResults.ComboQueryResultItem comboQueryResultItem in this.ItemsSource)
            {
                if (string.IsNullOrEmpty(comboQueryResultItem.DisplayName))
                {
                    comboQueryResultItem.DisplayName = this.DisplayName;
                }
                foreach (QueryResults.QueryResultItem queryResultItem in comboQueryResultItem.Items)
                {
                    if (string.IsNullOrEmpty(queryResultItem.ResultName))
                    {
                        queryResultItem.ResultName = comboQueryResultItem.DisplayName;
                    }
                }
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        /// <summary>
        /// With one group the "OneResult" template is used, with two or more "MultiResults", and
        /// the first group is selected in both cases. An empty or null collection leaves the
        /// template and selection unchanged.
        /// </summary>
        private void QueryResults_ItemsSourceChanged()
        {
            checked
            {
                if (this.ItemsSource != null)
                {
                    if (this.ItemsSource.Count > 0)
                    {
                        base.TemplateKey = ((this.ItemsSource.Count == 1) ? "OneResult" : "MultiResults");
                        this.SelectedItem = this.ItemsSource[0];
                    }
                }
            }
        }

        /// <summary>
        /// Joins the ResultIDs of the selected group's items with '^', so items "A" and "B" give
        /// CurResultID "A^B". A cleared selection leaves both CurResultID and SaveAsCommand as they
        /// were.
        /// </summary>
        private void QueryResults_SelectedItemChanged()
        {
            if (this.SelectedItem != null)
            {
                this.CurResultID = string.Join("^", (from x in this.SelectedItem.Items
                                                     select x.ResultID));
                // DefaultSaveAsCommand builds a new DelegateCommand on every read, so each
                // selection change installs a new command instance.
                this.SaveAsCommand = this.DefaultSaveAsCommand;
            }
        }

        /// <summary>
        /// Pushes the control's ResultMessage to each item of the currently selected group only;
        /// items in other groups keep their previous message.
        /// </summary>
        private void QueryResults_ResultMessageChanged()
        {
            if (this.SelectedItem != null)
            {
                foreach (QueryResults.QueryResultItem queryResultItem in this.SelectedItem.Items)
                {
                    queryResultItem.ResultMessage = this.ResultMessage;
                }
            }
        }

        /// <summary>
        /// Rebuilds the groups from the new configuration. The same ItemsSource instance is cleared
        /// and refilled rather than replaced, so bindings to the collection see the change. A null
        /// configuration leaves the existing groups in place.
        /// </summary>
        private void QueryResults_QueryConfigurationChanged()
        {
            if (this.QueryConfiguration != null)
            {
                this.ItemsSource.Clear();
                // ThirdSystemId may be blank, in which case GetQueryResults adopts the id of the
                // first row it reads that has one.
                foreach (QueryResults.ComboQueryResultItem item in QueryResults.GetQueryResults(this.QueryConfiguration, this.ThirdSystemId))
                {
                    this.ItemsSource.Add(item);
                }
                if (this.ItemsSource.Count > 0)
                {
                    base.TemplateKey = ((this.ItemsSource.Count == 1) ? "OneResult" : "MultiResults");
                    this.SelectedItem = this.ItemsSource[0];
                }
            }
        }

        /// <summary>
        /// Only the first top-level item whose ResultID is "01" is used; its nested rows become
        /// QueryResultItems and are grouped by display name. A null message, component or group
        /// gives an empty collection. For rows named "Sales:Daily", "Sales:Monthly" and "Totals",
        /// the result is group "Sales" with items "Daily" and "Monthly", plus group "Totals" with
        /// item "Totals".
        /// </summary>
        public static ObservableCollection<QueryResults.ComboQueryResultItem> GetQueryResults(QRYCommonQueryANS msg, string thirdSystemId)
        {
            checked
            {
                ObservableCollection<QueryResults.ComboQueryResultItem> groups = new ObservableCollection<QueryResults.ComboQueryResultItem>();
                if (msg != null)
                {
                    if (msg.DynamicComponent != null)
                    {
                        DynamicGroup dynamicGroup = msg.DynamicComponent.GetDynamicGroup();
                        if (dynamicGroup != null)
                        {
                            foreach (DynamicGroupItem topItem in dynamicGroup.Items)
                            {
                                string resultId = topItem.GetValue(FieldNumbers.ResultID, null) as string;
                                if (resultId == "01")
                                {
                                    dynamicGroup = topItem.GetDynamicGroup();
                                    if (dynamicGroup != null)
                                    {
                                        foreach (DynamicGroupItem row in dynamicGroup.Items)
                                        {
                                            // A row that has no ThirdSystemId field reads as an
                                            // empty string.
                                            string rowThirdSystemId = row.GetValue(FieldNumbers.ThirdSystemId, "") as string;
                                            // The parameter is reused as the filter: while it is
                                            // blank each row offers its own id, so the first row
                                            // with a non-blank id fixes the filter for every later
                                            // row.
                                            if (string.IsNullOrWhiteSpace(thirdSystemId))
                                            {
                                                thirdSystemId = rowThirdSystemId;
                                            }
                                            // Keeps a row only when the filter is set and equals
                                            // the row's id exactly; rows from any other third
                                            // system are skipped.
                                            if (!string.IsNullOrWhiteSpace(thirdSystemId) && !(thirdSystemId != rowThirdSystemId))
                                            {
                                                // The ShowMode field is unboxed as a short and
                                                // converted to the enum, so 1 becomes CardView and
                                                // 99 becomes None. GridHeight defaults to "Auto"
                                                // when the row has no value.
                                                QueryResults.QueryResultItem queryResultItem = new QueryResults.QueryResultItem
                                                {
                                                    ResultID = (row.GetValue(FieldNumbers.ResultID, "") as string),
                                                    ShowMode = (QueryResults.ShowMode)((short)row.GetValue(FieldNumbers.ShowMode, 0)),
                                                    GridHeight = (row.GetValue(FieldNumbers.GridHeight, "Auto") as string),
                                                    Operation = (row.GetValue(FieldNumbers.Operation, "") as string),
                                                    QueryConfiguration = msg
                                                };
                                                string displayName = row.GetValue(FieldNumbers.DisplayName, "") as string;
                                                // Full-width colons are treated as ordinary colons,
                                                // so both forms split the group name from the result
                                                // name.
                                                displayName = displayName.Replace('：', ':');
                                                string[] nameParts = displayName.Split(new char[]
                                                {
                                                    ':'
                                                });
                                                // Groups are matched on the exact text before the
                                                // first colon. Text after a second colon is dropped,
                                                // so "A:B:C" gives the result name "B".
                                                QueryResults.ComboQueryResultItem comboQueryResultItem = groups.FirstOrDefault((QueryResults.ComboQueryResultItem x) => x.DisplayName == nameParts[0]);
                                                // A colon-free name always starts a new group, even
                                                // when a group with that name already exists; a name
                                                // with a colon starts one only if its prefix is not
                                                // yet present.
                                                if (nameParts.Length <= 1 || comboQueryResultItem == null)
                                                {
                                                    // With only a colon-free name, nameParts[1] would be out
                                                    // of range, so the full text is used instead.
                                                    queryResultItem.ResultName = ((nameParts.Length <= 1) ? displayName : nameParts[1]);
                                                    comboQueryResultItem = new QueryResults.ComboQueryResultItem
                                                    {
                                                        DisplayName = nameParts[0],
                                                        Items = new ObservableCollection<QueryResults.QueryResultItem>
                                                        {
                                                            queryResultItem
                                                        }
                                                    };
                                                    groups.Add(comboQueryResultItem);
                                                }
                                                else
                                                {
                                                    queryResultItem.ResultName = nameParts[1];
                                                    comboQueryResultItem.Items.Add(queryResultItem);
                                                }
                                            }
                                        }
                                    }
                                    // Stops the outer scan after the first "01" item, whether or
                                    // not its nested group exists.
                                    break;
                                }
                            }
                        }
                    }
                }
                return groups;
            }
        }

        #region Properties
        /// <summary>
        /// Setting this property triggers the rebuild in QueryResults_QueryConfigurationChanged.
        /// Like most properties here, it binds two-way by default and is journaled.
        /// </summary>
        public static readonly DependencyProperty QueryConfigurationProperty = DependencyProperty.Register("QueryConfiguration",
            typeof(QRYCommonQueryANS), typeof(QueryResults), new FrameworkPropertyMetadata(null,
             FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public QRYCommonQueryANS QueryConfiguration
        {
            get { return (QRYCommonQueryANS)GetValue(QueryConfigurationProperty); }
            set { SetValue(QueryConfigurationProperty, value); }
        }

        public event PropertyChangedHandler QueryConfigurationChanged;

        /// <summary>
        /// This field is registered under the name "ResultMessage", and bindings use that name.
        /// </summary>
        public static readonly DependencyProperty QueryResultProperty = DependencyProperty.Register("ResultMessage",
            typeof(QRYCommonQueryANS), typeof(QueryResults), new FrameworkPropertyMetadata(null,
             FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public QRYCommonQueryANS ResultMessage
        {
            get { return (QRYCommonQueryANS)GetValue(QueryResultProperty); }
            set { SetValue(QueryResultProperty, value); }
        }

        /// <summary>
        /// Holds the groups shown by the templates; OnInitializeData replaces a null value with an
        /// empty collection.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource",
          typeof(ObservableCollection<ComboQueryResultItem>), typeof(QueryResults), new FrameworkPropertyMetadata(null,
           FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public ObservableCollection<ComboQueryResultItem> ItemsSource
        {
            get { return (ObservableCollection<ComboQueryResultItem>)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public event PropertyChangedHandler ItemsSourceChanged;

        /// <summary>
        /// Changing the selection recomputes CurResultID and the save-as command.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem",
            typeof(ComboQueryResultItem), typeof(QueryResults), new FrameworkPropertyMetadata(null,
             FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public ComboQueryResultItem SelectedItem
        {
            get { return (ComboQueryResultItem)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public event PropertyChangedHandler SelectedItemChanged;

        /// <summary>
        /// The selected group's result ids joined with '^'.
        /// </summary>
        public static readonly DependencyProperty CurResultIDProperty = DependencyProperty.Register("CurResultID",
          typeof(string), typeof(QueryResults), new FrameworkPropertyMetadata(null,
           FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public string CurResultID
        {
            get { return (string)GetValue(CurResultIDProperty); }
            set { SetValue(CurResultIDProperty, value); }
        }

        public event PropertyChangedHandler CurResultIDChanged;

        /// <summary>
        /// Registered without metadata, so it does not bind two-way by default; the selection
        /// handler assigns it.
        /// </summary>
        public static readonly DependencyProperty SaveAsCommandProperty = DependencyProperty.Register("SaveAsCommand",
            typeof(ICommand), typeof(QueryResults));

        public ICommand SaveAsCommand
        {
            get { return (ICommand)GetValue(SaveAsCommandProperty); }
            set { SetValue(SaveAsCommandProperty, value); }
        }

        /// <summary>
        /// Stored as uint; None is 99, so it is not next in sequence after ListView.
        /// </summary>
        public enum ShowMode : uint
        {
            GridView,

            CardView,

            ListView,

            None = 99
        }

        /// <summary>
        /// One group of results that share the text before the colon in their display names. Both
        /// properties raise change notifications, so the templates update when names are filled in
        /// later.
        /// </summary>
        public class ComboQueryResultItem : NotifyObjectBase
        {
            private string _DisplayName;
            private ObservableCollection<QueryResultItem> _Items;

            public string DisplayName
            {
                get { return this._DisplayName; }
                set
                {
                    this._DisplayName = value;
                    this.OnPropertyChanged("DisplayName");
                }
            }

            public ObservableCollection<QueryResultItem> Items
            {
                get { return this._Items; }
                set
                {
                    this._Items = value;
                    this.OnPropertyChanged("Items");
                }
            }
        }

        /// <summary>
        /// One result row. ResultID, ShowMode, GridHeight and Operation are plain auto-properties
        /// that raise no notifications, so they are expected to be set once at creation.
        /// ResultName, QueryConfiguration, ResultMessage and SaveAsCommand do notify.
        /// </summary>
        public class QueryResultItem : NotifyObjectBase
        {
            private string _ResultName;
            private QRYCommonQueryANS _QueryConfiguration;
            private QRYCommonQueryANS _ResultMessage;

            private ICommand _SaveAsCommand;

            public string ResultID { get; set; }

            public string ResultName
            {
                get { return this._ResultName; }
                set
                {
                    this._ResultName = value;
                    this.OnPropertyChanged("ResultName");
                }
            }

            public ShowMode ShowMode { get; set; }

            public string GridHeight { get; set; }

            public string Operation { get; set; }

            public QRYCommonQueryANS QueryConfiguration
            {
                get { return _QueryConfiguration; }
                set
                {
                    _QueryConfiguration = value;
                    this.OnPropertyChanged("QueryConfiguration");
                }
            }
            public QRYCommonQueryANS ResultMessage
            {
                get { return _ResultMessage; }
                set
                {
                    _ResultMessage = value;
                    this.OnPropertyChanged("ResultMessage");
                }
            }
            /// <summary>
            /// DefaultSaveAsCommand treats an item as exportable only when this command is set and
            /// reports that it can execute.
            /// </summary>
            public ICommand SaveAsCommand
            {
                get { return _SaveAsCommand; }
                set
                {
                    _SaveAsCommand = value;
                    this.OnPropertyChanged("SaveAsCommand");
                }
            }
        }

        public static readonly DependencyProperty QueryCodeProperty = DependencyProperty.Register("QueryCode",
          typeof(string), typeof(QueryResults), new FrameworkPropertyMetadata(null,
           FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public string QueryCode
        {
            get { return (string)GetValue(QueryCodeProperty); }
            set { SetValue(QueryCodeProperty, value); }
        }

        public event PropertyChangedHandler QueryCodeChanged;

        public event PropertyChangedHandler ResultMessageChanged;

        public static readonly DependencyProperty ThirdSystemIdProperty = DependencyProperty.Register("ThirdSystemId",
          typeof(string), typeof(QueryResults), new FrameworkPropertyMetadata(null,
           FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Filters which rows GetQueryResults keeps; it is read only when the query configuration
        /// changes.
        /// </summary>
        public string ThirdSystemId
        {
            get { return (string)GetValue(ThirdSystemIdProperty); }
            set { SetValue(ThirdSystemIdProperty, value); }
        }

        public event PropertyChangedHandler ThirdSystemIdChanged;

        public static readonly DependencyProperty DisplayNameProperty = DependencyProperty.Register("DisplayName",
          typeof(string), typeof(QueryResults), new FrameworkPropertyMetadata(null,
           FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Used by QueryResults_DisplayNameChanged as the fallback name for unnamed groups and
        /// items.
        /// </summary>
        public string DisplayName
        {
            get { return (string)GetValue(DisplayNameProperty); }
            set { SetValue(DisplayNameProperty, value); }
        }

        public event PropertyChangedHandler DisplayNameChanged;
        #endregion

        /// <summary>
        /// Returns a new command each time it is read. It can run only when a group is selected and
        /// at least one of its items has a save-as command that can execute, probed with a
        /// one-element null array. Running it asks for a target file and passes the dialog itself
        /// to each exporting item.
        /// </summary>
        public ICommand DefaultSaveAsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Repeats the CanExecute test, so a stale command does nothing once the
                    // selection no longer has an exporter.
                    if (SelectedItem == null || SelectedItem.Items.Count(x => x.SaveAsCommand != null && x.SaveAsCommand.CanExecute(new object[1])) <= 0)
                    {
                        return;
                    }
                    // The save dialog can change the process's current directory, so the previous
                    // directory is saved here and restored in the finally block even if an export
                    // throws.
                    var curDir = Environment.CurrentDirectory;
                    try
                    {
                        // 打开文件对话框
                        var dialog = new SaveFileDialog
                        {
                            DefaultExt = "xls",
                            FileName = "",
                            AddExtension = true,
                            CheckPathExists = true,
                            Filter = "Excel(*.xls;*.xlsx)文件|*.xls;*.xlsx",
                            OverwritePrompt = true,
                            Title = "数据导出为"
                        };

                        // 获取用户选择的文件路径
                        if (dialog.ShowDialog() == true)
                        {
                            string exportFile = dialog.FileName;
                            // Cancelling the dialog or returning an empty name skips the export
                            // and the success message.
                            if (!string.IsNullOrEmpty(exportFile))
                            {
                                var commands = new List<QueryResultItem>(SelectedItem.Items.Where(x => x.SaveAsCommand != null && x.SaveAsCommand.CanExecute(new object[1])));
                                // With one exporter, the dialog is passed on with the file name
                                // the user chose.
                                if (commands.Count == 1)
                                {
                                    commands[0].SaveAsCommand.Execute(dialog);
                                }
                                else
                                {
                                    // With several exporters, each gets its own file built from
                                    // the chosen name plus its ResultName in brackets. For
                                    // "C:\out\report.xls" and items "Daily" and "Monthly", the
                                    // files are "C:\out\report(Daily).xls" and
                                    // "C:\out\report(Monthly).xls".
                                    var fileName = Path.GetFileNameWithoutExtension(exportFile);
                                    var dir = Path.GetDirectoryName(exportFile);
                                    var ext = Path.GetExtension(exportFile);
                                    foreach (var qri in commands)
                                    {
                                        // The shared dialog's FileName is overwritten before each
                                        // call, so each command must read it during Execute.
                                        dialog.FileName = Path.GetFullPath(string.Format("{0}\\{1}({2}){3}", dir, fileName, qri.ResultName, ext));
                                        qri.SaveAsCommand.Execute(dialog);
                                    }
                                }
                                // Shown after every exporter has run without throwing; an
                                // exception skips this message and goes straight to the directory
                                // restore.
                                MessageBox.Show("查询结果导出文件成功！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            }
                        }
                    }
                    finally
                    {
                        Environment.CurrentDirectory = curDir;
                    }
                }, () => SelectedItem != null && SelectedItem.Items.Count(x => x.SaveAsCommand != null && x.SaveAsCommand.CanExecute(new object[1])) > 0);
            }
        }
    }
}
#pragma warning restore 1591
