/*
 * A WPF window built on WindowBase that loads its layout from a XAML resource when constructed and
 * exposes one bindable account identifier, InternalAcctId. Its lifecycle overrides only forward to
 * the base class.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using QuadeRia.Common.Helpers;

using Cubic.Wizard;

namespace Cubic.AssetReportWindow.Components
{
    /// <summary>
    /// SyncAccountMessage.xaml ?逆??
    /// </summary>
    public class SyncAccountMessage : Cubic.Wizard.WindowBase
    {
        #region 鞈?靘?閰?
        /// <summary>
        /// Defaults to 0L and binds two-way by default, so a binding that sets no Mode writes
        /// changes back to its source; every change goes through
        /// ControlBase.DefaultPropertyChangedCallback.
        /// </summary>
        public static readonly DependencyProperty InternalAcctIdProperty = DependencyProperty.Register(
            "InternalAcctId",
            typeof(long),
            typeof(SyncAccountMessage),
            new FrameworkPropertyMetadata(
                0L,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback
                )
            );

        public long InternalAcctId
        {
            // The value lives in the dependency property system, so bindings and styles set it
            // without calling this setter.
            get { return (long)GetValue(InternalAcctIdProperty); }
            set { SetValue(InternalAcctIdProperty, value); }
        }
        #endregion

        #region 撅斤??0-3
        /// <summary>
        /// 圾??隞歹??
        /// </summary>
        public SyncAccountMessage() 
        {
            // Loads the markup through a relative URI instead of a generated InitializeComponent,
            // so the XAML is loaded and ready once the constructor returns.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("Components\\SyncAccountMessage.xaml", UriKind.Relative));
        }
        /// <summary>
        /// 閰脰??砍???
        /// </summary>
        protected override void OnLoaded()
        {
            // This override and the next two add no behaviour of their own.
            base.OnLoaded();
        }

        /// <summary>
        /// 蝚砌?銵??郊?瑟???
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
        }

        /// <summary>
        /// ???臭誑?改?
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
        }
        #endregion
    }
}
