using System;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows;
using QuadeRia.Common.Helpers;

namespace Cubic.Wizard
{
    /// <summary>
    /// 说明：资源图片路径
    /// 描述：设置给定的元素为源图片 ResourceImagePath
    /// </summary>
    public static class Helper
    {
        #region 属性定义

        /// <summary>
        /// DependencyProperty	
        /// </summary>
        public static readonly DependencyProperty ResourceImagePathProperty =
            DependencyProperty.RegisterAttached("ResourceImagePath",
                typeof(string), typeof(Helper),
                new PropertyMetadata(string.Empty, OnResourceImagePathChanged));

        /// <summary>
        /// Gets the specified element.
        /// </summary>
        /// <param name="d">The object on which to set the attached property.</param>
        /// <returns>
        /// The property's value.
        /// </returns>
        public static string GetResourceImagePath(DependencyObject d)
        {
            // The default value is string.Empty, so an element with no path set returns an empty
            // string, not null.
            return (string)d.GetValue(ResourceImagePathProperty);
        }

        /// <summary>
        /// Sets the specified element.
        /// </summary>
        /// <param name="d">The object to which to write the attached property.</param>
        /// <param name="v">The object containing the required image path.</param>
        public static void SetResourceImagePath(DependencyObject d, string v)
        {
            d.SetValue(ResourceImagePathProperty, v);
        }

        #endregion

        #region 事件

        /// <summary>
        /// Handles the <see cref="E:ResourceImagePathChanged" /> event.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="args">
        /// The <see cref="DependencyPropertyChangedEventArgs"/> 
        /// instance containing the event data.
        /// </param>
        private static void OnResourceImagePathChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            // Any element type other than the three handled below is left unchanged.
            if (d == null) { return; }

            //  元素的初始绑定
            if (d is ImageBrush)
            {
                ImageBrush brush = d as ImageBrush;
                // The brush is given a new image each time the path changes, so it follows later
                // changes too.
                brush.ImageSource = XamlHelper.GetRelativeImageFromUri(args.NewValue as string);
            }
            else if (d is System.Windows.Media.Imaging.BitmapImage)
            {
                System.Windows.Media.Imaging.BitmapImage bitmap = d as System.Windows.Media.Imaging.BitmapImage;
                // This branch builds the URI as UriKind.Absolute, while the image branches leave
                // the kind to XamlHelper.
                bitmap.UriSource = XamlHelper.GetRelativeUri(args.NewValue as string, UriKind.Absolute);
            }
            else if (d is Image)
            {
                Image image = d as Image;
                // Same conversion as the brush branch; only the target property differs.
                image.Source = XamlHelper.GetRelativeImageFromUri(args.NewValue as string);
            }
        }

        #endregion

        #region 辅助方法

        /// <summary>
        /// 将 URL 转换成Uri 对象
        /// </summary>
        /// <param name="partUri">the URL</param>
        /// <param name="kind">URI 类型</param>
        /// <returns>the Uri</returns>
        public static Uri GetRelativeUri(string partUri, UriKind kind)
        {
            return XamlHelper.GetRelativeUri(partUri, kind);
        }

        /// <summary>
        /// 将资源文件的相对URL 转换为绝对URL，给资源字典的 Source 赋值
        /// </summary>
        /// <param name="obj">资源字典对象</param>
        /// <param name="value">绝对URL 字符串</param>
        public static void SetResourceDictionarySource(ResourceDictionary obj, string value)
        {
            // Passes UriKind.Relative, unlike the BitmapImage branch. Setting Source makes the
            // dictionary load its content at once.
            obj.Source = GetRelativeUri(value, UriKind.Relative);
        }

        #endregion
    }
}
