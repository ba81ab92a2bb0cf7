// Stand-in for Accordion of the WPF Toolkit (System.Windows.Controls.Layout.Toolkit, not served):
// an items control whose items are expanders, of which one or more are expanded as SelectionMode
// allows; SelectedIndex is the (first) expanded item, -1 for none (025, 041, 043, 044).
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace System.Windows.Controls
{
    public enum AccordionSelectionMode
    {
        One,
        OneOrMore,
        ZeroOrOne,
        ZeroOrMore
    }

    /// <summary>
    /// Only SelectedIndex is kept; the WPF Toolkit's SelectedItem, SelectedItems and
    /// SelectedIndices are absent. In the multi-item modes, the other expanded items are held only
    /// in their containers' IsExpanded.
    /// </summary>
    public class Accordion : ItemsControl
    {
        public static readonly DependencyProperty SelectionModeProperty =
            DependencyProperty.Register("SelectionMode", typeof(AccordionSelectionMode), typeof(Accordion),
                new PropertyMetadata(AccordionSelectionMode.One, OnSelectionModeChanged));
        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int), typeof(Accordion),
                new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedIndexChanged, CoerceSelectedIndex));
        public static readonly DependencyProperty ContentTemplateProperty =
            DependencyProperty.Register("ContentTemplate", typeof(DataTemplate), typeof(Accordion));

        private bool _updating;

        public AccordionSelectionMode SelectionMode
        {
            get { return (AccordionSelectionMode)GetValue(SelectionModeProperty); }
            set { SetValue(SelectionModeProperty, value); }
        }

        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        /// <summary>Template of an item's content; ItemTemplate is that of its header.</summary>
        public DataTemplate ContentTemplate
        {
            get { return (DataTemplate)GetValue(ContentTemplateProperty); }
            set { SetValue(ContentTemplateProperty, value); }
        }

        private bool RequiresSelection
        {
            get { return SelectionMode == AccordionSelectionMode.One || SelectionMode == AccordionSelectionMode.OneOrMore; }
        }

        private bool IsSingle
        {
            get { return SelectionMode == AccordionSelectionMode.One || SelectionMode == AccordionSelectionMode.ZeroOrOne; }
        }

        private static void OnSelectionModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var accordion = (Accordion)d;
            accordion.CoerceValue(SelectedIndexProperty);
            accordion.UpdateItems();
        }

        private static void OnSelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Accordion)d).UpdateItems();
        }

        private static object CoerceSelectedIndex(DependencyObject d, object value)
        {
            var accordion = (Accordion)d;
            int index = (int)value;
            if (index >= accordion.Items.Count)
            {
                index = -1;
            }
            if (index < 0 && accordion.RequiresSelection && accordion.Items.Count > 0)
            {
                index = 0;
            }
            return index;
        }

        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            CoerceValue(SelectedIndexProperty);
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new AccordionItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is AccordionItem;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            var container = (AccordionItem)element;
            if (ContentTemplate != null)
            {
                container.ContentTemplate = ContentTemplate;
            }
            container.Owner = this;
            _updating = true;
            // A container prepared again, for instance after its item is re-added, opens only if
            // it is the selected one. In the multi-item modes it therefore loses an earlier
            // expanded state that the WPF Toolkit would keep in SelectedIndices.
            container.IsExpanded = ItemContainerGenerator.IndexFromContainer(container) == SelectedIndex;
            _updating = false;
        }

        /// <summary>Expands the selected item; in the single modes, or with no selection, collapses the rest.</summary>
        private void UpdateItems()
        {
            _updating = true;
            for (int i = 0; i < Items.Count; i++)
            {
                var container = ItemContainerGenerator.ContainerFromIndex(i) as AccordionItem;
                if (container == null)
                {
                    continue;
                }
                if (i == SelectedIndex)
                {
                    container.IsExpanded = true;
                }
                else if (IsSingle || SelectedIndex < 0)
                {
                    container.IsExpanded = false;
                }
            }
            _updating = false;
        }

        internal void OnItemExpandedChanged(AccordionItem item)
        {
            if (_updating)
            {
                return;
            }
            int index = ItemContainerGenerator.IndexFromContainer(item);
            if (item.IsExpanded)
            {
                SelectedIndex = index;
                UpdateItems();
                return;
            }
            var expanded = Enumerable.Range(0, Items.Count).Where(i =>
            {
                var container = ItemContainerGenerator.ContainerFromIndex(i) as AccordionItem;
                return container != null && container.IsExpanded;
            }).ToList();
            if (expanded.Count == 0 && RequiresSelection)
            {
                // The last expanded item stays open where the mode requires a selection.
                _updating = true;
                item.IsExpanded = true;
                _updating = false;
            }
            else if (index == SelectedIndex)
            {
                SelectedIndex = expanded.Count > 0 ? expanded[0] : -1;
            }
        }
    }

    /// <summary>
    /// An Expander here, so it takes Expander's template and IsExpanded. The WPF Toolkit's
    /// AccordionItem is a HeaderedContentControl with its own template, IsSelected and expand
    /// animation.
    /// </summary>
    public class AccordionItem : Expander
    {
        internal Accordion Owner { get; set; }

        protected override void OnExpanded()
        {
            base.OnExpanded();
            if (Owner != null)
            {
                Owner.OnItemExpandedChanged(this);
            }
        }

        protected override void OnCollapsed()
        {
            base.OnCollapsed();
            if (Owner != null)
            {
                Owner.OnItemExpandedChanged(this);
            }
        }
    }
}
