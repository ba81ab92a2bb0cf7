/*
 * Window for risk details. Its layout comes from a XAML file loaded at construction, and its
 * RiskCode value is held in a dependency property.
 */
using System;
using System.Windows;
using System.Xml.Serialization;

using Wizard = Cubic.Wizard;
using System.Windows.Controls;
using System.Windows.Threading;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Database;
using Cubic.GlobalInfo;
using QuadeRia.Common.Helpers;

namespace Cubic.CommonComponents.RiskPrompt
{
    /// <summary>
    /// RiskPromptDetail.xaml 的交互逻辑
    /// </summary>
    public partial class RiskPromptDetail : WindowBase
    {
        public RiskPromptDetail()
            : base()
        {
            // The XAML is loaded by a relative URI at runtime, so this path must match where the
            // file is placed.
            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri(@"RiskPrompt\RiskPromptDetail.xaml", UriKind.Relative));
        }

        #region 代码&数据
        /// <summary>
        /// The property binds two-way by default, is journaled and uses the shared ControlBase
        /// change callback.
        /// </summary>
        public static readonly DependencyProperty RiskCodeProperty =
DependencyProperty.Register("RiskCode", typeof(string), typeof(RiskPromptDetail), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public string RiskCode
        {
            get { return (string)GetValue(RiskCodeProperty); }
            set { SetValue(RiskCodeProperty, value); }
        }
        public event PropertyChangedHandler RiskCodeChanged;



        #endregion

        }
}
