/*
 * Declares an inheritable, two-way-by-default attached bool property that flows down the element
 * tree, exposed through string-typed get and set accessors that convert to and from bool.
 */
using System;
using System.Windows;

namespace FSArbitragingWindow
{
    /// <summary>
    /// 刷新GridViewDataColumnStyle的显示
    /// 刷新同一GV下所有GVDCS的值
    /// 避免重绘不必要的单元格
    /// </summary>
    public class ThemeHelper : DependencyObject
    {
        public static readonly DependencyProperty SelectedFlagProperty = DependencyProperty.RegisterAttached(
            "SelectedFlag", typeof(bool),
            typeof(ThemeHelper),
            new FrameworkPropertyMetadata(false,
            FrameworkPropertyMetadataOptions.Inherits | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        public static string GetSelectedFlag(DependencyObject d)
        {
            return Convert.ToString(d.GetValue(SelectedFlagProperty));
        }

        /// <summary>
        /// Convert.ToBoolean accepts "True" or "False" in any case, maps null to false and throws
        /// FormatException otherwise. The getter returns "True" or "False".
        /// </summary>
        public static void SetSelectedFlag(DependencyObject d, string value)
        {
            d.SetValue(SelectedFlagProperty, Convert.ToBoolean(value));
        }

    }
}
