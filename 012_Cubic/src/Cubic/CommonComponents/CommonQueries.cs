/*
 * Turns a comma-separated list of query codes into a set of query tabs and keeps one of them
 * selected. OnInitializeData makes sure an item collection exists. It then hooks the handlers for
 * ItemsSource, QueryCodes and ActiveCode and calls each one once, so values set earlier are
 * applied straight away. Whenever the list or ActiveCode changes, the layout switches between a
 * single-query template and a multi-query template. AutoSelectTabItem then picks the item that
 * matches ActiveCode, or else the first item. OnLoaded finds the tab control, selects a tab and
 * then clears ActiveCode.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

using QuadeRia.Common.Helpers;
using Cubic.Wizard;
using TabControl = System.Windows.Controls.TabControl;

namespace Cubic.CommonComponents
{
    /// <summary>
    /// CommonQueries.xaml 的交互逻辑
    /// </summary>
    public class CommonQueries : WindowBase
    {
        /// <summary>
        /// Looked up by name in OnLoaded. It is null before that, so
        /// CommonQueries_SelectedItemChanged does nothing until the control has loaded.
        /// </summary>
        private TabControl tabControl;

        public CommonQueries()
        {
            // The markup is loaded into this instance through a relative URI, and named elements
            // such as the tab control are found afterwards with GetElementByName.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("CommonQuery\\CommonQueries.xaml", UriKind.Relative));

            this.SelectedItemChanged += new PropertyChangedHandler(CommonQueries_SelectedItemChanged);
        }

        /// <summary>
        /// 加载时，自动选择一个Tab
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();

            tabControl = GetElementByName<TabControl>("tabControl");

            // Selection is only made once IsLoaded is true, so this call does the first real
            // selection for anything set during initialization.
            AutoSelectTabItem();

            // Clearing ActiveCode after the first selection makes it a one-time start choice.
            // Later list changes keep any valid SelectedItem instead of jumping back to this code.
            ActiveCode = null;
        }

        /// <summary>
        /// If the selected tab shows a CommonQuery, this sets IsQuerying to false on that query's
        /// element named queryCondition. It does nothing when the tab control or that element is
        /// missing.
        /// </summary>
        void CommonQueries_SelectedItemChanged()
        {
            if (tabControl == null)
            {
                return;
            }
            if (tabControl.SelectedContent is CommonQuery)
            { 
                CommonQuery query = tabControl.SelectedContent as CommonQuery;
                QueryCondition condition = query.GetElementByName<QueryCondition>("queryCondition");
                if (condition != null)
                { 
                    //清除当前是否正在查询的状态
                    condition.IsQuerying = false;
                }
            }
        }

        /// <summary>
        /// Keeps SelectedItem either null or a member of ItemsSource. Before load it only clears an
        /// invalid selection. After load, a non-empty ActiveCode overrides the current selection,
        /// and the first item is the fallback. Example: items A and B with ActiveCode "B" select B,
        /// while ActiveCode "C" finds no match and selects A.
        /// </summary>
        private void AutoSelectTabItem()
        { 
            // 清空无效的选择
            if (this.ItemsSource == null || this.ItemsSource.Count == 0 || (this.SelectedItem != null && !this.ItemsSource.Contains(this.SelectedItem)))
            {
                this.SelectedItem = null;
            }

            if (this.ItemsSource == null || this.ItemsSource.Count == 0)
            { 
                // 没有绑定数据，没有办法继续
                return;
            }

            // 控件加载以后，才执行操作
            if (this.IsLoaded)
            { 
                // 如果有激活的代码，则需要选择
                if (!string.IsNullOrEmpty(this.ActiveCode))
                {
                    // Comparison uses ordinal, case-sensitive string equality. With duplicate
                    // codes the first match wins, and no match gives null, which leads to the
                    // fallback below.
                    this.SelectedItem = this.ItemsSource.Where(x => x.QueryCode == this.ActiveCode).FirstOrDefault();
                }

                // 如果没有被激活，则选择第一个Tab
                if (this.SelectedItem == null)
                {
                    this.SelectedItem = this.ItemsSource.Count > 0 ? this.ItemsSource[0] : null;
                }
            }
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        protected override void OnInitializeData()
        {
            base.OnInitializeData();

            // A collection must exist because CommonQueries_QueryCodesChanged returns early when
            // ItemsSource is null.
            if (this.ItemsSource == null)
            {
                this.ItemsSource = new ObservableCollection<CommonQueryItem>();
            }

            // The ItemsSource handler is hooked before QueryCodes is parsed, and the QueryCodes
            // handler assigns a new collection to ItemsSource.
            this.ItemsSourceChanged += new PropertyChangedHandler(CommonQueries_ItemsSourceChanged);
            this.CommonQueries_ItemsSourceChanged();

            this.QueryCodesChanged += new PropertyChangedHandler(CommonQueries_QueryCodesChanged);
            this.CommonQueries_QueryCodesChanged();

            this.ActiveCodeChanged += new PropertyChangedHandler(CommonQueries_ActiveCodeChanged);
            this.CommonQueries_ActiveCodeChanged();
        }

        void CommonQueries_ActiveCodeChanged()
        {
            this.AutoSelectTabItem();
        }

        /// <summary>
        /// 处理查询编号修改事件：自动生成每个查询编号对应的Tab项
        /// </summary>
        void CommonQueries_QueryCodesChanged()
        {
            // 数据源未被初始化的情况下，不处理
            if (this.ItemsSource == null)
            {
                return;
            }

            // Clear raises a Reset on the old collection's CollectionChanged. If
            // ItemsSource_CollectionChanged is attached, it then clears SelectedItem because the
            // list is now empty. An empty QueryCodes leaves this same collection empty.
            this.ItemsSource.Clear();
            // 查询编号为空，不生成任何Tab
            if (string.IsNullOrEmpty(this.QueryCodes))
            {
                return;
            }

            List<CommonQueryItem> list = new List<CommonQueryItem>();
            // Empty entries are dropped but spaces are not trimmed. "A-Main,,B" gives (A, Main)
            // and (B, B), while "A, B" gives the code " B".
            foreach (string queryCode in this.QueryCodes.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] arr = queryCode.Split(new char[] { '-' });
                // An entry without a hyphen uses its code as the display name. Any
                // text after a second hyphen is dropped.
                CommonQueryItem item = new CommonQueryItem() { QueryCode = arr[0], DisplayName = arr.Length > 1 ? arr[1] : arr[0] };
                list.Add(item);
            }

            // A new collection replaces the cleared one, so ItemsSource changes identity.
            this.ItemsSource = new ObservableCollection<CommonQueryItem>(list);
        }
        
        /// <summary>
        /// 处理数据绑定源修改的情况
        /// </summary>
        void CommonQueries_ItemsSourceChanged()
        {
            // 如果只有一个查询，隐藏TabControl，直接显示该查询即可
            if (this.ItemsSource != null && this.ItemsSource.Count > 0)
            {
                // The layout only changes for a non-empty list: one item gives OneQuery and two or
                // more give MultiQueries. A null or empty list keeps the previous template key.
                this.TemplateKey = this.ItemsSource.Count == 1 ? "OneQuery" : "MultiQueries"; 
            }

            // 绑定数据源容器
            if (this.ItemsSource != null)
            {
                // Attaching to the current collection means adding or removing items re-runs the
                // layout choice and the selection.
                this.ItemsSource.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(ItemsSource_CollectionChanged);
            }

            this.AutoSelectTabItem();
        }

        void ItemsSource_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Handlers stay attached to collections that ItemsSource no longer points to, and this
            // check ignores events from those collections.
            if (sender != this.ItemsSource)
            { 
                return;
            }

            // 如果只有一个查询，隐藏TabControl，直接显示该查询即可
            if (this.ItemsSource != null && this.ItemsSource.Count > 0)
            {
                this.TemplateKey = this.ItemsSource.Count == 1 ? "OneQuery" : "MultiQueries";
            }

            this.AutoSelectTabItem();
        }

        #region 依赖属性

        /// <summary>
        /// 查询编号，可以使用逗号(,)分隔，指定多个查询
        /// </summary>
        public static readonly DependencyProperty QueryCodesProperty = DependencyProperty.Register("QueryCodes", typeof(string), typeof(CommonQueries), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// The only property here marked for the designer and for serialization. Each
        /// comma-separated entry is a code or "code-name", parsed by
        /// CommonQueries_QueryCodesChanged.
        /// </summary>
        [DesignVisible(true)]
        [Cubic.Wizard.Serializable(true)]
        [System.ComponentModel.Category("输入")]
        [System.ComponentModel.DisplayName("查询编号")]
        [System.ComponentModel.Description("通用查询的唯一编号,可以使用逗号(,)分隔,指定多个查询.")]
        public string QueryCodes
        {
            get { return (string)GetValue(QueryCodesProperty); }
            set { SetValue(QueryCodesProperty, value); }
        }

        public event PropertyChangedHandler QueryCodesChanged;

        /// <summary>
        /// 数据绑定源：BindSource.ItemsSource
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(ObservableCollection<CommonQueryItem>), typeof(CommonQueries), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Defaults to null. OnInitializeData puts an empty collection in its place, and every
        /// parse of QueryCodes swaps in a new instance.
        /// </summary>
        public ObservableCollection<CommonQueryItem> ItemsSource
        {
            get { return (ObservableCollection<CommonQueryItem>)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public event PropertyChangedHandler ItemsSourceChanged;

        /// <summary>
        /// 选择的内容
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(CommonQueryItem), typeof(CommonQueries), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public CommonQueryItem SelectedItem
        {
            get { return (CommonQueryItem)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public event PropertyChangedHandler SelectedItemChanged;

        /// <summary>
        /// 控制初始化时，可以指定默认显示的查询Tab Code
        /// </summary>
        public static readonly DependencyProperty ActiveCodeProperty = DependencyProperty.Register("ActiveCode", typeof(string), typeof(CommonQueries), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Matched against CommonQueryItem.QueryCode and set back to null in OnLoaded once the
        /// first selection is made.
        /// </summary>
        public string ActiveCode
        {
            get { return (string)GetValue(ActiveCodeProperty); }
            set { SetValue(ActiveCodeProperty, value); }
        }

        public event PropertyChangedHandler ActiveCodeChanged;

        #endregion

        #region Inner Class

        /// <summary>
        /// 用于数据绑定的类，表示单个查询子项
        /// </summary>
        public class CommonQueryItem : System.ComponentModel.INotifyPropertyChanged
        {
            /// <summary>
            /// 查询编号
            /// </summary>
            private string queryCode;
            /// <summary>
            /// 显示内容
            /// </summary>
            private string displayName;

            /// <summary>
            /// 查询编号
            /// </summary>
            public string QueryCode
            {
                get { return queryCode; }
                // PropertyChanged is raised on every set, even when the value is the same.
                set { queryCode = value; this.OnPropertyChanged("QueryCode"); }
            }

            /// <summary>
            /// 显示内容
            /// </summary>
            public string DisplayName
            {
                get { return displayName; }
                set { displayName = value; this.OnPropertyChanged("DisplayName"); }
            }

            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
            
            private void OnPropertyChanged(string propertyname)
            {
                // Nothing is raised when no listener is attached.
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyname));
                }
            }
        }

        #endregion
    }
}
