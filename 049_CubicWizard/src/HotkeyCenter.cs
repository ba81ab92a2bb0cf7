/*
 * Keeps a shared registry of hotkey entries and dispatches key presses to the commands bound to
 * them. An entry ties a key combination either to a window key plus the name of a command
 * property, or directly to window–command pairs. EnableWindowHotkeys binds a window's
 * HotkeyAction-marked command properties into every entry with that window's key, and
 * DisableWindowHotkeys or UnregisterHotkey(WindowBase) unbind them. ProcessHotkey builds a Hotkey
 * from the pressed key and the current modifiers and passes it to OnHotkey. OnHotkey tries
 * matching entries newest first, may create and show a window for an unbound NeedLoadFirst entry,
 * and runs the bound command while the static processing fields describe the press.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using QuadeRia.Common.Helpers;

namespace Cubic.Wizard
{
    /// <summary>
    /// 快捷键条目
    /// </summary>
    public class HotkeyItem
    {
        /// <summary>
        /// 快捷键对象
        /// </summary>
        public Hotkey Hotkey { get; internal set; }

        /// <summary>
        /// 窗体唯一标识
        /// </summary>
        public string WindowKey { get; internal set; }

        /// <summary>
        /// 快捷键对应的操作和窗体,支持一次多个绑定
        /// </summary>
        public List<KeyValuePair<WindowBase, ICommand>> Actions { get; internal set; }

        /// <summary>
        /// 当快捷键没有对应窗体时，需要打开窗体映射对应的窗体成员
        /// </summary>
        public string ActionName { get; internal set; }
        /// <summary>
        /// 加载前就需要注册
        /// </summary>
        public bool NeedLoadFirst { get; internal set; }
        /// <summary>
        /// 是否不显示窗体
        /// </summary>
        public bool NotShowWindow { get; set; }

        /// <summary>
        /// 无实际操作的空命令
        /// </summary>
        public static readonly ICommand NullAction = new QuadeRia.Common.Commands.DelegateCommand(() => { });
    }

    /// <summary>
    /// 快捷键功能
    /// </summary>
    /// 
    public class HotkeyCenter
    {
        /// <summary>
        /// Shared registry; list order matters because OnHotkey tries the most recently added
        /// entries first. The add and remove methods lock on this list.
        /// </summary>
        internal static List<HotkeyItem> Hotkeys = new List<HotkeyItem>();

        /// <summary>
        /// True only while OnHotkey runs; its finally block resets it even when a command throws.
        /// </summary>
        public static bool IsProcessing = false;
        public static DateTime ProcessBeginTime = DateTime.Now;
        /// <summary>
        /// Holds the window whose command is running during OnHotkey, and is null before and after.
        /// </summary>
        public static GroupWindow UsedByWindow = null;
        public static string UsedByHotKey = null;

        /// <summary>
        /// When set, a public method on this object named after the hotkey supplies the command
        /// arguments in OnHotkey.
        /// </summary>
        public static object ActionParameterClass;
        /// <summary>
        /// OnHotkey resets this to zero at the start of each press; no other code here changes it.
        /// </summary>
        public static TimeSpan ProcessIdleTime = TimeSpan.Zero;

        /// <summary>
        /// 当前正在处理的快捷键
        /// </summary>
        public static HotkeyItem CurrentHotKey { get; set; }

        /// <summary>
        /// 获取窗体上的快捷键属性
        /// </summary>
        /// <param name="windowType"></param>
        /// <returns></returns>
        public static List<PropertyInfo> GetHotkeyActions(Type windowType)
        {
            // Null or non-WindowBase types give null; the callers here always pass a WindowBase
            // type, so they get a list.
            if (windowType == null || !typeof(WindowBase).IsAssignableFrom(windowType))
            {
                return null;
            }

            // Only public instance properties whose type is ICommand or derives from it and that
            // carry HotkeyActionAttribute (inherited attributes count); a marked property of
            // another type is ignored.
            List<PropertyInfo> actions = windowType.GetProperties(BindingFlags.Instance | BindingFlags.Public).
                Where(x => typeof(ICommand).IsAssignableFrom(x.PropertyType) && x.GetCustomAttributes(typeof(HotkeyActionAttribute), true).Count() > 0).ToList();

            return actions;
        }

        /// <summary>
        /// 开启窗体的快捷键
        /// </summary>
        /// <param name="wb"></param>
        public static void EnableWindowHotkeys(WindowBase wb)
        {
            if (wb == null) { return; }

            List<PropertyInfo> actions = GetHotkeyActions(wb.GetType());
            // Every entry configured for this window's key is bound, but only if its ActionName
            // names one of the marked properties.
            foreach (var item in Hotkeys.Where(x => x.WindowKey == wb.WindowKey))
            {
                PropertyInfo action = actions.FirstOrDefault(x => x.Name == item.ActionName);
                if (action != null)
                {
                    if (item.Actions == null)
                    {
                        item.Actions = new List<KeyValuePair<WindowBase, ICommand>>();
                    }
                    // Removing first makes a repeated call replace the window's pair instead of
                    // adding a second one. The command is read from the property now, so assigning
                    // a new command to the property later needs another call.
                    item.Actions.RemoveAll(x => x.Key == wb);   //移除原来对此窗口的事件绑定
                    item.Actions.Add(new KeyValuePair<WindowBase, ICommand>(wb, (ICommand)action.GetValue(wb, null)));
                }
            }
        }

        /// <summary>
        /// 关闭窗体的快捷键
        /// </summary>
        /// <param name="wb"></param>
        public static void DisableWindowHotkeys(WindowBase wb)
        {
            if (wb == null) { return; }

            List<PropertyInfo> actions = GetHotkeyActions(wb.GetType());
            foreach (var item in Hotkeys.Where(x => x.WindowKey == wb.WindowKey))
            {
                PropertyInfo action = actions.FirstOrDefault(x => x.Name == item.ActionName);
                if (action != null)
                {
                    if (item.Actions == null)
                    {
                        item.Actions = new List<KeyValuePair<WindowBase, ICommand>>();
                    }
                    // Only this window's pairs go; the entry and pairs of other windows stay.
                    item.Actions.RemoveAll(x => x.Key == wb);
                }
            }
        }


        /// <summary>
        /// 添加快捷键启动配置
        /// </summary>
        /// <param name="hotKey"></param>
        /// <param name="winKey"></param>
        /// <param name="loadFirst"></param>
        /// <param name="actionName"></param>
        /// <param name="notShowWindow">不激活窗体</param>
        public static void AddHotkeyItem(string hotKey, string winKey, bool loadFirst, string actionName, bool notShowWindow = false)
        {
            lock (Hotkeys)
            {
                // The entry starts with no actions; EnableWindowHotkeys or OnHotkey's
                // NeedLoadFirst path binds them later.
                Hotkeys.Add(new HotkeyItem { Hotkey = new Hotkey(hotKey), WindowKey = winKey, NeedLoadFirst = loadFirst, ActionName = actionName, NotShowWindow = notShowWindow });
            }
        }

        /// <summary>
        /// 注册快捷键
        /// </summary>
        /// <param name="hotKey">快捷键字符串</param>
        /// <param name="wb"></param>
        /// <param name="actionName"></param>
        /// <param name="command">快捷键执行的命令</param>
        public static HotkeyItem RegisterHotkey(string hotKey, WindowBase wb, string actionName, ICommand command)
        {
            // Has no WindowKey, so it is bound only through the given pair; with a null window,
            // OnHotkey runs the command directly, without window checks.
            HotkeyItem item = new HotkeyItem { Hotkey = new Hotkey(hotKey), ActionName = actionName, NeedLoadFirst = false };
            item.Actions = new List<KeyValuePair<WindowBase, ICommand>>();
            item.Actions.Add(new KeyValuePair<WindowBase, ICommand>(wb, command));
            lock (Hotkeys)
            {
                Hotkeys.Add(item);
            }

            return item;
        }

        /// <summary>
        /// 添加快捷键配置
        /// </summary>
        /// <param name="hotKey"></param>
        /// <param name="windowKey"></param>
        /// <param name="actionName"></param>
        /// <param name="needLoadFirst"></param>
        /// <returns></returns>
        public static HotkeyItem AddHotKeyConfigItem(string hotKey, string windowKey, string actionName, bool needLoadFirst)
        {
            // Same as AddHotkeyItem except that NotShowWindow stays false and the entry is
            // returned, so it can be passed to UnregisterHotkey(HotkeyItem).
            HotkeyItem item = new HotkeyItem { Hotkey = new Hotkey(hotKey), WindowKey = windowKey, ActionName = actionName, NeedLoadFirst = needLoadFirst };
            lock (Hotkeys)
            {
                Hotkeys.Add(item);
            }

            return item;
        }

        public static void UnregisterHotkey(HotkeyItem item)
        {
            lock (Hotkeys)
            {
                Hotkeys.Remove(item);
            }
        }

        /// <summary>
        /// 清除用户的快捷键配置
        /// </summary>
        public static void ClearUserHotkey()
        {
            // A snapshot is taken because UnregisterHotkey removes from Hotkeys, and removing from
            // a list while enumerating it throws. Every entry goes, including those added by
            // RegisterHotkey.
            List<HotkeyItem> removeList = new List<HotkeyItem>();
            foreach (HotkeyItem hki in Hotkeys)
            {
                removeList.Add(hki);
            }

            foreach (HotkeyItem hki in removeList)
            {
                UnregisterHotkey(hki);
            }
        }

        public static void UnregisterHotkey(WindowBase wb)
        {
            lock (Hotkeys)
            {
                // Entries stay in the registry even when their action list becomes empty, so a
                // NeedLoadFirst entry can create its window again on the next press.
                foreach (var item in Hotkeys.Where(x => x.Actions != null && x.Actions.Count(y => y.Key == wb) > 0))
                {
                    item.Actions.RemoveAll(x => x.Key == wb);
                }
            }
        }

        public static void UnregisterHotkey(string hotKey)
        {
            lock (Hotkeys)
            {
                // For "Ctrl+S" the parts are "Ctrl" and "S"; the first part is ignored and the
                // first entry with Control set and key "S" is removed. "Ctrl+Shift+S" has three
                // parts, so nothing is removed.
                String[] keys = hotKey.Split(new char[] { '+' });
                if (keys.Count() != 2)
                {
                    return;
                }

                int index = Hotkeys.FindIndex(x => x.Hotkey.Control && x.Hotkey.Key.ToString() == keys[1]);
                if (index >= 0)
                {
                    Hotkeys.RemoveAt(index);
                }
            }
        }
        /// <summary>
        /// 处理快捷键
        /// </summary>
        public static bool ProcessHotkey(Key key)
        {
            // While the screen is locked no hotkey is dispatched and false is returned.
            if (WindowManager.IsLockScreen)
            {
                return false;
            }

            Hotkey hotkey = new Hotkey();
            // Modifiers are read from the keyboard state at call time, not from the event that
            // delivered the key.
            hotkey.Control = (Keyboard.Modifiers & ModifierKeys.Control) != 0;
            hotkey.Shift = (Keyboard.Modifiers & ModifierKeys.Shift) != 0;
            hotkey.Alt = (Keyboard.Modifiers & ModifierKeys.Alt) != 0;
            hotkey.Windows = (Keyboard.Modifiers & ModifierKeys.Windows) != 0;
            hotkey.Key = key;
            Boolean processed = false;
            // A combination that fails Validate is not dispatched, and false is returned.
            if (hotkey.Validate())
            {
                OnHotkey(hotkey, ref processed);
            }
            return processed;
        }

        public static event Action<object, string> TextInput;
        /// <param name="sender"></param>
        /// <param name="str"></param>
        public static void OnTextInput(object sender, string str)
        {
            // With no subscribers the call does nothing.
            if (TextInput == null) { return; }
            TextInput(sender, str);
        }
        /// <param name="hotkey">快捷键</param>
        /// <param name="processed"></param>
        public static void OnHotkey(Hotkey hotkey, ref bool processed)
        {
            if (!hotkey.IsValid) { return; }

            try
            {
                // The shared state is reset at the start so that handlers see only this press; the
                // outer finally clears it again.
                IsProcessing = true;
                UsedByWindow = null;
                UsedByHotKey = null;
                ProcessBeginTime = DateTimeHelper.Now;
                ProcessIdleTime = TimeSpan.Zero;

                // Works on a reversed copy, so the newest entries are tried first and handlers can
                // change the registry without breaking the loop.
                List<HotkeyItem> items = new List<HotkeyItem>(Hotkeys);
                items.Reverse();

                foreach (var x in items.Where(x => x.Hotkey == hotkey))//查找所有key和control绑定的快捷键
                {
                    try
                    {
                        CurrentHotKey = x;
                        UsedByHotKey = x.Hotkey.ToString();
                        WindowBase wb = null;
                        if (x.Actions == null || x.Actions.Count == 0)
                        {
                            // Only an entry with no bound actions, NeedLoadFirst set and a window
                            // creator available gets a window created; if creation yields null,
                            // the next entry is tried.
                            if (x.NeedLoadFirst && WindowManager.WindowCreator != null)
                            {
                                wb = WindowManager.WindowCreator.CreateWindowByKey(x.WindowKey, null, false);     //插入后如果没有事件，可以根据info创建一个窗口，为此窗口监听此快捷键
                                if (wb == null)
                                {
                                    continue;
                                }

                                List<PropertyInfo> actions = GetHotkeyActions(wb.GetType());
                                // Binds every entry with the new window's key, not just this one,
                                // so the window's other hotkeys work afterwards.
                                foreach (var y in Hotkeys.Where(a => a.WindowKey == wb.WindowKey).ToList())
                                {
                                    PropertyInfo action = actions.FirstOrDefault(a => a.Name == y.ActionName);
                                    if (action != null)
                                    {
                                        if (y.Actions == null)
                                        {
                                            y.Actions = new List<KeyValuePair<WindowBase, ICommand>>();
                                        }
                                        y.Actions.Add(new KeyValuePair<WindowBase, ICommand>(wb, (ICommand)action.GetValue(wb, null)));
                                    }
                                }

                                if (!x.NotShowWindow)
                                {
                                    wb.WindowStartState = System.Windows.WindowState.Normal;
                                    wb.Show();
                                }
                                // The press counts as handled once the window exists, even if no
                                // command runs afterwards.
                                processed = true;
                            }
                        }
                        // Rechecked because the creation step above may have just filled this
                        // entry's actions.
                        if (x.Actions == null || x.Actions.Count == 0)
                        {
                            continue;
                        }

                        // A copy is used so that a command can change the entry's actions while
                        // the loop runs.
                        List<KeyValuePair<WindowBase, ICommand>> actionList = new List<KeyValuePair<WindowBase, ICommand>>(x.Actions);
                        actionList.Reverse();   //后绑定的先执行

                        foreach (var y in actionList)
                        {
                            try
                            {
                                if (y.Value != null)
                                {
                                    // A pair without a window runs with a null parameter, and the
                                    // loop goes on to the next pair, so all such pairs run until a
                                    // window pair ends the loop.
                                    if (y.Key == null)  //直接执行
                                    {
                                        WindowBase winBase = null;
                                        if (y.Value is QuadeRia.Common.Commands.IDelegateCommand)
                                        {
                                            winBase = (y.Value as QuadeRia.Common.Commands.IDelegateCommand).Target as WindowBase;
                                        }
                                        else if (y.Value is Delegate)
                                        {
                                            winBase = (y.Value as Delegate).Target as WindowBase;
                                        }

                                        if (winBase != null) { UsedByWindow = winBase.Window; }
                                        y.Value.Execute(null);

                                        processed = true;
                                        continue;
                                    }

                                    // Pairs whose window is closed are skipped unless the entry is
                                    // marked NotShowWindow.
                                    if (!x.NotShowWindow && ViewHelper.IsClosed(y.Key.Window))
                                    {
                                        continue;
                                    }

                                    UsedByWindow = y.Key.Window;
                                    object[] actionParams = null;
                                    if (ActionParameterClass != null)
                                    {
                                        // The method name is the hotkey text with '+' removed: a
                                        // hotkey whose text is "Ctrl+S" looks up a public method
                                        // "CtrlS". It gets a CurrentContext for the window's
                                        // group, and a result that is not object[] leaves the
                                        // arguments null.
                                        MethodInfo mi = ActionParameterClass.GetType().GetMethod(x.Hotkey.ToString().Replace("+", ""));
                                        if (mi != null)
                                        {
                                            actionParams = mi.Invoke(ActionParameterClass, new object[] { new CurrentContext(y.Key.Group) }) as object[];
                                        }
                                    }

                                    // With an empty ActionName the arguments are passed unchecked.
                                    if (!string.IsNullOrEmpty(x.ActionName))
                                    {
                                        PropertyInfo[] propInfos = y.Key.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
                                        List<PropertyInfo> propInfo = propInfos.Where(a => a.Name == x.ActionName && a.GetCustomAttributes(typeof(HotkeyActionAttribute), true).Count() > 0).ToList();
                                        // The window must expose exactly one marked public
                                        // property with this name; otherwise the pair is skipped.
                                        if (propInfo.Count != 1)
                                        {
                                            continue;
                                        }

                                        HotkeyActionAttribute hkAttr = propInfo[0].GetCustomAttributes(typeof(HotkeyActionAttribute), true)[0] as HotkeyActionAttribute;
                                        // When the attribute declares types and arguments exist,
                                        // the counts must match, or the pair is skipped.
                                        if (hkAttr.Types.Length != 0 && actionParams != null && hkAttr.Types.Length != actionParams.Length)
                                        {
                                            continue;
                                        }

                                        Type[] cmdParameterTypes = hkAttr.Types;
                                        if (cmdParameterTypes.Length == 0)
                                        {
                                            // Without declared types, the command's own generic
                                            // arguments are used: a command type with one generic
                                            // argument of string gives one string parameter, and a
                                            // non-generic command gives none.
                                            cmdParameterTypes = y.Value.GetType().GetGenericArguments();
                                        }

                                        if (actionParams == null)
                                        {
                                            // Without arguments, only a command that expects no
                                            // parameters may run.
                                            if (cmdParameterTypes.Length != 0)
                                            {
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            if (actionParams.Length != cmdParameterTypes.Length)
                                            {
                                                continue;
                                            }

                                            for (Int32 i = 0; i < cmdParameterTypes.Length; i++)
                                            {
                                                Object parameter;
                                                // Each argument is converted in place; if any one
                                                // fails, the whole call for this pair is dropped.
                                                if (CalculateExpression.ChangeType(actionParams[i], cmdParameterTypes[i], out parameter))
                                                {
                                                    actionParams[i] = parameter;
                                                }
                                                else
                                                {
                                                    actionParams = null;
                                                    break;
                                                }
                                            }

                                            if (actionParams == null)
                                            {
                                                continue;
                                            }
                                        }
                                    }

                                    // The whole argument array is passed as the single command
                                    // parameter, or null when there are no arguments.
                                    y.Value.Execute(actionParams);  //参数指定了方法.
                                    processed = true;
                                }
                                // The loop stops after the first window pair that runs or has a
                                // null command; pairs skipped by the checks above fall through to
                                // the next pair.
                                break;
                            }
                            catch (Exception ex)
                            {
                                LogHelper.LogErrMsg(ex, "处理快捷键异常，原因：{0}", ex.Message);
                                // The exception is logged and rethrown, so it leaves OnHotkey; the
                                // finally blocks still clear CurrentHotKey and the processing
                                // state.
                                throw ex;
                            }
                        }
                        // Once an entry reaches its action loop, no older entry with the same
                        // hotkey is tried; only the skips for a failed window creation or empty
                        // actions move on.
                        break;
                    }
                    finally
                    {
                        // Cleared per entry, including when an exception is thrown or an entry is
                        // skipped.
                        CurrentHotKey = null;
                    }

                }

            }
            finally
            {
                // Runs even when a command throws, so IsProcessing never stays true after a press.
                IsProcessing = false;
                UsedByWindow = null;
                UsedByHotKey = null;
            }
        }
    }
}
