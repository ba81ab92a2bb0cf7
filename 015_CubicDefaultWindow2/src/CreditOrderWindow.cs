/*
 * Turns a quote click or a credit order type into a CreditSimpleOrder parameter string and routes
 * it to an order window. Both Show overloads build the string and call Open. When asked, Open
 * first reuses a CSimpleOrder component in the caller's parent window by replacing its Parameters;
 * otherwise it creates the menu's window. MyConfig is read from the user config on first use and
 * kept in a static field afterwards.
 */
using Cubic.Business;
using Cubic.Config;
using Cubic.Config.User;
using Cubic.GlobalInfo;
using Cubic.Wizard;

namespace Cubic.DefaultWindow2
{
    /// <summary>
    /// 从首页的信用区打开信用普通委托（菜单 CreditSimpleOrder），如 010 OrderWindow 之于股票普通委托：
    /// 参数为 CreditSimpleOrder 读的 "代码|买卖|价格|订单类型明细"；在窗口中找到 CSimpleOrder 组件则只换其参数，
    /// 否则新开一个（同 010 SellPositionOrderWindow 的 ShowCreditOrderWindow）。
    /// </summary>
    internal static class CreditOrderWindow
    {
        private static SaleCategory MyConfig;

        /// <summary>点价下单：买卖取用户对买、卖、成交区的设置（同 OrderWindow）。</summary>
        public static void Show(string symbolid, double price, bool isfindinwindow, BSArea bsarea, WindowBase win)
        {
            // Read only on the first call; every later call reuses the cached node.
            if (MyConfig == null)
            {
                ConfigTool.GetNodeInUserConfig<SaleCategory>(out MyConfig);
            }
            // Example: a click in the sell area on 600000 at 10.5 with SellAreaCategory 'S' gives
            // "600000|S|10.5".
            char area = bsarea == BSArea.BuyArea ? MyConfig.BuyAreaCategory :
                        bsarea == BSArea.SellArea ? MyConfig.SellAreaCategory : MyConfig.KnockAreaCategory;
            Open(string.Format("{0}|{1}|{2}", symbolid, area, price), isfindinwindow, win);
        }

        /// <summary>融资买入（'B' 明细 "1"）、融券卖出（'S' 明细 "2"）、担保品买入（'B'），与 DefaultWindow 的 UpdateCreditTab 相同。</summary>
        public static void Show(string symbolid, CreditStockOrderType type, bool isfindinwindow, WindowBase win)
        {
            // The empty third part leaves the price unset while keeping the detail in fourth
            // place: Cash on 600000 gives "600000|B||1". Any other type sends only code and side.
            string param = type == CreditStockOrderType.Cash ? string.Format("{0}|B||1", symbolid) :
                           type == CreditStockOrderType.Share ? string.Format("{0}|S||2", symbolid) :
                           string.Format("{0}|B", symbolid);
            Open(param, isfindinwindow, win);
        }

        private static void Open(string parameters, bool isfindinwindow, WindowBase win)
        {
            WindowBase wb = null;
            if (isfindinwindow && win != null)
            {
                // Only a component found in the caller's parent window is reused; when none is
                // found, or searching is off, a new window is created below.
                wb = win.FindParentWindowBase().GetComponentByFuncCode("CSimpleOrder");
                if (wb != null)
                {
                    wb.Parameters = parameters;
                    return;
                }
            }
            // If the creator returns null, nothing is shown and no error is raised.
            wb = WindowManager.WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.CreditSimpleOrder, parameters, false);
            if (wb != null)
            {
                wb.Show(win);
            }
        }
    }
}
