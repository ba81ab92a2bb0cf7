/*
 * Defines two string attached properties, AllowedTriggers and DeniedTriggers, and a tree walk that
 * finds the nearest ancestor acting as a trigger boundary. Unlike ThemeHelper's flags these are
 * not inherited, so a value belongs only to the element it is set on. The null-tolerant accessors
 * let TryFindTriggerParent test any ancestor.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;

namespace Cubic.Wizard
{
    public class TriggerDoor : DependencyObject
    {
        public static readonly DependencyProperty AllowedTriggersProperty =
            DependencyProperty.RegisterAttached("AllowedTriggers",
                                                typeof(String),
                                                typeof(TriggerDoor),
                                                new FrameworkPropertyMetadata(String.Empty));
        /// <summary>
        /// A null d gives String.Empty, the same as the registered default.
        /// </summary>
        public static String GetAllowedTriggers(DependencyObject d)
        {
            if (d == null)
            {
                return String.Empty;
            }
            return (String)d.GetValue(AllowedTriggersProperty);
        }
        /// <summary>
        /// A null d is ignored without error.
        /// </summary>
        public static void SetAllowedTriggers(DependencyObject d, String value)
        {
            if (d == null)
            {
                return;
            }
            d.SetValue(AllowedTriggersProperty, value);
        }


        public static readonly DependencyProperty DeniedTriggersProperty =
            DependencyProperty.RegisterAttached("DeniedTriggers",
                                                typeof(String),
                                                typeof(TriggerDoor),
                                                new FrameworkPropertyMetadata(String.Empty));
        public static String GetDeniedTriggers(DependencyObject d)
        {
            if (d == null)
            {
                return String.Empty;
            }
            return (String)d.GetValue(DeniedTriggersProperty);
        }
        public static void SetDeniedTriggers(DependencyObject d, String value)
        {
            if (d == null)
            {
                return;
            }
            d.SetValue(DeniedTriggersProperty, value);
        }

        /// <summary>
        /// Starts at child's parent, never child itself, and climbs one level per recursive call
        /// until an ITriggerScope or an element with either trigger string set; returns null at the
        /// top of the tree.
        /// </summary>
        public static DependencyObject TryFindTriggerParent(DependencyObject child)
        {
            DependencyObject parent = ViewHelper.GetParentObject(child);
            // Fallback for a Grid the helper gives no parent for: its Parent property is tried
            // instead; other types get no fallback.
            if (parent == null && child is Grid)
            {
                parent = (child as Grid).Parent;
            }
            if (parent == null)
            {
                return null;
            }
            // An ITriggerScope ends the walk even when both trigger strings on it are empty.
            if (parent is ITriggerScope)
            {
                return parent;
            }

            //如果有限制的属性值，则返回
            if (String.IsNullOrEmpty(GetAllowedTriggers(parent)) == false
                || String.IsNullOrEmpty(GetDeniedTriggers(parent)) == false)
            {
                return parent;
            }

            return TryFindTriggerParent(parent);
        }
    }
}
