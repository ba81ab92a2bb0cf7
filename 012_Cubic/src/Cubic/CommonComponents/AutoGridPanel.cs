/*
 * Builds a vertical, user-resizable stack inside the Grid named Root. Each item of ItemsSource
 * gets a fresh copy of ItemTemplate, with the item as its DataContext, in its own row. A 3-pixel
 * GridSplitter row follows every item except the last. One method clears and rebuilds the whole
 * grid, and it is called when the control template is applied, during data initialization, and
 * from the ItemsSource and ItemTemplate change handlers. An item whose template root is an
 * AutoGridRow gets its row height bound to that row's GridHeight string, and any other item row
 * sizes to its content.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Cubic.Wizard;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections.Specialized;
using QuadeRia.Common.Helpers;

namespace Cubic.CommonComponents
{
    public class AutoGridPanel : ControlBase
    {
        #region 公共属性

        #region ItemsSource属性

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(AutoGridPanel),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public event PropertyChangedHandler ItemsSourceChanged;

        #endregion

        #region ItemTemplate属性

        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register("ItemTemplate", typeof(FrameworkTemplate), typeof(AutoGridPanel),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        /// <summary>
        /// 组件模板
        /// </summary>
        public FrameworkTemplate ItemTemplate
        {
            get { return (FrameworkTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        public event PropertyChangedHandler ItemTemplateChanged;

        #endregion

        #endregion

        public AutoGridPanel()
        {
            // Loads the panel's markup into this instance; that markup has to supply the element
            // named Root that OnApplyTemplate looks up.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("CommonQuery/AutoGridPanel.xaml", UriKind.Relative));
        }

        #region 初始化数据

        protected override void OnInitializeData()
        {
            base.OnInitializeData();
            this.ItemTemplateChanged += new PropertyChangedHandler(AutoGridPanel_ItemTemplateChanged);
            // Runs a first build right away; if Root has not been found yet the build returns at
            // once and OnApplyTemplate builds later.
            AutoGridPanel_ItemTemplateChanged();
            this.ItemsSourceChanged += new PropertyChangedHandler(AutoGridPanel_ItemsSourceChanged);
        }

        void AutoGridPanel_ItemTemplateChanged()
        {
            // A new template invalidates every generated child, so this reruns the full rebuild.
            AutoGridPanel_ItemsSourceChanged();
        }

        #endregion

        #region 控件模板处理

        Grid Root;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            //处理控件模板
            this.Root = GetElementByName<Grid>("Root");

            AutoGridPanel_ItemsSourceChanged();
        }

        void AutoGridPanel_ItemsSourceChanged()
        {
            if (this.Root == null)
                return;
            // Clearing happens before the null checks, so setting ItemsSource or ItemTemplate to
            // null leaves an empty grid instead of stale rows.
            this.Root.RowDefinitions.Clear();
            this.Root.Children.Clear();

            if (ItemsSource == null || ItemTemplate == null)
                return;

            GridLengthConverter converter = new GridLengthConverter();
            GridSplitter currentSplitter = null;
            //加载面板项
            foreach (var item in ItemsSource)
            {
                //生成内容控件
                FrameworkElement child = ItemTemplate.LoadContent() as FrameworkElement;
                // A template whose root is not a FrameworkElement is skipped without creating a
                // row, so it leaves no gap.
                if (child != null)
                {
                    // The template's bindings then resolve against the item itself.
                    child.DataContext = item;
                    //生成一个定义行
                    RowDefinition def = new RowDefinition();
                    //如果是行时，处理行高
                    if (child is AutoGridRow)
                        def.SetBinding(RowDefinition.HeightProperty, new Binding("GridHeight")
                        {
                            Source = child
                        });
                    //如果不是，则为自动大小
                    else def.Height = (GridLength)converter.ConvertFromString("Auto");
                    //添加
                    this.Root.RowDefinitions.Add(def);
                    // Count - 1 is the index of the row just added; with three items the item rows
                    // land at 0, 2 and 4 and the splitters at 1, 3 and 5.
                    Grid.SetRow(child, this.Root.RowDefinitions.Count - 1);
                    this.Root.Children.Add(child);

                    //设置布局分割器
                    def = new RowDefinition();
                    // A fixed 3-pixel row that matches the splitter's Height, so the splitter
                    // fills it exactly.
                    def.Height = (GridLength)converter.ConvertFromString("3");
                    this.Root.RowDefinitions.Add(def);
                    //创建布局分割器
                    GridSplitter splitter = new GridSplitter
                    {
                        Height = 3,
                        HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
                    };
                    // A null FocusVisualStyle drops the keyboard-focus rectangle; ShowsPreview
                    // draws a preview line while dragging and applies the new sizes only when the
                    // drag ends.
                    splitter.FocusVisualStyle = null;
                    splitter.ShowsPreview = true;
                    Grid.SetRow(splitter, this.Root.RowDefinitions.Count - 1);
                    this.Root.Children.Add(splitter);

                    // Remembers the latest splitter so the trailing one can be taken out after the
                    // loop.
                    currentSplitter = splitter;
                }
            }

            //最后一个布局分割器，会导致最后一个末尾无法展开显示
            if (currentSplitter != null)
            {
                // The trailing splitter is the last child added and its row is the last row, so
                // both are dropped together; with three items this leaves five rows.
                this.Root.Children.Remove(currentSplitter);
                this.Root.RowDefinitions.RemoveAt(this.Root.RowDefinitions.Count - 1);
            }

            //处理数据集合改变事件
            if (ItemsSource is INotifyCollectionChanged)
            {
                ((ItemsSource as INotifyCollectionChanged)).CollectionChanged += new NotifyCollectionChangedEventHandler(AutoGridPanel_CollectionChanged);
            }
        }

        void AutoGridPanel_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            INotifyCollectionChanged collection = sender as INotifyCollectionChanged;
        }
        #endregion
    }

    /// <summary>
    /// Item container for AutoGridPanel: when a template's root is this type, the panel binds its
    /// row height to GridHeight, which takes the strings a GridLength converts from, such as "Auto"
    /// (the default), "120", "*" or "2*".
    /// </summary>
    public class AutoGridRow : ContentControl
    {
        #region 动态定义的行高
        public static readonly DependencyProperty GridHeightProperty =
           DependencyProperty.Register("GridHeight", typeof(string), typeof(AutoGridRow),
             new FrameworkPropertyMetadata("Auto", FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public string GridHeight
        {
            get { return (string)GetValue(GridHeightProperty); }
            set { SetValue(GridHeightProperty, value); }
        }

        #endregion
    }

}
