using System;
using System.Windows;
using Cubic.GlobalInfo;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace Cubic.IndexBaseQuotationWindow
{
    /// <summary>
    /// 指数成交明细 (key MKTIndexDetail): the ticks of the index passed as Parameters by
    /// IndexTendencyView, else of the default index.
    /// </summary>
    public class IndexKnockDetailWindow : WindowBase
    {
        public IndexKnockDetailWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("IndexKnockDetailWindow.xaml", UriKind.Relative));
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            Trigger("SymbolID", string.IsNullOrEmpty(Parameters) ? GlobalContext.DefaultIndexCode : Parameters, false);
        }
    }
}
