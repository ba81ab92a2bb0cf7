using System;
using System.Windows;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace FSArbitragingWindow
{
    /// <summary>
    /// 自动补单设置: the price strategies, withdraw intervals and auto-fill switches of the
    /// arbitrage config; saved when confirmed. Mode is the setting page the caller asks for.
    /// </summary>
    public class AutoFillSetting : WindowBase
    {
        public AutoFillSetting()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("AutoFillSetting.xaml", UriKind.Relative));
        }

        public int Mode { get; set; }

        public ArbitragingConfig Config
        {
            get { return GlobalInfo.Config; }
        }

        protected override void OnSure()
        {
            GlobalInfo.Config.Save();
            base.OnSure();
        }
    }
}
