/*
 * A dialog that reads a batch count from a text box. Confirming parses the count into Count and
 * reports success through DialogResult, and cancelling reports failure. The window loads its
 * markup when it is constructed.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using QuadeRia.Common;
using QuadeRia.Common.Helpers;

namespace Cubic.AuthcodeManagement
{
    /// <summary>
    /// BatchModify.xaml 的交互逻辑
    /// </summary>
    public partial class BatchModify : Cubic.Wizard.WindowBase
    {
        public BatchModify()
        {
            // The XAML is loaded by relative URI here, so TbCount and the click handlers exist
            // only after this call.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("BatchModify.xaml", UriKind.Relative));
        }
        /// <summary>
        /// 有效截至日期
        /// </summary>
        public DateTime ExpireDate { set; get; }

        private int _count;
        /// <summary>
        /// 生成账户数量
        /// </summary>
        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }

        /// <summary>
        /// 确认
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SureClick(object sender, RoutedEventArgs e)
        {
            base.DialogResult = true;
            // TryParse writes straight into the backing field. On non-numeric text such as "abc"
            // it leaves Count at 0 and turns the result to false, so callers must check
            // DialogResult before using Count.
            if (!int.TryParse(this.TbCount.Text,out _count))
                base.DialogResult = false;
            base.Close();
        }
        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelClick(object sender, RoutedEventArgs e)
        {
            base.DialogResult = false;
            base.Close();
        }
    }
}
