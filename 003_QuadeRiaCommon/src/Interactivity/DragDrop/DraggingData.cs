/*
 * Pairs an ItemsControl with an arbitrary data object, as plain settable properties.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace QuadeRia.Common.Interactivity.DragDrop
{
    public class DraggingData
    {
        public ItemsControl SourceItemsControl { get; set; }

        public Object Data { get; set; }
    }
}
