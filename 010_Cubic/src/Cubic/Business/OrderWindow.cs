/*
 * Routes a request to open an order entry window for a symbol to the stock, transfer, futures or
 * options order window. A second class does the same for "A6" symbols on the stock order window.
 * Each entry point looks the symbol up in the quotation center, returns silently when it is
 * unknown, rejects unsupported kinds with a message box, and builds a delimited parameter string.
 * The private helpers either reuse an order component inside the caller's parent window by
 * replacing its Parameters, or create a new window through the window creator, and then show it.
 */
using System;
using System.Linq;
using Cubic.Wizard;
using static Cubic.Wizard.WindowManager;
using Cubic.Quotation;
using Cubic.GlobalInfo;
using Cubic.Config;
using Cubic.Config.User;
using System.Windows;

namespace Cubic.Business
{
    public static class OrderWindow
    {
        /// <summary>
        /// Loaded from user configuration on the first call that passes an area, and reused
        /// afterwards.
        /// </summary>
        private static SaleCategory MyConfig;

        /// <summary>
        /// isfindinwindow asks the helper to reuse an order component in win's parent window rather
        /// than create a window. tradeType only matters for stocks.
        /// </summary>
        public static void Show(string symbolid, double price, bool isfindinwindow = false,
                                BSArea? bsarea = null, Wizard.WindowBase win = null, TradeType tradeType = TradeType.StockOrder)
        {
            Cubic.Quotation.SymbolBase symbol = QuotationCenter.QuotCenter.GetSymbol(symbolid);

            //该证券不存在
            if (symbol == null)
            {
                return;
            }

            if (symbol.SymbolType != SymbolType.Stock && symbol.SymbolType != SymbolType.Future && symbol.SymbolType != SymbolType.Option)
            {
                MessageBox.Show("抱歉，现在不支持现货、期货和期权之外的商品下单。", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // With no area given, the literal 'B' is used and the configuration is not read.
            char area = 'B';

            if (bsarea.HasValue)
            {
                if (MyConfig == null)
                {
                    ConfigTool.GetNodeInUserConfig<SaleCategory>(out MyConfig);
                }

                if (bsarea.Value == BSArea.BuyArea)
                {
                    area = MyConfig.BuyAreaCategory;
                }
                else if (bsarea.Value == BSArea.SellArea)
                {
                    area = MyConfig.SellAreaCategory;
                }
                else
                {
                    area = MyConfig.KnockAreaCategory;
                }
            }

            if (symbol.SymbolType == SymbolType.Stock)
            {
                if (tradeType == TradeType.TransferOrder)
                {
                    // Transfer orders use a caret-separated string with two empty fields and a
                    // trailing "0" instead of the area. For "ABC" at price 10.5 this gives
                    // "ABC^^^10.5^0".
                    string transferParam = string.Format("{0}^{1}^{2}^{3}^{4}", symbolid, "", "", price, "0");
                    ShowTranseferOrderWindow(transferParam, isfindinwindow, win);
                }
                else
                {
                    // For symbol "ABC", area 'B' and price 10.5 this gives "ABC|B|10.5".
                    string param = string.Format("{0}|{1}|{2}", symbolid, area, price);
                    ShowStockOrderWindow(param, isfindinwindow, win);
                }
            }
            else if (symbol.SymbolType == SymbolType.Future)
            {
                string param = string.Format("{0}|{1}|{2}", symbolid, area, price);
                ShowFutureOrderWindow(param, isfindinwindow, win);
            }
            else if (symbol.SymbolType == SymbolType.Option)
            {
                string param = string.Format("{0}|{1}|{2}", symbolid, area, price);
                ShowOptionOrderWindow(param, isfindinwindow, win);
            }

            return;


        }

        /// <summary>
        /// When reusing, the found component receives the bare parameters and is shown. When
        /// creating, the window is only made if the user's menu contains the stock simple order
        /// entry, and "|True" is appended, e.g. "ABC|B|10.5|True". If reuse is requested but no
        /// component is found, nothing is shown.
        /// </summary>
        private static void ShowStockOrderWindow(string parameters, bool isfindinwindow, Wizard.WindowBase win = null)
        {
            Wizard.WindowBase wb = null;

            if (isfindinwindow && win != null)
            {
                wb = win.FindParentWindowBase().GetComponentByFuncCode("SSimpleOrder");
                if (wb != null)
                {
                    wb.Parameters = parameters;
                }
            }
            else
            {
                if (GlobalContext.UserContext.MenuInfos.Any(x => (x.CubicRelation == MenuDllRelation.Relation.StockSimpleOrder)))
                {
                    wb = WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.StockSimpleOrder, parameters + "|" + true.ToString(), false);
                }
            }

            if (wb != null)
            {
                wb.Show(win);
            }
        }

        /// <summary>
        /// Creates a new window whenever the user's menu allows transfer orders; isfindinwindow has
        /// no effect here.
        /// </summary>
        private static void ShowTranseferOrderWindow(string parameters, bool isfindinwindow, Wizard.WindowBase win = null)
        {
            Wizard.WindowBase wb = null;

            if (GlobalContext.UserContext.MenuInfos.Any(x => (x.CubicRelation == MenuDllRelation.Relation.TransferSimpleOrder)))
            {
                wb = WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.TransferSimpleOrder, parameters + "|" + true.ToString(), false);
            }

            if (wb != null)
            {
                wb.Show(win);
            }
        }

