/*
 * Turns the Ctrl+digit hotkeys into stock orders from saved shortcut entries. A single shared
 * instance holds those entries and the window used to show the risk check and the order
 * confirmation. The private constructor loads the entries and registers twenty Ctrl+digit
 * combinations, all bound to ShortKeyCommand. When a combination fires, the command finds every
 * entry for that modifier and digit and builds one order item per entry whose symbol resolves. It
 * then splits the batch, runs the turnover check on the buy lines and sends the order. Dispose
 * drops the shared instance, so the next GetInstance call builds a new one and loads the entries
 * again.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using QuadeRia.Common;
using System.Collections.ObjectModel;
using Cubic.Wizard;
using Cubic.Quotation;
using QuadeRia.Common.Commands;
using Cubic.Trade;

namespace Cubic.Business
{
    public class ShortCutManager
    {
        #region public field
        /// <summary>
        /// Loaded once per instance. Several entries may share one modifier and digit, and all of
        /// them go into the same order batch.
        /// </summary>
        public ObservableCollection<ShortCutInfo> ShortCutInfos { get; set; }
        #endregion

        #region private field
        /// <summary>
        /// Owner window for the risk prompt and the trade confirmation. Every GetInstance call
        /// replaces it.
        /// </summary>
        private WindowBase content = null;
        private static ShortCutManager instance = null;
        #endregion

        #region constructor
        /// <summary>
        /// Private, so GetInstance is the only way in. The entries are loaded before the hotkeys
        /// are bound, so a hotkey never runs against an empty list.
        /// </summary>
        ShortCutManager()
        {
            ShortCutInfos = DataManage.GetData();
            RegisterShortCutHotkey();
        }
        #endregion

        #region public method
        /// <summary>
        /// Binds the top-row digits D0–D9 and the NumPad0–9 keys, each with Ctrl, to the same
        /// command. Every read of ShortKeyCommand makes a new command object.
        /// </summary>
        public void RegisterShortCutHotkey()
        {
            HotkeyCenter.RegisterHotkey("Ctrl+D0", null, null, ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+D1", null, null, ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+D2", null, null, ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+D3", null, null, ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+D4", null, null, ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+D5", null, null, ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+D6", null, null, ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+D7", null, null, ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+D8", null, null, ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+D9", null, null, ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+NumPad0", null, null, ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+NumPad1", null, null, ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+NumPad2", null, null, ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+NumPad3", null, null, ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+NumPad4", null, null, ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+NumPad5", null, null, ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+NumPad6", null, null, ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+NumPad7", null, null, ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+NumPad8", null, null, ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+NumPad9", null, null, ShortKeyCommand);
        }
        /// <summary>
        /// Removes the same twenty combinations that RegisterShortCutHotkey adds. Dispose does not
        /// call this.
        /// </summary>
        public void UnregisterShortCutHotkey()
        {
            HotkeyCenter.UnregisterHotkey("Ctrl+D0");
            HotkeyCenter.UnregisterHotkey("Ctrl+D1");
            HotkeyCenter.UnregisterHotkey("Ctrl+D2");
            HotkeyCenter.UnregisterHotkey("Ctrl+D3");
            HotkeyCenter.UnregisterHotkey("Ctrl+D4");
            HotkeyCenter.UnregisterHotkey("Ctrl+D5");
            HotkeyCenter.UnregisterHotkey("Ctrl+D6");
            HotkeyCenter.UnregisterHotkey("Ctrl+D7");
            HotkeyCenter.UnregisterHotkey("Ctrl+D8");
            HotkeyCenter.UnregisterHotkey("Ctrl+D9");
            HotkeyCenter.UnregisterHotkey("Ctrl+NumPad0");
            HotkeyCenter.UnregisterHotkey("Ctrl+NumPad1");
            HotkeyCenter.UnregisterHotkey("Ctrl+NumPad2");
            HotkeyCenter.UnregisterHotkey("Ctrl+NumPad3");
            HotkeyCenter.UnregisterHotkey("Ctrl+NumPad4");
            HotkeyCenter.UnregisterHotkey("Ctrl+NumPad5");
            HotkeyCenter.UnregisterHotkey("Ctrl+NumPad6");
            HotkeyCenter.UnregisterHotkey("Ctrl+NumPad7");
            HotkeyCenter.UnregisterHotkey("Ctrl+NumPad8");
            HotkeyCenter.UnregisterHotkey("Ctrl+NumPad9");
        }
        /// <summary>
        /// Clears the static instance only if it is this object, so disposing an older instance
        /// does not drop the current one.
        /// </summary>
        public void Dispose()
        {
            this.content = null;
            if (instance == this)
                instance = null;
        }
        #endregion

        #region public static method
        /// <summary>
        /// Creates the shared instance on first use. The content window is overwritten on every
        /// call, including calls that reuse the existing instance.
        /// </summary>
        public static ShortCutManager GetInstance(WindowBase content)
        {
            if (instance == null)
            {
                instance = new ShortCutManager();
            }
            instance.content = content;
            return instance;
        }
        #endregion

        #region public static property
        public static ICommand ShortKeyCommand
        {
            get
            {
                // The command reads the live hotkey from HotkeyCenter instead of a command
                // parameter, so one command serves all twenty combinations.
                return new DelegateCommand(() =>
                {
                    // A hotkey can fire after Dispose. In that case a fresh instance is built with
                    // a new, empty WindowBase as its owner.
                    if (instance == null)
                        GetInstance(new WindowBase());
                    if (instance == null)
                        return;
                    // The hotkey text must split on '+' into exactly two parts. keys[0] is the
                    // modifier text that is compared with ShortCutKey1.
                    var keys = HotkeyCenter.CurrentHotKey.Hotkey.ToString().Split('+');
                    if (keys.Count() != 2)
                        return;
                    // The key name is reduced to its digit: D3 becomes "3" by dropping the leading
                    // D, and NumPad3 becomes "3" by removing "NumPad". Ctrl+3 on the top row and
                    // on the keypad therefore match the same entries.
                    var key = HotkeyCenter.CurrentHotKey.Hotkey.Key.ToString().Replace("NumPad", "");
                    if (key.StartsWith("D"))
                        key = key.Substring(1);
                    var list = (from x in instance.ShortCutInfos where x.ShortCutKey1 == keys[0] && x.ShortCutKey2 == key select x).ToList();
                    if (list.Count == 0) return;

                    OrderInput orderinput = new OrderInput();
                    orderinput.OrderMode = (int)OrderMode.ShortOrder;
                    foreach (var t in list)
                    {
                        // Entries whose symbol is not known to the quotation centre are skipped,
                        // so the batch can end up smaller than the match list.
                        SymbolBase symbol = QuotationCenter.QuotCenter.GetSymbol(t.SymbolID);
                        if (symbol == null)
                            continue;
                        OrderItem item = new OrderItem();
                        item.OCFlag = t.OCFlag;
                        item.InternalAcctId = t.AcctID.Account.InternalAcctId;
                        item.BSType = t.BSFlag;
                        // The registration ID depends on the symbol's exchange, so entries on
                        // different exchanges can carry different IDs.
                        item.RegID = t.AcctID.Account.GetMainRegIDByExchID(symbol.ExchID);
                        item.MktOrderFlag = t.MktPrice;
                        item.OrderPrice = t.OrderPrice;
                        item.ExchID = symbol.ExchID;
                        item.OrderQty = t.OrderQty;
                        item.StkID = symbol.TradeCode;
                        item.OrderTypeFlag = "0";
                        item.OrderTypeDetailFlag = "00";
                        orderinput.OrderList.Add(item.ToRealPriceItem());
                    }
                    WindowBase m = instance == null ? null : instance.content;
                    // Splitting happens before the turnover check, so the check sees the split
                    // list. Only lines with BSType 'B' are checked, each identified by exchange ID
                    // concatenated with trade code. A false result aborts without sending.
                    orderinput.TrySplitOrder();
					//成交额约束校验
                    if (!StockRiskMsgAlarmHelper.Show(orderinput.OrderList.Where(x => x.BSType == 'B').Select(x => x.ExchID +x.StkID).ToList(), m))
                        return;
                    
					// Sent with the owner window captured above.
					TradeConfirmation.SentOrder(orderinput.ToRealOrderInput(), TradeType.StockOrder, m);
                });
            }
        }
        #endregion
    }
}
