/*
 * Keeps the basket templates and the running basket proxies made from them, and pauses or resumes
 * both together. GroupOrder turns a template into a proxy after a risk alarm check on its buy
 * orders, names it from GetNewProxyName and adds it to the running list. The constructor first
 * unregisters the hotkeys of the ShortCutManager instance, then registers twenty Ctrl+digit
 * hotkeys. All twenty run one command, which reads the pressed key from
 * HotkeyCenter.CurrentHotKey, finds the matching template and sends it through
 * GroupOrderAndReport. It passes the window saved at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Cubic.Wizard;
using System.Windows.Input;
using Cubic.Trade.ViewInterface;
using Cubic.Business;
using Cubic.Trade;
using Cubic.CommonComponents.GroupOrder;
using System.Windows;

namespace Cubic.StockGroupOrderWindow
{
    /// <summary>
    /// 一篮子类
    ///     1. Pause &amp; Resume
    ///     2. Create
    /// </summary>
    internal class GroupManager
    {
        #region 成员
        /// <summary>
        /// 定义一篮子模板信息
        /// </summary>
		ObservableCollection<OrderGroupTemplate> groupTemplateItems;
        /// <summary>
        /// 定义当前在运行的下篮子实例
        /// </summary>
        ObservableCollection<GroupOrderProxyInfo> groupOrderProxyInfoItems;
        /// <summary>
        /// Window given to the constructor; ShortKeyCommand passes it as the window for hotkey
        /// orders, since no other window is at hand there.
        /// </summary>
        WindowBase content;
        #endregion
	
        #region 属性
        /// <summary>
        /// 定义一篮子模板信息
        /// </summary>
        internal ObservableCollection<OrderGroupTemplate> GroupTemplateItems
        {
            get { return this.groupTemplateItems; }
            set { this.groupTemplateItems = value; }
        }

        /// <summary>
        /// 定义当前在运行的下篮子实例
        /// </summary>
        internal ObservableCollection<GroupOrderProxyInfo> GroupOrderProxyInfoItems
        {
            get { return this.groupOrderProxyInfoItems; }
            set { this.groupOrderProxyInfoItems = value; }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// Both collections are created before any hotkey is registered, so the hotkey command
        /// always finds a list to search.
        /// </summary>
        public GroupManager(WindowBase cont)
        {
            this.groupTemplateItems = new ObservableCollection<OrderGroupTemplate>();
            this.groupOrderProxyInfoItems = new ObservableCollection<GroupOrderProxyInfo>();

            this.content = cont;
            ShortCutManager shortCutManager = ShortCutManager.GetInstance(new WindowBase());
            if (shortCutManager != null)
            {
                shortCutManager.UnregisterShortCutHotkey();
            }
            this.RegisterGroupOrderHotkey();
        }
        #endregion

        #region 方法
        #region 快捷键
        /// <summary>
        /// Top-row digits (D0 to D9) and numpad digits are both bound, so either row reaches the
        /// same template. The ShortCutManager getter builds a new command on each access, so each
        /// of the twenty registrations gets its own instance.
        /// </summary>
        public void RegisterGroupOrderHotkey()
		{
            HotkeyCenter.RegisterHotkey("Ctrl+D0", null, null, this.ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+D1", null,null, this.ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+D2", null,null, this.ShortKeyCommand);
			HotkeyCenter.RegisterHotkey("Ctrl+D3", null,null, this.ShortKeyCommand);
			HotkeyCenter.RegisterHotkey("Ctrl+D4", null,null, this.ShortKeyCommand);
			HotkeyCenter.RegisterHotkey("Ctrl+D5", null,null, this.ShortKeyCommand);
			HotkeyCenter.RegisterHotkey("Ctrl+D6", null,null, this.ShortKeyCommand);
			HotkeyCenter.RegisterHotkey("Ctrl+D7", null,null, this.ShortKeyCommand);
			HotkeyCenter.RegisterHotkey("Ctrl+D8", null,null, this.ShortKeyCommand);
			HotkeyCenter.RegisterHotkey("Ctrl+D9", null, null,this.ShortKeyCommand);

            HotkeyCenter.RegisterHotkey("Ctrl+NumPad0", null, null, this.ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+NumPad1", null, null, this.ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+NumPad2", null, null, this.ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+NumPad3", null, null, this.ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+NumPad4", null, null, this.ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+NumPad5", null, null, this.ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+NumPad6", null, null, this.ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+NumPad7", null, null, this.ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+NumPad8", null, null, this.ShortKeyCommand);
            HotkeyCenter.RegisterHotkey("Ctrl+NumPad9", null, null, this.ShortKeyCommand);
		}
		
		/// <summary>
		/// The strings must match RegisterGroupOrderHotkey exactly, or a binding stays registered
		/// after this call.
		/// </summary>
		public void UnregisterGroupOrderHotkey()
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
        #endregion
        #region 一篮子模板管理
		/// <summary>
		/// Clears IsPause on every template and every running proxy; templates alone would leave
		/// running baskets paused.
		/// </summary>
		internal void Resume()
		{
            foreach (OrderGroupTemplate item in groupTemplateItems)
            {
                item.IsPause = false;
            }
			
            foreach (GroupOrderProxyInfo item in this.groupOrderProxyInfoItems)
            {
                item.IsPause = false;
            }
		}

        /// <summary>
        /// Sets IsPause on every template and every running proxy together, the mirror of Resume.
        /// </summary>
        internal void Pause()
        {
            foreach (OrderGroupTemplate item in groupTemplateItems)
            {
                item.IsPause = true;
            }

            foreach (GroupOrderProxyInfo item in this.groupOrderProxyInfoItems)
            {
                item.IsPause = true;
            }
        }

		/// <summary>
        /// 一篮子委托
		/// 创建一个一篮子委托代理对象。
		/// </summary>
        internal GroupOrderProxyInfo GroupOrder(OrderGroupTemplate grouptemplate, WindowBase wb)
		{
            // Stays null, and null is returned, when the template is null or the risk alarm is
            // declined.
            GroupOrderProxyInfo proxyinfo = null;
			if (grouptemplate != null)
            {
                List<OrderItem> orderitems = grouptemplate.GetOrderInput();
                // Only buy lines ('B') go to the alarm, each keyed by exchange id joined to stock
                // id, e.g. "X" and "123" give "X123". A false result stops the order, and no proxy
                // is created.
                if (!StockRiskMsgAlarmHelper.Show(orderitems.Where(x => x.BSType == 'B').Select(x => string.Concat(x.ExchID, x.StkID)), wb))
                {
                    return null;
                }

                // The proxy is added only after its constructor returns, so a constructor that
                // throws leaves the running list unchanged.
                proxyinfo = new GroupOrderProxyInfo(orderitems, new GroupOrderTradeConfirmation(wb), GetNewProxyName(grouptemplate.GroupName));
                this.groupOrderProxyInfoItems.Add(proxyinfo);
			}
            return proxyinfo;
		}

        /// <summary>
        /// Sends a template's basket, by its hotkey or by 下单, and tells how its first answer went.
        /// </summary>
        internal void GroupOrderAndReport(OrderGroupTemplate ogt, WindowBase wb)
        {
            try
            {
                GroupOrderProxyInfo pinfo = this.GroupOrder(ogt, wb);
                // Reports only when a first answer exists and not every order succeeded. For
                // example, 3 successes and 2 failures give the total 5, shown as 总共委托5笔，成功3笔，失败2笔。
                if (pinfo != null && pinfo.Proxy.FirstOrderANS != null && !pinfo.Proxy.FirstOrderANS.IsOrderAllSuccess)
                {
                    string msg = "总共委托{0}笔，成功{1}笔，失败{2}笔。";
                    msg = string.Format(msg, pinfo.Proxy.FirstOrderANS.FailCount + pinfo.Proxy.FirstOrderANS.SuccessCount, pinfo.Proxy.FirstOrderANS.SuccessCount, pinfo.Proxy.FirstOrderANS.FailCount);
                    MessageBox.Show(msg, "提示", MessageBoxButton.OK);
                }
            }
            catch (Exception ex)
            {
                // Any exception from building or sending the basket is caught and shown,
                // so it never escapes the hotkey or 下单 handler.
                MessageBox.Show(ex.Message, "创建下单代理失败", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion

        /// <summary>
        /// Tries 群组1, 群组2 and so on, and returns the first name no template uses. With 群组1 and 群组2
        /// taken it returns 群组3. With only 群组2 taken it returns 群组1.
        /// </summary>
        internal string GetNewGroupName()
        {
            string defaultTemplateName = "群组";
            int i = 1;
            String newGroupName = defaultTemplateName + i;
            while (groupTemplateItems.Any(o => o.GroupName == newGroupName))
            {
                newGroupName = defaultTemplateName + (++i);
            }
            return newGroupName;
        }

        /// <summary>
        /// Fails on null, empty or whitespace names. Otherwise it counts templates with this name:
        /// zero or one match passes, two or more fail.
        /// </summary>
        internal bool GroupNameCheck(string Name)
        {
            if (string.IsNullOrWhiteSpace(Name))
                return false;

            int i = this.GroupTemplateItems.Count(o =>
            {
                if (o.GroupName == Name)
                {
                    return true;
                }
                return false;
            });
            if (i > 1)
                return false;
            else
                return true;
        }

        /// <summary>
        /// The suffix is one more than the highest Num among proxies with the same base name, or 1
        /// when there are none. Existing numbers 1 and 3 give 4, so a gap is not reused.
        /// </summary>
        internal BasketName GetNewProxyName(string basketname)
        {
            int i = 0;
            var list = this.GroupOrderProxyInfoItems.Where(x=>x.Name.Name==basketname);
            if (list != null && list.Count()>0)
            {
                i = list.Max(x => x.Name.Num);
            }
            return new BasketName( basketname,++i);
        }
		
		#endregion
        #region Command
        internal ICommand ShortKeyCommand
        {
            get
            {
                return new QuadeRia.Common.Commands.DelegateCommand(() =>
                {
                    // The hotkey text must split on '+' into exactly two parts, e.g. "Ctrl+D3"
                    // gives "Ctrl" and "D3". The first part is later compared with a template's
                    // HotKeyDefault.
                    string[] keys = HotkeyCenter.CurrentHotKey.Hotkey.ToString().Split('+');
                    if (keys.Count() != 2)
                        return;

                    // Reduces the key name to its digit: "NumPad3" loses "NumPad", and "D3" loses
                    // its leading D, so both give "3".
                    string key = HotkeyCenter.CurrentHotKey.Hotkey.Key.ToString().Replace("NumPad", "");
                    if (key.StartsWith("D"))
                    {
                        key = key.Substring(1);
                    }
                    // The first template whose modifier and digit both match wins; if none
                    // matches, the key press does nothing.
                    OrderGroupTemplate ogt = this.GroupTemplateItems.FirstOrDefault(x=>x.HotKeyDefault==keys[0] && x.HotKey==key);
                    if (ogt == null)
                    {
                        return;
                    }

                    this.GroupOrderAndReport(ogt, content);
                });
            }
        }
        #endregion
    }

}
