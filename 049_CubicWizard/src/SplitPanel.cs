/*
 * Hosts two Container regions in a templated Grid divided by a GridSplitter, and acts as a
 * designer tool in a layout editor. Its layout mode, both containers and both sizes are two-way,
 * journaled dependency properties marked for serialization. OnApplyTemplate must run first: it
 * looks up the named template parts (Root, RowColumn1, RowColumn2, Splitter) that the later hit
 * testing, size read-back and removal code rely on, and it creates any missing container. Removing
 * one container collapses the panel by putting the other container in its place in the parent.
 * Trigger scopes and the default selection are gathered from Container1 before Container2.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;

namespace Cubic.Wizard
{
    public class SplitPanel : ControlBase, IDesignerTool
    {
        /// <summary>
        /// 布局类型
        /// </summary>
        public static readonly DependencyProperty SplitModeProperty = DependencyProperty.Register("SplitMode", typeof(int), typeof(SplitPanel), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 布局类型
        /// </summary>
        [Serializable(true)]
        public int SplitMode
        {
            get { return (int)this.GetValue(SplitModeProperty); }
            set { this.SetValue(SplitModeProperty, value); }
        }
        private PropertyChangedHandler _SplitModeChanged;
        /// <summary>
        /// 布局类型改变后处理
        /// </summary>
        public event PropertyChangedHandler SplitModeChanged { add { _SplitModeChanged += value; } remove { _SplitModeChanged -= value; } }

        /// <summary>
        /// 左侧/上侧区域
        /// </summary>
        public static readonly DependencyProperty Container1Property = DependencyProperty.Register("Container1", typeof(Container), typeof(SplitPanel), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 左侧/上侧区域
        /// </summary>
        [Serializable(true)]
        public Container Container1
        {
            get { return (Container)this.GetValue(Container1Property); }
            set { this.SetValue(Container1Property, value); }
        }
        private PropertyChangedHandler _Container1Changed;
        /// <summary>
        /// 左侧/上侧区域改变后处理
        /// </summary>
        public event PropertyChangedHandler Container1Changed { add { _Container1Changed += value; } remove { _Container1Changed -= value; } }

        /// <summary>
        /// 右侧/下侧区域
        /// </summary>
        public static readonly DependencyProperty Container2Property = DependencyProperty.Register("Container2", typeof(Container), typeof(SplitPanel), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 右侧/下侧区域
        /// </summary>
        [Serializable(true)]
        public Container Container2
        {
            get { return (Container)this.GetValue(Container2Property); }
            set { this.SetValue(Container2Property, value); }
        }
        private PropertyChangedHandler _Container2Changed;
        /// <summary>
        /// 右侧/下侧区域改变后处理
        /// </summary>
        public event PropertyChangedHandler Container2Changed { add { _Container2Changed += value; } remove { _Container2Changed -= value; } }

        /// <summary>
        /// Star length with weight 50, used as the default by both Length1 and Length2. Equal
        /// weights split the space the two tracks share evenly: 50* and 50* over 600 pixels give
        /// 300 and 300.
        /// </summary>
        private static GridLength DefaultLength = (GridLength)new GridLengthConverter().ConvertFromString("50*");
        /// <summary>
        /// 左侧/上侧大小
        /// </summary>
        public static readonly DependencyProperty Length1Property = DependencyProperty.Register("Length1", typeof(GridLength), typeof(SplitPanel), new FrameworkPropertyMetadata(DefaultLength, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 左侧/上侧大小
        /// </summary>
        [Serializable(true)]
        public GridLength Length1
        {
            get { return (GridLength)this.GetValue(Length1Property); }
            set { this.SetValue(Length1Property, value); }
        }
        /// <summary>
        /// 右侧/下侧大小
        /// </summary>
        public static readonly DependencyProperty Length2Property = DependencyProperty.Register("Length2", typeof(GridLength), typeof(SplitPanel), new FrameworkPropertyMetadata(DefaultLength, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 右侧/下侧大小
        /// </summary>
        [Serializable(true)]
        public GridLength Length2
        {
            get { return (GridLength)this.GetValue(Length2Property); }
            set { this.SetValue(Length2Property, value); }
        }

        /// <summary>
        /// 包容器
        /// </summary>
        private Grid Root { get; set; }
        /// <summary>
        /// 左侧/上侧隔行隔列
        /// </summary>
        private object RowColumn1 { get; set; }
        /// <summary>
        /// 右侧/下侧隔行隔列
        /// </summary>
        private object RowColumn2 { get; set; }
        /// <summary>
        /// 分割线
        /// </summary>
        private GridSplitter Splitter { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        static SplitPanel()
        {
            // Points the default style key at SplitPanel, so the theme style for this type is
            // looked up rather than the base type's.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SplitPanel), new FrameworkPropertyMetadata(typeof(SplitPanel)));
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public SplitPanel()
        {
        }
        /// <summary>
        /// 应用模板
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Parts are looked up by name. Any part the template lacks stays null, and the null
            // checks here and in ShouldSerializeProperty allow for a missing RowColumn or
            // Splitter.
            this.Root = this.GetTemplateChild("Root") as Grid;
            // Kept as object because it is either a RowDefinition or a ColumnDefinition, depending
            // on the template. ShouldSerializeProperty tests which one it is.
            this.RowColumn1 = this.GetTemplateChild("RowColumn1");
            this.RowColumn2 = this.GetTemplateChild("RowColumn2");
            this.Splitter = this.GetTemplateChild("Splitter") as GridSplitter;
            if (this.Splitter != null)
            {
                this.Splitter.DragStarted += new System.Windows.Controls.Primitives.DragStartedEventHandler(Splitter_DragStarted);
            }
            // Containers get defaults only when none was set, so containers already assigned are
            // kept. Only a newly created first container is flagged IsDefaultSelect.
            if (this.Container1 == null)
            {
                this.Container1 = new Container { IsDefaultSelect = true };
            }
            if (this.Container2 == null)
            {
                this.Container2 = new Container();
            }
        }

        void Splitter_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            // Drag start only raises the XamlStringChangedEvent routed event from this panel. The
            // new sizes are not stored here; ShouldSerializeProperty reads them back from the
            // template definitions.
            this.RaiseEvent(new RoutedEventArgs(ControlBase.XamlStringChangedEvent, this));
        }

        /// <summary>
        /// 属性改变后是否序列化处理
        /// </summary>
        /// <param name="dp"></param>
        /// <returns></returns>
        protected override bool ShouldSerializeProperty(DependencyProperty dp)
        {
            //分割线拖动时进行一次处理
            if (dp.Name == "Length1" && this.RowColumn1 != null)
            {
                // A GridSplitter resizes the row or column definition, so the current size is
                // copied from the template part into Length1 before serialization. A RowDefinition
                // supplies its Height; otherwise the part is treated as a ColumnDefinition and its
                // Width is used.
                this.Length1 = this.RowColumn1 is RowDefinition ? (this.RowColumn1 as RowDefinition).Height : (this.RowColumn1 as ColumnDefinition).Width;
            }
            else if (dp.Name == "Length2" && this.RowColumn2 != null)
            {
                this.Length2 = this.RowColumn2 is RowDefinition ? (this.RowColumn2 as RowDefinition).Height : (this.RowColumn2 as ColumnDefinition).Width;
            }
            // The base decision is returned in every case. The length sync above is a side step
            // taken only for Length1 or Length2.
            return base.ShouldSerializeProperty(dp);
        }

        /// <summary>
        /// 添加组件
        /// </summary>
        /// <param name="fe">Component</param>
        /// <returns></returns>
        public bool AppendComponent(object fe)
        {
            // Returns false for every component, so nothing is appended directly to the panel
            // itself.
            return false;
        }

        /// <summary>
        /// 删除组件
        /// </summary>
        /// <param name="fe">Component</param>
        /// <returns>删除结果</returns>
        public bool RemoveComponent(object fe)
        {
            Container container = null;
            // Finds the sibling of the container being removed. The selected-component check only
            // decides which branch finds it, because the else branch below picks the same sibling.
            if (fe == this.Container1 && this.Container2.GetSelectedComponent() != null)
            {
                container = this.Container2;
            }
            else if (fe == this.Container2 && this.Container1.GetSelectedComponent() != null)
            {
                container = this.Container1;
            }
            if (container != null)
            {
                // The sibling is detached from Root first because a WPF element can have only one
                // logical parent, and it is about to be placed where this panel was.
                this.Root.Children.Remove(container);
                container.IsDefaultSelect = true;
            }
            else
            {
                // When the sibling has no selected component, it is still picked, detached from
                // Root and marked as default select.
                if (fe == this.Container1)
                {
                    container = this.Container2;
                }
                else if (fe == this.Container2)
                {
                    container = this.Container1;
                }
                if (container != null)
                {
                    this.Root.Children.Remove(container);
                    container.IsDefaultSelect = true;
                }
            }
            // Replaces this panel with the sibling in whatever kind of parent holds it: a Panel's
            // children, a ContentControl's content or a Decorator's child. With any other parent,
            // nothing is re-parented. For example, a SplitPanel inside a Border whose Container1
            // is removed leaves Container2 as the Border's Child.
            FrameworkElement parent = this.Parent as FrameworkElement;
            if (parent is Panel)
            {
                (parent as Panel).Children.Remove(this);
                (parent as Panel).Children.Add(container);
            }
            else if (parent is ContentControl)
            {
                (parent as ContentControl).Content = container;
            }
            else if (parent is Decorator)
            {
                (parent as Decorator).Child = container;
            }
            // Reports success whichever path was taken.
            return true;
        }

        /// <summary>
        /// 选中节点
        /// </summary>
        public void Select()
        {
        }
        /// <summary>
        /// 取消选中节点
        /// </summary>
        public void UnSelect()
        {
        }
        /// <summary>
        /// 返回选中的组件
        /// </summary>
        /// <returns></returns>
        public object GetSelectedComponent()
        {
            // The panel itself is never the selected component. Selection lives in its containers;
            // see GetSelectItem.
            return null;
        }

        /// <summary>
        /// 鼠标位置测试，用于响应鼠标事件
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public IInputElement InputTest(Point pos)
        {
            // Hit tests against the template's Root grid.
            IInputElement input = this.Root.InputHitTest(pos);
            // A hit on the splitter returns null, so callers see no input element there. Any other
            // result, including null for a miss, is passed through unchanged.
            if (input is GridSplitter)
            {
                return null;
            }
            return input;
        }

        /// <summary>
        /// 递归查询子节点中的容器
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<ITriggerScope> EnumChildTriggerScopes()
        {
            // Container1's scopes come first, then Container2's, and a null container contributes
            // nothing. The iterator is lazy, so the containers are read only when the caller
            // enumerates.
            if (this.Container1 != null)
            {
                foreach (ITriggerScope scope1 in this.Container1.EnumChildTriggerScopes())
                {
                    yield return scope1;
                }
            }
            if (this.Container2 != null)
            {
                foreach (ITriggerScope scope1 in this.Container2.EnumChildTriggerScopes())
                {
                    yield return scope1;
                }
            }
        }

        /// <summary>
        /// 返回默认选中的组件
        /// </summary>
        /// <returns></returns>
        public IDesignerTool GetSelectItem()
        {
            // Container1 wins when both containers have an item. GetSelectItem is called a second
            // time to return the value instead of being cached.
            if (this.Container1 != null && this.Container1.GetSelectItem() != null)
            {
                return this.Container1.GetSelectItem();
            }
            if (this.Container2 != null && this.Container2.GetSelectItem() != null)
            {
                return this.Container2.GetSelectItem();
            }
            // Null when neither container exists or neither has an item.
            return null;
        }


        /// <summary>
        /// 是否为默认选中
        /// </summary>
        public bool IsDefaultSelect { get; set; }
    }
}