        /// <summary>
        /// Same flow as the stock helper, with the futures component code and menu entry.
        /// </summary>
        private static void ShowFutureOrderWindow(string parameters, bool isfindinwindow, Wizard.WindowBase win = null)
        {
            Wizard.WindowBase wb = null;

            if (isfindinwindow && win != null)
            {
                wb = win.FindParentWindowBase().GetComponentByFuncCode("FSimpleOrder");
                if (wb != null)
                {
                    wb.Parameters = parameters;
                }
            }
            else
            {
                if (GlobalContext.UserContext.MenuInfos.Any(x => (x.CubicRelation == MenuDllRelation.Relation.FutureSimpleOrder)))
                {
                    wb = WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.FutureSimpleOrder, parameters + "|" + true.ToString(), false);
                }
            }

            if (wb != null)
            {
                wb.Show(win);
            }
        }


        /// <summary>
        /// Same flow as the stock helper, with the options component code and menu entry.
        /// </summary>
        private static void ShowOptionOrderWindow(string parameters, bool isfindinwindow, Wizard.WindowBase win = null)
        {
            Wizard.WindowBase wb = null;

            if (isfindinwindow && win != null)
            {
                wb = win.FindParentWindowBase().GetComponentByFuncCode("OSimpleOrder");
                if (wb != null)
                {
                    wb.Parameters = parameters;
                }
            }
            else
            {
                if (GlobalContext.UserContext.MenuInfos.Any(x => (x.CubicRelation == MenuDllRelation.Relation.OptionSimpleOrder)))
                {
                    wb = WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.OptionSimpleOrder, parameters + "|" + true.ToString(), false);
                }
            }

            if (wb != null)
            {
                wb.Show(win);
            }
        }

    }

    /// <summary>
    /// Opens the stock simple order window only for symbols whose Type is "A6", with the area fixed
    /// to 'S'. Other known symbols get a message box.
    /// </summary>
    public static class RepurchaseOrderWindow
    {
        public static void Show(string symbolid, double price, bool isfindinwindow = false,
                                Wizard.WindowBase win = null)
        {
            Cubic.Quotation.SymbolBase symbol = QuotationCenter.QuotCenter.GetSymbol(symbolid);

            //该证券不存在
            if (symbol == null)
            {
                return;
            }

            if (symbol.Type != "A6")
            {
                MessageBox.Show("抱歉，现在不支持回购代码之外的商品下单。", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            char area = 'S';

            string param = string.Format("{0}|{1}|{2}", symbolid, area, price);
            ShowStockOrderWindow(param, isfindinwindow, win);
        }

        /// <summary>
        /// Differs from the stock helper in OrderWindow: a reused component only gets new
        /// parameters and is not shown again. When no component is found, or reuse is not
        /// requested, a window is created without checking the user's menu.
        /// </summary>
        private static void ShowStockOrderWindow(string parameters, bool isfindinwindow, Wizard.WindowBase win = null)
        {
            Wizard.WindowBase wb = null;

            if (isfindinwindow && win != null)
            {
                wb = win.FindParentWindowBase().GetComponentByFuncCode("SSimpleOrder");
                if (wb != null)
                {
                    wb.Parameters = parameters;
                    return;
                }
            }

            wb = WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.StockSimpleOrder, parameters + "|" + true.ToString(), false);

            if (wb != null)
            {
                wb.Show(win);
            }
        }

    }
}
