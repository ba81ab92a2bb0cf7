/*
 * Opens the order window that matches a position record's type, prefilled with that position's
 * identifiers. Show picks a branch by runtime type (SPositionRecord, FPositionRecord,
 * CPositionRecord or OPositionRecord), builds a caret-separated parameter string from the record
 * and its key, and passes it to one of the private helpers. Every helper except
 * ShowTranceferOrderWindow first tries to reuse an order component hosted in the parent window of
 * win, when isfindinwindow is set and win is given, and just passes it the new parameters.
 * Otherwise each helper creates a new window through WindowManager with a trailing ^True and shows
 * it with win.
 */
using Cubic.Account.Position;
using System.Windows;
using Cubic.Wizard;
namespace Cubic.Business
{
    public static class SellPositionOrderWindow
    {
        /// <summary>
        /// A null record is ignored silently. A record of any type not listed below ends in a
        /// message box saying its position type is not supported.
        /// </summary>
        public static void Show( PositionRecordBase positionrecord , bool isfindinwindow = false, WindowBase win = null)
        {
            if (positionrecord == null)
                return;
            if (positionrecord is SPositionRecord)
            {
                SPositionRecord sposition = positionrecord as SPositionRecord;
                // Exchange ids '6' and '7' go to the transfer order window. Its string holds the
                // exchange id followed by the stock id, two empty fields, the latest price and the
                // usable quantity; for example, price 1.5 with 200 usable gives a string ending in
                // ^^^1.5^200.
                if (sposition.ExchID == '6' || sposition.ExchID == '7')
                {
                    SPositionKey key = sposition.GetKey() as SPositionKey;
                    // If GetKey returns something other than an SPositionKey, the as-cast yields
                    // null and nothing is opened. The other branches follow the same rule for
                    // their own key types.
                    if (key != null)
                    {
                        string parameters = string.Format("{0}^{1}^{2}^{3}^{4}", key.ExchID + key.StkID, "", "", positionrecord.NewPrice, positionrecord.UsableQty);
                        ShowTranceferOrderWindow(parameters, isfindinwindow, win);
                    }
                }
                else {
                    SPositionKey key = sposition.GetKey() as SPositionKey;
                    if (key != null)
                    {
                        // Other exchanges pass the account's internal id, the exchange, the stock
                        // and RegID, in that order.
                        string parameters = string.Format("{0}^{1}^{2}^{3}",positionrecord.AcctID.InternalAcctId,key.ExchID,key.StkID,key.RegID);
                        ShowStockOrderWindow(parameters, isfindinwindow, win);
                    }
                }
            }
            else if (positionrecord is FPositionRecord)
            {
                FPositionRecord fposition = positionrecord as FPositionRecord;
                FPositionKey key = fposition.GetKey() as FPositionKey;
                if (key != null)
                {
                    // Adds BSType and F_hedgeFlag after the four fields used in the
                    // SPositionRecord branch.
                    string parameters = string.Format("{0}^{1}^{2}^{3}^{4}^{5}", positionrecord.AcctID.InternalAcctId, key.ExchID, key.StkID, key.RegID, key.BSType,key.F_hedgeFlag);
                    ShowFutureOrderWindow(parameters, isfindinwindow, win);
                }
            }
            else if (positionrecord is CPositionRecord)
            {
                CPositionRecord cposition = positionrecord as CPositionRecord;
                CPositionKey key = cposition.GetKey() as CPositionKey;
                if (key != null)
                {
                    // Uses the same layout as the SPositionRecord branch, with BSType appended.
                    string parameters = string.Format("{0}^{1}^{2}^{3}^{4}", positionrecord.AcctID.InternalAcctId, key.ExchID, key.StkID, key.RegID, key.BSType);
                    ShowCreditOrderWindow(parameters, isfindinwindow, win);
                }
            }
            else if (positionrecord is OPositionRecord)
            {
                OPositionRecord oposition = positionrecord as OPositionRecord;
                // Stays empty if the key is neither an OPositionKey nor a StockOptionKey. The
                // empty string is still passed on to ShowOptionOrderWindow.
                string parameters = "";
                if (oposition.GetKey() is OPositionKey)
                {
                    OPositionKey key = oposition.GetKey() as OPositionKey;
                    if (key != null)
                    {
                        // The seventh field is a literal 0 here, whereas the StockOptionKey branch
                        // puts the record's AssureFlag in that slot.
                        parameters = string.Format("{0}^{1}^{2}^{3}^{4}^{5}^{6}", positionrecord.AcctID.InternalAcctId, key.ExchID, key.StkID, key.RegID, key.BSType, key.F_hedgeFlag,0);
                    }
                }else if( oposition.GetKey()is StockOptionKey)
                {
                    StockOptionKey key = oposition.GetKey() as StockOptionKey;
                    if (key != null)
                    {
                        parameters = string.Format("{0}^{1}^{2}^{3}^{4}^{5}^{6}", positionrecord.AcctID.InternalAcctId, key.ExchId, key.StkId, key.RegId, key.BsType, key.F_hedgeFlag,oposition.AssureFlag);
                    }
                }
                ShowOptionOrderWindow(parameters, isfindinwindow, win);
            }
            else {
                MessageBox.Show("抱歉，该持仓类型不支持清仓。", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        #region 界面获取   
        /// <summary>
        /// Reusing a hosted SSimpleOrder component only replaces its Parameters and returns without
        /// calling Show. The ^True suffix is added only for new windows, so "A^B" becomes
        /// "A^B^True" for a created window but stays "A^B" on reuse.
        /// </summary>
        private static void ShowStockOrderWindow(string parameters,bool isfindinwindow, WindowBase win = null)
        {
            WindowBase windowbase = null;
            if (isfindinwindow && win != null)
            {
                windowbase = win.FindParentWindowBase().GetComponentByFuncCode("SSimpleOrder");
                if (windowbase != null)
                {
                    windowbase.Parameters = parameters;
                    return;
                }
            }
            // bool.ToString gives "True", so the created window receives the parameters with ^True
            // appended. A null result from the creator is skipped.
            windowbase = WindowManager.WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.StockSimpleOrder, parameters + "^" + true);
            if (windowbase != null)
                windowbase.Show(win);
        }
        /// <summary>
        /// Ignores isfindinwindow and always creates a new window.
        /// </summary>
        private static void ShowTranceferOrderWindow(string parameters,bool isfindinwindow, WindowBase win = null)
        {
            WindowBase windowbase = null;
            windowbase = WindowManager.WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.TransferSimpleOrder, parameters + "^" + true);
            if (windowbase != null)
                windowbase.Show(win);
        }
        private static void ShowCreditOrderWindow(string parameters, bool isfindinwindow, WindowBase win = null)
        {
            WindowBase windowbase = null;
            if (isfindinwindow && win != null)
            {
                windowbase = win.FindParentWindowBase().GetComponentByFuncCode("CSimpleOrder");
                if (windowbase != null)
                {
                    windowbase.Parameters = parameters;
                    return;
                }
            }
            windowbase = WindowManager.WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.CreditSimpleOrder, parameters + "^" + true);
            if (windowbase != null)
                windowbase.Show(win);
        }
        private static void ShowFutureOrderWindow(string parameters, bool isfindinwindow, WindowBase win = null)
        {
            // Does nothing unless the user holds the product checked here, and this check comes
            // before any lookup or creation.
            if (!UserHelper.IsHasProduct(GlobalInfo.ProductInfo.RWTC_STD_FT_000001))
                return;
            WindowBase windowbase = null;
            if (isfindinwindow && win != null)
            {
                windowbase = win.FindParentWindowBase().GetComponentByFuncCode("FSimpleOrder");
                if (windowbase != null)
                {
                    windowbase.Parameters = parameters;
                    return;
                }
            }
            windowbase = WindowManager.WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.FutureSimpleOrder, parameters + "^" + true);
            if (windowbase != null)
                windowbase.Show(win);
        }
        private static void ShowOptionOrderWindow(string parameters, bool isfindinwindow, WindowBase win = null)
        {
            WindowBase windowbase = null;
            if (isfindinwindow && win != null)
            {
                windowbase = win.FindParentWindowBase().GetComponentByFuncCode("OSimpleOrder");
                if (windowbase != null)
                {
                    windowbase.Parameters = parameters;
                    return;
                }
            }
            windowbase = WindowManager.WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.OptionSimpleOrder, parameters + "^" + true);
            if (windowbase != null)
                windowbase.Show(win);
        }
        #endregion
    }
}
