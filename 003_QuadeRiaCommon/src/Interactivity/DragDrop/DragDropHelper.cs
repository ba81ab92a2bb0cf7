/*
 * Static helpers for drag-and-drop between ItemsControls. They find the item or container under a
 * point by hit-testing and walking visual parents, decide whether a drop falls in the first or
 * second half of a container along its panel's orientation, turn that into an insertion index, and
 * add or remove items. Edits go to the ItemsSource when one is set, to a non-generic IList
 * directly or to IList<T> through reflection, and to the Items collection otherwise. Items can't
 * be edited directly while an ItemsSource is in use. IsMousePointerAtTopOrBottom reports whether a
 * point lies in a 25-pixel strip at the top or bottom edge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace QuadeRia.Common.Interactivity.DragDrop
{
    public class DragDropHelper
    {
        public static bool HasVerticalOrientation(FrameworkElement itemContainer)
        {
            // Vertical is the default for a null container and for any panel that is neither a
            // StackPanel nor a WrapPanel, so a VirtualizingStackPanel, which doesn't derive from
            // StackPanel, counts as vertical whatever its Orientation.
            bool hasVerticalOrientation = true;
            if (itemContainer != null)
            {
                Panel parentItemsPanel = VisualTreeHelper.GetParent(itemContainer) as Panel;
                StackPanel stackPanel;
                if ((stackPanel = parentItemsPanel as StackPanel) != null)
                {
                    hasVerticalOrientation = (stackPanel.Orientation == Orientation.Vertical);
                }
                else
                {
                    WrapPanel wrapPanel;
                    if ((wrapPanel = parentItemsPanel as WrapPanel) != null)
                    {
                        hasVerticalOrientation = (wrapPanel.Orientation == Orientation.Vertical);
                    }
                }
            }
            return hasVerticalOrientation;
        }


        public static bool DoesItemExists(ItemsControl itemsControl, object item)
        {
            // The Count test short-circuits, so an empty control returns false without calling
            // Contains.
            return ((itemsControl.Items.Count > 0) && itemsControl.Items.Contains(item));
        }

        public static void AddItem(ItemsControl itemsControl, object item, int insertIndex)
        {
            if (itemsControl.ItemsSource != null)
            {
                //if we need to deal with the insertIndex beyond the range of IEnumerable type

                System.Collections.IList list = itemsControl.ItemsSource as System.Collections.IList;
                if (list != null)
                {
                    // An index past the end appends: with 3 items, insertIndex 3 or 7 both add at
                    // the end.
                    if (insertIndex > list.Count - 1)
                    {
                        list.Add(item);

                    }
                    else
                    {
                        list.Insert(insertIndex, item);

                    }

                }
                else
                {
                    // This branch handles sources that implement only IList<T>; Insert is found by
                    // name on the concrete type, and a source with neither interface is left
                    // unchanged.
                    Type sourceType = itemsControl.ItemsSource.GetType();
                    Type genericListInterface = sourceType.GetInterface("IList`1");
                    if (genericListInterface != null)
                    {
                        sourceType.GetMethod("Insert").Invoke(itemsControl.ItemsSource, new Object[] { insertIndex, item });
                    }

                }
            }
            else
            {
                // Items.Insert gets no clamping here, so the index must lie between 0 and
                // Items.Count.
                itemsControl.Items.Insert(insertIndex, item);
            }
        }

        public static void RemoveItem(ItemsControl itemsControl, object itemToRemove)
        {
            // A null item is ignored in both paths.
            if (itemToRemove != null)
            {
                if (itemsControl.ItemsSource != null)
                {
                    System.Collections.IList sourceList = itemsControl.ItemsSource as System.Collections.IList;
                    if (sourceList != null)
                    {
                        // IList.Remove takes the first equal occurrence.
                        sourceList.Remove(itemToRemove);
                    }
                    else
                    {
                        Type sourceType = itemsControl.ItemsSource.GetType();
                        if (sourceType.GetInterface("IList`1") != null)
                        {
                            sourceType.GetMethod("Remove").Invoke(itemsControl.ItemsSource, new Object[] { itemToRemove });
                        }
                    }
                    // Returning here keeps the Items path from running once an ItemsSource is set.
                    return;
                }
                // Without an ItemsSource, the item's index is found and the index overload does
                // the removal.
                int index = itemsControl.Items.IndexOf(itemToRemove);
                if (index != -1)
                {
                    RemoveItem(itemsControl, index);
                }
            }
        }

        public static void RemoveItem(ItemsControl itemsControl, int removeIndex)
        {
            // -1, the not-found result of IndexOf, and indices at or past Items.Count do nothing.
            if ((removeIndex != -1) && (removeIndex < itemsControl.Items.Count))
            {
                if (itemsControl.ItemsSource != null)
                {
                    System.Collections.IList list = itemsControl.ItemsSource as System.Collections.IList;
                    if (list != null)
                    {
                        list.RemoveAt(removeIndex);

                    }
                    else
                    {
                        Type sourceType = itemsControl.ItemsSource.GetType();
                        Type genericListInterface = sourceType.GetInterface("IList`1");
                        if (genericListInterface != null)
                        {
                            // Reflection reaches RemoveAt on sources that implement IList<T> but
                            // not IList.
                            sourceType.GetMethod("RemoveAt").Invoke(itemsControl.ItemsSource, new Object[] { removeIndex });
                        }
                    }
                }
                else
                {
                    itemsControl.Items.RemoveAt(removeIndex);
                }
            }
        }
        public static object GetDataObjectFromItemsControl(ItemsControl itemsControl, Point p)
        {
            // Walk up the element tree to the list control level.
            for (UIElement element = itemsControl.InputHitTest(p) as UIElement; element != null; element = VisualTreeHelper.GetParent(element) as UIElement)
            {
                // Reaching the control itself means the point is over something other than an
                // item, such as padding or empty space.
                if (element == itemsControl)
                {
                    return null;
                }

                // ItemFromContainer returns UnsetValue for elements that aren't item containers,
                // so the walk keeps climbing from inner template parts to their container.
                Object item = itemsControl.ItemContainerGenerator.ItemFromContainer(element);
                if (item != DependencyProperty.UnsetValue)
                {
                    // We found the element that has the Data Context associated with it.
                    return item;
                }
            }

            // The data item could not be found.
            return null;
        }

        public static UIElement GetItemContainerFromPoint(ItemsControl itemsControl, Point p)
        {
            // Walk up the element tree to the list control level.
            for (UIElement element = itemsControl.InputHitTest(p) as UIElement; element != null; element = VisualTreeHelper.GetParent(element) as UIElement)
            {
                if (element == itemsControl)
                {
                    return null;
                }

                // Same walk as GetDataObjectFromItemsControl, but returns the container element
                // instead of its data item.
                Object item = itemsControl.ItemContainerGenerator.ItemFromContainer(element);
                if (item != DependencyProperty.UnsetValue)
                {
                    // We found the element that has the Data Context associated with it.
                    return element;
                }
            }

            // The data item could not be found.
            return null;
        }

        public static UIElement GetItemContainerFromItemsControl(ItemsControl itemsControl)
        {
            UIElement item = null;
            if (itemsControl != null)
            {
                if (itemsControl.Items.Count > 0)
                {
                    // The first container is used; ContainerFromIndex gives null when it hasn't
                    // been generated yet.
                    item = itemsControl.ItemContainerGenerator.ContainerFromIndex(0) as UIElement;
                }
                else
                {
                    // An empty control stands in for its own item container.
                    item = itemsControl;
                }
            }

            return item;
        }

        public static Boolean IsPointInTopHalf(ItemsControl itemsControl, DragEventArgs e)
        {
            // Callers must have found a container at this point; FindInsertionIndex calls this
            // only after GetItemContainerFromPoint returns one.
            FrameworkElement itemContainer = GetItemContainerFromPoint(itemsControl, e.GetPosition(itemsControl)) as FrameworkElement;
            Point relativeDropPosition = e.GetPosition(itemContainer);

            if (HasVerticalOrientation(itemContainer))
            {
                // For a container 30 high, a drop at Y 12 returns true and at Y 20 false.
                return (relativeDropPosition.Y < (itemContainer.ActualHeight / 2));
            }
            else
            {
                // In a horizontal panel the "top" half is the left half, compared on X.
                return (relativeDropPosition.X < (itemContainer.ActualWidth / 2));
            }
        }

        public static Boolean? IsMousePointerAtTopOrBottom(ItemsControl itemsControl, Point pt)
        {
            // pt must be relative to itemsControl; both bounds are exclusive, so Y = 0 exactly
            // returns null. If the control is under 50 high the strips overlap and the top test
            // wins.
            if (pt.Y > 0 && pt.Y < 25)
                return true;

            else if (pt.Y > (itemsControl.ActualHeight - 25) && pt.Y < itemsControl.ActualHeight)
                return false;

            return null;
        }

        public static ScrollViewer FindScrollViewer(ItemsControl itemsControl)
        {
            UIElement obj = itemsControl;
            // Only the first child at each level is followed, so a ScrollViewer in a later branch
            // isn't found; a leaf or a non-UIElement child ends the search with null.
            while(obj != null)
            {
                if(VisualTreeHelper.GetChildrenCount(obj)==0)
                {
                    obj = null;
                }
                else
                {
                    obj = VisualTreeHelper.GetChild(obj, 0) as UIElement;
                    if(obj != null && obj is ScrollViewer)
                        return obj as ScrollViewer;
                }
            }
            return null;
        }

        public static int FindInsertionIndex(ItemsControl itemsControl, DragEventArgs e)
        {
            UIElement itemContainer = GetItemContainerFromPoint(itemsControl, e.GetPosition(itemsControl));

            if (itemContainer != null)
            {
                // IndexFromContainer gives the item's position in Items.
                int insertionIndex = itemsControl.ItemContainerGenerator.IndexFromContainer(itemContainer);

                if (IsPointInTopHalf(itemsControl, e))
                {
                    return insertionIndex;
                }
                else
                {
                    // A drop in the lower half of item 3 returns 4, inserting after it.
                    return (insertionIndex + 1);
                }
            }
            else
            {
                // When nothing lies under the pointer, the drop goes at the end, but before the
                // new-item placeholder that sits last: 5 items including it give 4.
                if (itemsControl.Items.Contains(CollectionView.NewItemPlaceholder))
                {
                    return (itemsControl.Items.Count - 1);
                }
                else
                {
                    return itemsControl.Items.Count;
                }
            }
        }
    }
}
