/*
 * A designer-aware tab control keeps an ObservableCollection of wizard TabItems that the
 * template's inner WPF TabControl shows, and each tab wraps a Container that hosts designed
 * components. Tabs are either built from a bound ItemsSource, and kept in step with it through
 * CollectionChanged, or created directly when no list is bound. The commands add, close, rename
 * and drag-reorder tabs, and most edits raise XamlStringChangedEvent. The IDesignerTool members
 * route append, remove and hit-test requests to the selected tab's Container. Almost every path
 * needs OnApplyTemplate to have run first, because that is where WinTabControl, the inner control,
 * is resolved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using QuadeRia.Common.Commands;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using System.Windows.Data;
using QuadeRia.Common.Helpers;
using System.Collections.Specialized;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Cubic.Wizard
{
    public class TabControl : ControlBase, IDesignerTool
    {
        /// <summary>
        /// Registered two-way and journaled. The constructor subscribes
        /// TabControl_ItemsSourceChanged to ItemsSourceChanged, and that handler rebuilds every tab
        /// from the source.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable<object>), typeof(TabControl), new FrameworkPropertyMetadata(default(IEnumerable<object>),
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        [Serializable(false)]
        public IEnumerable<object> ItemsSource
        {
            get { return (IEnumerable<object>)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }


        /// <summary>
        /// Backing delegate for ItemsSourceChanged. The constructor adds the rebuild handler here.
        /// </summary>
        private PropertyChangedHandler _ItemsSourceChanged;
        public event PropertyChangedHandler ItemsSourceChanged
        {
            add { ControlBase.CombineAction<PropertyChangedHandler>(ref _ItemsSourceChanged, value); }
            remove { ControlBase.RemoveFromAction<PropertyChangedHandler>(ref _ItemsSourceChanged, value); }
        }

        /// <summary>
        /// 数据项
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ObservableCollection<TabItem> TabItems { get; set; }

        /// <summary>
        /// Defaults to true. Each tab's Container binds its own HorizontalScrollable to this
        /// property one-way, in AddNewTabCommand and in OnApplyTemplate.
        /// </summary>
        public static readonly DependencyProperty HorizontalScrollableProperty
            = DependencyProperty.Register(
            "HorizontalScrollable", typeof(bool), typeof(TabControl), new FrameworkPropertyMetadata(true,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        [Serializable(true)]
        public bool HorizontalScrollable
        {
            get { return (bool)GetValue(HorizontalScrollableProperty); }
            set { SetValue(HorizontalScrollableProperty, value); }
        }


        private PropertyChangedHandler _HorizontalScrollableChanged;
        public event PropertyChangedHandler HorizontalScrollableChanged
        {
            add { ControlBase.CombineAction<PropertyChangedHandler>(ref _HorizontalScrollableChanged, value); }
            remove { ControlBase.RemoveFromAction<PropertyChangedHandler>(ref _HorizontalScrollableChanged, value); }
        }




        /// <summary>
        /// Defaults to true. It reaches each tab's Container through the same one-way bindings as
        /// HorizontalScrollable.
        /// </summary>
        public static readonly DependencyProperty VerticalScrollableProperty
            = DependencyProperty.Register(
            "VerticalScrollable", typeof(bool), typeof(TabControl), new FrameworkPropertyMetadata(true,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        [Serializable(true)]
        public bool VerticalScrollable
        {
            get { return (bool)GetValue(VerticalScrollableProperty); }
            set { SetValue(VerticalScrollableProperty, value); }
        }


        private PropertyChangedHandler _VerticalScrollableChanged;
        public event PropertyChangedHandler VerticalScrollableChanged
        {
            add { ControlBase.CombineAction<PropertyChangedHandler>(ref _VerticalScrollableChanged, value); }
            remove { ControlBase.RemoveFromAction<PropertyChangedHandler>(ref _VerticalScrollableChanged, value); }
        }




        /// <summary>
        /// Backing field for the wizard tab currently selected in WinTabControl. It is refreshed
        /// from WinTabControl's SelectionChanged and at the start of each IDesignerTool call.
        /// </summary>
        private Cubic.Wizard.TabItem _SelectedTabItem;
        /// <summary>
        /// 当前选择数据项
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public Cubic.Wizard.TabItem SelectedTabItem
        {
            get { return _SelectedTabItem; }
            // Mirrors the tab's DataContext into the SelectedItem dependency property, so a
            // binding on SelectedItem sees the data object rather than the tab. A null tab yields
            // a null SelectedItem.
            set
            {
                _SelectedTabItem = value;
                SelectedItem = value == null ? null : value.DataContext;
            }
        }

        /// <summary>
        /// Two-way bindable. It is written only through the SelectedTabItem setter, and its value
        /// is the selected tab's DataContext.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            "SelectedItem", typeof(object), typeof(TabControl), new FrameworkPropertyMetadata(default(object),
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }


        private PropertyChangedHandler _SelectedItemChanged;
        public event PropertyChangedHandler SelectedItemChanged
        {
            add { ControlBase.CombineAction<PropertyChangedHandler>(ref _SelectedItemChanged, value); }
            remove { ControlBase.RemoveFromAction<PropertyChangedHandler>(ref _SelectedItemChanged, value); }
        }


        /// <summary>
        /// Each get builds a new command whose parameter is the header's rename TextBox. The
        /// command acts only while that TextBox is not Visible, so a second invocation during an
        /// edit does nothing.
        /// </summary>
        [XmlIgnore()]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICommand ModifyHeaderCommand
        {
            get
            {
                return new DelegateCommand<TextBox>(x =>
                {
                    if (x.Visibility != Visibility.Visible)
                    {
                        WindowBase wb = this.FindParentWindowBase();
                        // Renaming is allowed when the property permits it or the parent window is
                        // in user DIY mode. Without a parent window, only the property can allow
                        // it.
                        if (IsAllowModifyHeaderName || (wb != null && wb.InUserDIY))
                        {
                            // The handlers start as null locals so each lambda can detach both
                            // itself and its sibling. The edit ends on the first focus loss or
                            // Return key, and the TextBox collapses again.
                            RoutedEventHandler reh = null;
                            KeyEventHandler keh = null;
                            reh += (s, e) =>
                            {
                                x.LostFocus -= reh;
                                x.KeyDown -= keh;
                                x.Visibility = Visibility.Collapsed;
                            };
                            keh = new KeyEventHandler((s, e) =>
                            {
                                if (e.Key != Key.Return)
                                {
                                    return;
                                }
                                x.LostFocus -= reh;
                                x.KeyDown -= keh;
                                x.Visibility = Visibility.Collapsed;
                            });
                            x.LostFocus += reh;
                            x.KeyDown += keh;
                            x.Visibility = Visibility.Visible;
                            // Focus and SelectAll are queued on the dispatcher so they run after
                            // the Visible change has been processed; a collapsed TextBox cannot
                            // take keyboard focus.
                            x.Dispatcher.BeginInvoke(new System.Threading.ThreadStart(() =>
                                {
                                    x.Focus();
                                    x.SelectAll();
                                }));
                            // Raised as soon as the edit box opens, not when the edit is
                            // committed.
                            RaiseEvent(new RoutedEventArgs(ControlBase.XamlStringChangedEvent, this));
                        }
                    }
                });
            }
        }

        /// <summary>
        /// With a bound list source, a new data item is appended and the tab for it comes from the
        /// CollectionChanged handler. Without one, a tab with the default header and an empty
        /// Container is created directly.
        /// </summary>
        [XmlIgnore()]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICommand AddNewTabCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    Cubic.Wizard.TabItem newTabItem = null;
                    if (ItemsSource != null && ItemsSource is System.Collections.IList)
                    {
                        // The element type comes from the first generic argument of the source's
                        // runtime type. For example, an ObservableCollection<Person> yields a new
                        // Person through its parameterless constructor.
                        Type newType = ItemsSource.GetType().GetGenericArguments()[0];
                        object newDataItem = Activator.CreateInstance(newType);

                        (ItemsSource as System.Collections.IList).Insert((ItemsSource as System.Collections.IList).Count, newDataItem);

                        newTabItem = new TabItem(this);
                        newTabItem.DataContext = newDataItem;
                        if (WinTabControl != null && newTabItem != null)
                        {
                            // Selects the last tab, which is the one appended through the source.
                            // For example, with three tabs after the append, SelectedIndex becomes
                            // 2.
                            WinTabControl.SelectedIndex = TabItems.Count - 1;
                        }
                    }
                    else
                    {
                        newTabItem = new TabItem(this)
                        {
                            Header = Localization.Wizard.DefaultTabItemHeader,
                            Content = new Container(),
                        };
                        // These one-way bindings let the control's scroll flags drive the new
                        // tab's Container.
                        BindingOperations.SetBinding(newTabItem.Content, Container.HorizontalScrollableProperty, new Binding("HorizontalScrollable") { Source = this, Mode = BindingMode.OneWay });
                        BindingOperations.SetBinding(newTabItem.Content, Container.VerticalScrollableProperty, new Binding("VerticalScrollable") { Source = this, Mode = BindingMode.OneWay });

                        TabItems.Add(newTabItem);

                        // Needs WinTabControl, so this path works only after OnApplyTemplate.
                        WinTabControl.SelectedIndex = TabItems.IndexOf(newTabItem);
                    }

                    RaiseEvent(new RoutedEventArgs(ControlBase.XamlStringChangedEvent, this));
                });
            }
        }

        /// <summary>
        /// The default prompt is the Chinese literal shown, and it is bindable two-way.
        /// </summary>
        public static readonly DependencyProperty SureDeleteMessageProperty = DependencyProperty.Register(
            "SureDeleteMessage", typeof(string), typeof(TabControl), new FrameworkPropertyMetadata("确认删除？",
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public string SureDeleteMessage
        {
            get { return (string)GetValue(SureDeleteMessageProperty); }
            set { SetValue(SureDeleteMessageProperty, value); }
        }


        private PropertyChangedHandler _SureDeleteMessageChanged;
        /// <summary>
        /// 当删除显示时，弹出消息内容
        /// </summary>
        public event PropertyChangedHandler SureDeleteMessageChanged
        {
            add { ControlBase.CombineAction<PropertyChangedHandler>(ref _SureDeleteMessageChanged, value); }
            remove { ControlBase.RemoveFromAction<PropertyChangedHandler>(ref _SureDeleteMessageChanged, value); }
        }


        /// <summary>
        /// Signature for DeleteChecking. The first argument is the wizard TabItem being closed, not
        /// its data item.
        /// </summary>
        public delegate void DeleteCheckingEventHandler(object ItemSource, CheckedInfo info);
        /// <summary>
        /// Mutable result for DeleteChecking handlers. Checked starts false, so a handler has to
        /// set it true to allow the removal.
        /// </summary>
        public class CheckedInfo
        {
            public bool Checked { get; set; }
        }

        private DeleteCheckingEventHandler _DeleteChecking;
        /// <summary>
        /// 删除的确认
        /// </summary>
        public event DeleteCheckingEventHandler DeleteChecking
        {
            add { _DeleteChecking = (DeleteCheckingEventHandler)Delegate.Combine(_DeleteChecking, value); }
            remove { _DeleteChecking = (DeleteCheckingEventHandler)Delegate.Remove(_DeleteChecking, value); }
        }

        /// <summary>
        /// The parameter is the tab to close. With a bound list, the tab goes away only after its
        /// DataContext is removed from the source; with no bound list, the tab is removed from
        /// TabItems directly.
        /// </summary>
        [XmlIgnore()]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICommand CloseTabCommand
        {
            get
            {
                return new DelegateCommand<Cubic.Wizard.TabItem>(x =>
                {
                    if (ItemsSource != null && ItemsSource is System.Collections.IList)
                    {
                        // Keeps the last item when IsAllowRemoveAll is false. For example, a
                        // source of one item with IsAllowRemoveAll off removes nothing.
                        if (IsAllowRemoveAll || ItemsSource.Count() > 1)
                        {
                            // With several DeleteChecking subscribers, all of them share one
                            // CheckedInfo, so the value left by the last one invoked decides.
                            if (_DeleteChecking != null)
                            {
                                CheckedInfo check = new CheckedInfo();
                                _DeleteChecking(x, check);
                                if (check.Checked)
                                {
                                    (ItemsSource as System.Collections.IList).Remove(x.DataContext);
                                }
                            }
                            else
                            {
                                (ItemsSource as System.Collections.IList).Remove(x.DataContext);
                            }
                        }
                    }
                    else
                    {
                        TabItems.Remove(x);
                    }

                    // A tab control left without tabs removes itself from the nearest
                    // IDesignerTool ancestor.
                    if (TabItems.Count == 0)
                    {
                        IDesignerTool idt = ViewHelper.TryFindParentWPF<IDesignerTool>(this);
                        if (idt != null)
                        {
                            idt.RemoveComponent(this);
                        }
                    }

                    // Raised on every invocation, including those that removed nothing.
                    RaiseEvent(new RoutedEventArgs(ControlBase.XamlStringChangedEvent, this));
                });
            }
        }

        /// <summary>
        /// Starts a Move drag of the header's DXTabItem container. This happens only in the parent
        /// window's user DIY mode, and never from a header whose text is "+".
        /// </summary>
        [XmlIgnore()]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICommand DragCommand
        {
            get
            {
                // The sender must be a header Label whose Tag holds its TabItem; OnApplyTemplate
                // supplies it through HeaderLabel.
                return new DelegateCommand<object, MouseButtonEventArgs>((sender, e) =>
                {
                    Label l = sender as Label;
                    if (l == null)
                    {
                        return;
                    }
                    Cubic.Wizard.TabItem ti = l.Tag as Cubic.Wizard.TabItem;
                    if (ti != null && ti.Header != "+")
                    {
                        DXTabItem item = WinTabControl.ItemContainerGenerator.ContainerFromItem(ti) as DXTabItem;
                        WindowBase wb = this.FindParentWindowBase();
                        if (item != null && wb != null && wb.InUserDIY)
                        {
                            DragDrop.DoDragDrop(item, item, DragDropEffects.Move);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Reorders TabItems when a dragged DXTabItem is dropped on another tab's header. The tab
        /// being dragged is read from the container's Content.
        /// </summary>
        [XmlIgnore()]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICommand DropCommand
        {
            get
            {
                return new DelegateCommand<object, DragEventArgs>((sender, e) =>
                {
                    Label l = sender as Label;
                    if (l == null)
                    {
                        return;
                    }
                    DXTabItem tempItem = e.Data.GetData(typeof(DXTabItem)) as DXTabItem;
                    if (tempItem != null)
                    {
                        Cubic.Wizard.TabItem source = tempItem.Content as Cubic.Wizard.TabItem;
                        Cubic.Wizard.TabItem target = l.Tag as Cubic.Wizard.TabItem;
                        if (target != null && target.Header != "+")
                        {
                            int sourceIdx = TabItems.IndexOf(source);
                            int targetIdx = TabItems.IndexOf(target);
                            if (sourceIdx == targetIdx)
                            {
                                return;
                            }
                            // Inserts before removing, so the removal index is shifted when the
                            // insert came first. With [A,B,C,D], dragging A onto C inserts at 3,
                            // giving [A,B,C,A,D], then removes at 0, giving [B,C,A,D]. Dragging D
                            // onto B inserts at 1, giving [A,D,B,C,D], then removes at 4, giving
                            // [A,D,B,C].
                            TabItems.Insert(targetIdx > sourceIdx ? targetIdx + 1 : targetIdx, source);
                            TabItems.RemoveAt(targetIdx > sourceIdx ? sourceIdx : sourceIdx + 1);
                            WinTabControl.SelectedItem = source;

                        }
                    }
                });
            }
        }





        /// <summary>
        /// Backing field. The setter raises a change notification under the name TabCloseable, so
        /// listeners must use that name.
        /// </summary>
        private Visibility _TabCloseButtonVisibility;
        /// <summary>
        /// 隐藏数据项关闭按钮
        /// </summary>
        [XmlIgnore()]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Visibility TabCloseButtonVisibility
        {
            get { return _TabCloseButtonVisibility; }
            set {
                _TabCloseButtonVisibility = value;
                this.OnPropertyChanged("TabCloseable");
            }
        }






        /// <summary>
        /// When non-empty, it is the binding path on each tab's DataContext that feeds the header
        /// two-way. It defaults to an empty string, and then no header binding is made.
        /// </summary>
        public static readonly DependencyProperty HeaderPathProperty = DependencyProperty.Register(
            "HeaderPath", typeof(string), typeof(TabControl), new FrameworkPropertyMetadata(string.Empty,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public string HeaderPath
        {
            get { return (string)GetValue(HeaderPathProperty); }
            set { SetValue(HeaderPathProperty, value); }
        }


        private PropertyChangedHandler _HeaderPathChanged;
        public event PropertyChangedHandler HeaderPathChanged
        {
            add { ControlBase.CombineAction<PropertyChangedHandler>(ref _HeaderPathChanged, value); }
            remove { ControlBase.RemoveFromAction<PropertyChangedHandler>(ref _HeaderPathChanged, value); }
        }




        /// <summary>
        /// Each tab instantiates its own copy of this template as content, with the data item as
        /// DataContext.
        /// </summary>
        public static readonly DependencyProperty ItemContentTemplateProperty = DependencyProperty.Register(
            "ItemContentTemplate", typeof(DataTemplate), typeof(TabControl), new FrameworkPropertyMetadata(default(DataTemplate),
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public DataTemplate ItemContentTemplate
        {
            get { return (DataTemplate)GetValue(ItemContentTemplateProperty); }
            set { SetValue(ItemContentTemplateProperty, value); }
        }


        private PropertyChangedHandler _ItemContentTemplateChanged;
        public event PropertyChangedHandler ItemContentTemplateChanged
        {
            add { ControlBase.CombineAction<PropertyChangedHandler>(ref _ItemContentTemplateChanged, value); }
            remove { ControlBase.RemoveFromAction<PropertyChangedHandler>(ref _ItemContentTemplateChanged, value); }
        }



        /// <summary>
        /// 增加按鈕
        /// </summary>
        [XmlIgnore()]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsAllowNewTab { get; set; }

        /// <summary>
        /// Backing field. The setter raises a change notification under the name IsAllowCloseTab.
        /// </summary>
        private bool _IsAllowCloseTab;
        /// <summary>
        /// 删除按钮
        /// </summary>
        public bool IsAllowCloseTab
        {
            get { return _IsAllowCloseTab; }
            set { _IsAllowCloseTab = value;
                this.OnPropertyChanged("IsAllowCloseTab");
            }
        }

        /// <summary>
        /// 用户自己修改Tab名称
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore()]
        public bool IsAllowModifyHeaderName { get; set; }

        /// <summary>
        /// Invoked with each new TabItem created for an Add on the source, only when HeaderPath is
        /// set and after its header binding exists.
        /// </summary>
        private NamedHeader _NamedHeaderEvent;
        public delegate void NamedHeader(object sender);
        /// <summary>
        /// 用于自动改名字
        /// </summary>
        public event NamedHeader NamedHeaderEvent
        {
            add { _NamedHeaderEvent = (NamedHeader)Delegate.Combine(_NamedHeaderEvent, value); }
            remove { _NamedHeaderEvent = (NamedHeader)Delegate.Remove(_NamedHeaderEvent, value); }
        }

        /// <summary>
        /// DXTabControl控件
        /// </summary>
        private System.Windows.Controls.TabControl WinTabControl { get;set; }

        /// <summary>
        /// Points the default style key at this type, so its theme style and template, including
        /// the part named TabControl, are applied.
        /// </summary>
        static TabControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TabControl), new FrameworkPropertyMetadata(typeof(TabControl)));
        }

        /// <summary>
        /// TabItems must exist before any property-changed handler runs, because the rebuild and
        /// template handlers iterate it.
        /// </summary>
        public TabControl()
        {
            this.TabItems = new ObservableCollection<TabItem>();
            this.ItemsSourceChanged += new PropertyChangedHandler(TabControl_ItemsSourceChanged);
            this.HeaderPathChanged += new PropertyChangedHandler(TabControl_HeaderPathChanged);
            this.ItemContentTemplateChanged += new PropertyChangedHandler(TabControl_ItemContentTemplateChanged);
            this.TabItemHeaderContextMenuChanged += new PropertyChangedHandler(TabControl_TabItemHeaderContextMenuChanged);
        }

        /// <summary>
        /// Hooks Opened on the current context menu so each opening can retarget it. A menu that is
        /// replaced stays subscribed.
        /// </summary>
        void TabControl_TabItemHeaderContextMenuChanged()
        {
            if (this.TabItemHeaderContextMenu != null)
            {
                this.TabItemHeaderContextMenu.Opened += new RoutedEventHandler(TabItemHeaderContextMenu_Opened);
            }
        }

        /// <summary>
        /// On opening, the menu's DataContext becomes the clicked WPF TabItem's DataContext, and
        /// its Tag becomes the WPF TabControl that contains that tab. Nothing changes when the
        /// menu's placement target is not inside a TabItem.
        /// </summary>
        void TabItemHeaderContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.TabItem item = ViewHelper.TryFindParentWPF<System.Windows.Controls.TabItem>(this.TabItemHeaderContextMenu.PlacementTarget);
            if (item != null)
            {
                this.TabItemHeaderContextMenu.DataContext = item.DataContext;
                this.TabItemHeaderContextMenu.Tag = ViewHelper.TryFindParentWPF<System.Windows.Controls.TabControl>(item);
            }
        }

        /// <summary>
        /// LoadContent runs once per tab because one visual tree cannot be parented by two tabs. A
        /// null template sets each tab's content to null, and a root that is not a FrameworkElement
        /// gets no DataContext.
        /// </summary>
        void TabControl_ItemContentTemplateChanged()
        {
            foreach (TabItem item in this.TabItems)
            {
                DependencyObject obj = this.ItemContentTemplate == null ? null : this.ItemContentTemplate.LoadContent();
                if (obj is FrameworkElement)
                {
                    (obj as FrameworkElement).DataContext = item.DataContext;
                }
                item.Content.Content = obj;
            }
        }

        /// <summary>
        /// Rebinds every header to HeaderPath on its own data item. An empty path leaves the
        /// existing bindings in place.
        /// </summary>
        void TabControl_HeaderPathChanged()
        {
            if (!string.IsNullOrEmpty(this.HeaderPath))
            {
                foreach (TabItem item in this.TabItems)
                {
                    BindingOperations.SetBinding(item, TabItem.HeaderProperty,
                        new Binding(this.HeaderPath) { Source = item.DataContext, Mode = BindingMode.TwoWay });
                }
            }
        }

        /// <summary>
        /// The source currently subscribed to, kept so that its handler can be detached when
        /// ItemsSource is replaced.
        /// </summary>
        private System.Collections.Specialized.INotifyCollectionChanged _observedItemsSource;

        /// <summary>
        /// Rebuilds every tab from the new source. The CollectionChanged subscription of the
        /// previous source is removed before the new source is subscribed.
        /// </summary>
        void TabControl_ItemsSourceChanged()
        {
            if (_observedItemsSource != null)
            {
                _observedItemsSource.CollectionChanged -= ItemsSource_CollectionChanged;
                _observedItemsSource = null;
            }
            // Tabs are cleared even when the new source is null, so a null source leaves no tabs.
            this.TabItems.Clear();
            if (this.ItemsSource == null)
            {
                return;
            }

            if (this.ItemsSource is System.Collections.Specialized.INotifyCollectionChanged)
            {
                _observedItemsSource = this.ItemsSource as System.Collections.Specialized.INotifyCollectionChanged;
                (this.ItemsSource as System.Collections.Specialized.INotifyCollectionChanged).CollectionChanged += 
                    new System.Collections.Specialized.NotifyCollectionChangedEventHandler(ItemsSource_CollectionChanged);
            }

            // Builds one tab per item in source order. HeaderPath and the content template are
            // then applied to all of them together.
            foreach (object dataItem in this.ItemsSource)
            {
                TabItem item = new TabItem(this)
                {
                    Content = new Container(),
                    DataContext = dataItem,
                };
                this.TabItems.Add(item);
            }

            this.TabControl_HeaderPathChanged();
            this.TabControl_ItemContentTemplateChanged();

            // Selects the last tab when the source has items, otherwise index 0. It has no effect
            // before the template is applied.
            SelectTabItem();
        }


        /// <summary>
        /// Events from any collection other than the current ItemsSource are ignored.
        /// </summary>
        void ItemsSource_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (sender==this.ItemsSource)
            {
                if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
                {
                    // New tabs go to the source's own indices. For example, an Add of two items at
                    // NewStartingIndex 2 places their tabs at 2 and 3.
                    int index = e.NewStartingIndex;
                    foreach (object dataItem in e.NewItems)
                    {
                        TabItem item = new TabItem(this)
                        {
                            Content = new Container(),
                            DataContext = dataItem,
                        };
                        if (!string.IsNullOrEmpty(this.HeaderPath))
                        {
                            BindingOperations.SetBinding(item, TabItem.HeaderProperty,
                                new Binding(this.HeaderPath) { Source = item.DataContext, Mode = BindingMode.TwoWay });
                            if (this._NamedHeaderEvent != null)
                            {
                                this._NamedHeaderEvent(item);
                            }
                        }
                        // The same per-tab content instantiation as
                        // TabControl_ItemContentTemplateChanged, done inline for each added item.
                        DependencyObject obj = this.ItemContentTemplate == null ? null : this.ItemContentTemplate.LoadContent();
                        if (obj is FrameworkElement)
                        {
                            (obj as FrameworkElement).DataContext = item.DataContext;
                        }
                        item.Content.Content = obj;
                        this.TabItems.Insert(index++,item);
                    }
                }
                else if(e.Action== System.Collections.Specialized.NotifyCollectionChangedAction.Remove){

                    // When IsAllowRemoveAll is off and the removal emptied the source, the last
                    // tab is kept even though its data item is gone.
                    if (!IsAllowRemoveAll && ItemsSource.Count()<=0)
                    {
                        return;
                    }

                    // Starts at the removed range's first index, so the tab positions follow the
                    // source's positions.
                    int index=e.OldStartingIndex;

                    foreach (object dataItem in e.OldItems)
                    {
                        this.TabItems.RemoveAt(index++);

                    }
                }
                else
                {
                    // Reset, Replace and Move rebuild every tab from the source. As for Remove,
                    // an emptied source keeps the tabs while IsAllowRemoveAll is off.
                    if (IsAllowRemoveAll || ItemsSource.Count() > 0)
                        this.TabControl_ItemsSourceChanged();
                }
            }
        }

        /// <summary>
        /// Defaults to true. When false, CloseTab keeps the final source item, and
        /// CollectionChanged keeps tabs when the source becomes empty.
        /// </summary>
        public static readonly DependencyProperty IsAllowRemoveAllProperty = DependencyProperty.Register(
            "IsAllowRemoveAll", typeof(bool), typeof(TabControl), new FrameworkPropertyMetadata(true, 
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));



        public bool IsAllowRemoveAll
        {
            get { return (bool)GetValue(IsAllowRemoveAllProperty); }
            set { SetValue(IsAllowRemoveAllProperty, value); }
        }


        private PropertyChangedHandler _IsAllowRemoveAllChanged;
        public event PropertyChangedHandler IsAllowRemoveAllChanged
        {
            add { ControlBase.CombineAction<PropertyChangedHandler>(ref _IsAllowRemoveAllChanged, value); }
            remove { ControlBase.RemoveFromAction<PropertyChangedHandler>(ref _IsAllowRemoveAllChanged, value); }
        }


        /// <summary>
        /// The tab header Label (Tag: its TabItem) that holds element, or null.
        /// </summary>
        private static Label HeaderLabel(object element)
        {
            // Walks up through ViewHelper.GetParentObject from the hit element. The first Label
            // whose Tag is a TabItem is the header, so a hit on text inside the label still finds
            // it.
            for (DependencyObject d = element as DependencyObject; d != null; d = ViewHelper.GetParentObject(d))
            {
                Label label = d as Label;
                if (label != null && label.Tag is TabItem)
                    return label;
            }
            return null;
        }

        /// <summary>
        /// 部件的生成
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must contain a System.Windows.Controls.TabControl named TabControl,
            // because the next calls use it without a null check.
            this.WinTabControl = this.GetTemplateChild("TabControl") as System.Windows.Controls.TabControl;
            // Retried here so that a context menu set before the template existed gets its Opened
            // handler hooked.
            TabControl_TabItemHeaderContextMenuChanged();

            // Keeps SelectedTabItem, and through it SelectedItem, in step with the inner control's
            // selection.
            this.WinTabControl.SelectionChanged+=new SelectionChangedEventHandler(DXTabControl_SelectionChanged);
            // A header pressed is dragged (DragCommand), a header dropped on reorders (DropCommand).
            this.WinTabControl.AddHandler(PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler((s, e) =>
            {
                Label header = HeaderLabel(e.OriginalSource);
                if (header != null)
                    DragCommand.Execute(new object[] { header, e });
            }));
            // Added without handledEventsToo, so a drop that has already been handled below does
            // not reorder.
            this.WinTabControl.AddHandler(DropEvent, new DragEventHandler((s, e) =>
            {
                Label header = HeaderLabel(e.OriginalSource);
                if (header != null)
                    DropCommand.Execute(new object[] { header, e });
            }));

            // A template applied to an empty control gets one default tab, so there is always a
            // Container to design into.
            if (this.TabItems.Count == 0)
            {
                TabItem item = new TabItem(this) { Header = Localization.Wizard.DefaultTabItemHeader, Content = new Container(),
                };
                this.TabItems.Add(item);
             
                BindingOperations.SetBinding(item.Content, Container.HorizontalScrollableProperty, new Binding("HorizontalScrollable") { Source = this, Mode = BindingMode.OneWay });
                BindingOperations.SetBinding(item.Content, Container.VerticalScrollableProperty, new Binding("VerticalScrollable") { Source = this, Mode = BindingMode.OneWay });

                this.WinTabControl.SelectedItem = this.TabItems[0];
            }
            else
            {
                // Existing tabs, such as those built from ItemsSource, get their scroll bindings
                // here.
                foreach (TabItem item in this.TabItems)
                {
                    BindingOperations.SetBinding(item.Content, Container.HorizontalScrollableProperty, new Binding("HorizontalScrollable") { Source = this, Mode = BindingMode.OneWay });
                    BindingOperations.SetBinding(item.Content, Container.VerticalScrollableProperty, new Binding("VerticalScrollable") { Source = this, Mode = BindingMode.OneWay });
                }
            }
            SelectTabItem();

            // The method body is empty, so this call does nothing.
            AddNewTabButton();
        }

        void DXTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.SelectedTabItem = this.WinTabControl.SelectedItem as TabItem;
        }


        /// <summary>
        /// 增加新增选项卡按钮
        /// </summary>
        protected void AddNewTabButton()
        {
  
        }

        /// <summary>
        /// With a non-empty source, the last tab is selected. For example, three items give
        /// SelectedIndex 2; any other case gives index 0.
        /// </summary>
        void SelectTabItem()
        {
            if (this.WinTabControl == null)
            {
                return;
            }
            if (this.WinTabControl != null && this.ItemsSource != null && this.ItemsSource.Count() > 0)
            {
                this.WinTabControl.SelectedIndex = this.ItemsSource.Count() - 1;
            }
            else
            {
                this.WinTabControl.SelectedIndex = 0;
            }      
        }

        /// <summary>
        /// Resyncs the selection from WinTabControl first. If nothing is selected, a new tab whose
        /// Container has the default caption is added and used. It always returns true.
        /// </summary>
        public bool AppendComponent(object fe)
        {
            this.SelectedTabItem = this.WinTabControl.SelectedItem as TabItem;
            if (this.SelectedTabItem == null)
            {
                TabItem item = new TabItem(this) { Content = new Container { Caption = Localization.Wizard.DefaultTabItemHeader } };
                
                this.TabItems.Add(item);

                this.SelectedTabItem = item;
                AddNewTabButton();
            }
            // The component goes into the selected tab's Container, not onto the tab control
            // itself.
            this.SelectedTabItem.Content.AppendComponent(fe);
            return true;
        }

        /// <summary>
        /// Passing the selected tab's DXTabItem container removes that tab. Any other argument
        /// first clears the selected Container's content and returns; only when that Container is
        /// already empty does the call go on to remove the tab. It always returns true.
        /// </summary>
        public bool RemoveComponent(object fe)
        {
            this.SelectedTabItem = this.WinTabControl.SelectedItem as TabItem;
            if (this.SelectedTabItem == null)
            {
                return true;
            }
            else if (!(fe is DXTabItem) || (fe as DXTabItem).Content != this.SelectedTabItem)
            {
                if (this.SelectedTabItem.Content != null && this.SelectedTabItem.Content.Content != null)
                {
                    this.SelectedTabItem.Content.Content = null;
                    return true;
                }
            }

            this.TabItems.Remove(this.SelectedTabItem);

            // After a removal, the first remaining tab becomes SelectedTabItem, which only updates
            // SelectedItem and not WinTabControl's selection.
            this.SelectedTabItem = this.TabItems.Count > 0 ? this.TabItems[0] : null;

            // When no tab remains after removal, the whole control is removed from its designer
            // parent.
            if (this.TabItems.Count == 0)
            {
                IDesignerTool idt=ViewHelper.TryFindParentWPF<IDesignerTool>(this);
                if (idt != null)
                {
                    idt.RemoveComponent(this);
                }
            }
            return true;
        }

        public void Select()
        {

        }

        public void UnSelect()
        {
        }

        /// <summary>
        /// Returns the DXTabItem container of the selected tab, which is the object that
        /// RemoveComponent treats as a request to remove the whole tab.
        /// </summary>
        public object GetSelectedComponent()
        {
            this.SelectedTabItem = this.WinTabControl.SelectedItem as TabItem;
            if (this.SelectedTabItem == null)
            {
                return null;
            }
            return this.WinTabControl.ItemContainerGenerator.ContainerFromItem(this.SelectedTabItem) as DXTabItem;
        }

        /// <summary>
        /// 判断是否点击到标记选项卡
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public IInputElement InputTest(Point pos)
        {  
            // Hit-tests in WinTabControl coordinates, so pos must be relative to that inner
            // control.
            IInputElement obj = this.WinTabControl.InputHitTest(pos);
            if (obj == null)
            {
                return null;
            } 
            // When the hit lies inside a Grid named Header, the selected tab's container is
            // returned instead of the inner element, so a header click selects the tab rather than
            // a child.
            Grid tc = ViewHelper.TryFindParentWPF<Grid>(obj as DependencyObject);
            if (tc.Name=="Header")
            {//当点击属性改为标题名字
                this.SelectedTabItem = this.WinTabControl.SelectedItem as TabItem;
                if (this.SelectedTabItem != null)
                {
                    return this.WinTabControl.ItemContainerGenerator.ContainerFromItem(this.SelectedTabItem) as System.Windows.Controls.TabItem;
                }
                else
                {
                    return null;
                }              
            }
            return obj;
        }

        /// <summary>
        /// Yields the trigger scopes of every tab's Container in tab order. It is lazy, so it
        /// reflects TabItems at the time of enumeration.
        /// </summary>
        public override IEnumerable<ITriggerScope> EnumChildTriggerScopes()
        {
            foreach (var item in TabItems)
            {
                if (item.Content != null)
                {
                    foreach (var it in item.Content.EnumChildTriggerScopes())
                    {
                        yield return it;
                    }
                }
            }   
        }

        /// <summary>
        /// The menu shown on tab headers. Setting it triggers
        /// TabControl_TabItemHeaderContextMenuChanged through the constructor's subscription, which
        /// hooks Opened.
        /// </summary>
        public static readonly DependencyProperty TabItemHeaderContextMenuProperty = DependencyProperty.Register(
             "TabItemHeaderContextMenu", typeof(ContextMenu), typeof(TabControl), new FrameworkPropertyMetadata(default(ContextMenu),
             FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));



        public ContextMenu TabItemHeaderContextMenu
        {
            get { return (ContextMenu)GetValue(TabItemHeaderContextMenuProperty); }
            set { SetValue(TabItemHeaderContextMenuProperty, value); }
        }

        private PropertyChangedHandler _TabItemHeaderContextMenuChanged;
        public event PropertyChangedHandler TabItemHeaderContextMenuChanged
        {
            add { ControlBase.CombineAction<PropertyChangedHandler>(ref _TabItemHeaderContextMenuChanged, value); }
            remove { ControlBase.RemoveFromAction<PropertyChangedHandler>(ref _TabItemHeaderContextMenuChanged, value); }
        }




        #region IDesignerTool 成员


        /// <summary>
        /// Returns the selected tab's Container only once it is loaded, otherwise null.
        /// </summary>
        public IDesignerTool GetSelectItem()
        {
            if (this.SelectedTabItem != null)
            {
                if (this.SelectedTabItem.Content != null && this.SelectedTabItem.Content != null && this.SelectedTabItem.Content.IsLoaded)
                {
                    return this.SelectedTabItem.Content;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        #endregion

        /// <summary>
        /// 添加的过程中如果发现ConditionScope已经有了那条名字，应该怎么做
        /// </summary>
        public bool IsDefaultSelect
        {
            // A plain flag stored on the control; nothing in this control reads it.
            get;
            set;
        }
    }
}
