/*
 * A non-visual WPF element that, once loaded, hooks KeyDown on its nearest ControlBase ancestor
 * and answers F10 by opening or refreshing one shared MDI information window for a stock symbol.
 * The symbol comes from GetSymbolIDFunc when set, otherwise from SymbolID. Before the window is
 * first created, an MKTGetStkInfomationReq is sent, and any failure cancels the open. The window
 * reference is static, so every provider reuses the same window until its Closed event clears it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.Connection;
using Cubic.GlobalInfo;
using Cubic.Wizard;
using Protocol;

namespace Cubic.Business
{
    public sealed class F10Provider : FrameworkElement
    {
        public F10Provider()
        {
            this.Loaded += new RoutedEventHandler(F10Provider_Loaded);
        }

        void F10Provider_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing at once means the ancestor's KeyDown is hooked only on the first load,
            // even if the element is loaded again.
            this.Loaded -= new RoutedEventHandler(F10Provider_Loaded);
            Owner = ViewHelper.TryFindParentWPF<ControlBase>(this);
            // With no ControlBase ancestor, this element never handles F10.
            if (Owner != null)
            {
                Owner.KeyDown+=new KeyEventHandler(Owner_KeyDown);
            }
        }

        void Owner_KeyDown(object sender, KeyEventArgs e)
        {
            // WPF reports F10 as a system key, so Key is Key.System and the real key is in
            // SystemKey.
            if (e.Key == Key.System && e.SystemKey == Key.F10)
            {
                string symbolId = null;
                if (GetSymbolIDFunc != null)
                {
                    var result = GetSymbolIDFunc();
                    // A null result or a false first item returns without marking the event
                    // handled, so the key keeps routing.
                    if (result != null&&result.Item1)
                    {
                        symbolId = result.Item2;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    symbolId = SymbolID;
                }

                // Because F10Window is static, the request and window creation happen only when no
                // window is open for any provider.
                if (F10Window == null)
                {
                    MKTGetStkInfomationReq sendMsg = new MKTGetStkInfomationReq();
                    sendMsg.InfoSource = "vsta";
                    // A blank symbol falls back to the default code for the request only: symbolId
                    // "" sends GlobalContext.DefaultStockCode, while the window below still
                    // receives "".
                    sendMsg.StkID = string.IsNullOrWhiteSpace(symbolId) ? GlobalContext.DefaultStockCode : symbolId;

                    try
                    {
                        GlobalInfo.RequestCenter.ReqCenter.Request(sendMsg, Timeout.Short);
                    }
                    catch (Exception ex)
                    {
                        // The message box is queued on the UI dispatcher; a RequestException whose
                        // ErrorCode is "999999" is only logged.
                        CommonDispatcher.Dispatcher.BeginInvoke(new Action(delegate
                        {
                            // Any other exception type always shows the message box.
                            if (!(ex is RequestException) || ((RequestException)ex).ErrorCode != "999999")
                            {
                                MessageBox.Show(string.Format("请求信息失败，{0}", ex.Message), "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                        }));
                        LogHelper.LogErrMsg(ex);
                        e.Handled = true;
                        return;
                    }

                    // If CreateWindow returns null, F10Window stays null and the next F10 sends
                    // the request again.
                    F10Window = WindowManager.WindowCreator.CreateWindow("Cubic.DailyInformation.dll", "Cubic.DailyInformation.DefaultWindow");
                    if (F10Window != null)
                    {
                        F10Window.Parameters = symbolId;
                        F10Window.ShowMDI(WindowManager.MDIClient, null);
                        // Window_Closed resets the shared field, so a later F10 builds a fresh
                        // window.
                        F10Window.Window.Closed += new EventHandler(Window_Closed);
                    }
                }
                else
                {
                    // An open window is reused: only its Parameters change and it is activated,
                    // with no new request sent.
                    F10Window.Parameters = symbolId;
                    F10Window.ActiveWindow();
                }
                // Set whether or not a window was created, so the key stops routing further.
                e.Handled = true;
            }
        }

        void Window_Closed(object sender, EventArgs e)
        {
            // The handler is removed before the field is cleared; a newly created window
            // subscribes again by itself.
            F10Window.Window.Closed -= new EventHandler(Window_Closed);
            F10Window = null;
        }

        /// <summary>
        /// Shared by all F10Provider instances, so at most one such window is tracked at a time.
        /// </summary>
        private static WindowBase F10Window;
        private ControlBase Owner;
        public string SymbolID
        {
            get { return (string) GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }

        /// <summary>
        /// 不为空时以其返回值为准，仅当返回值的第一项为true时第二项有意义
        /// </summary>
        public System.Func<Tuple<bool, string>> GetSymbolIDFunc
        {
            get { return (System.Func<Tuple<bool, string>>)GetValue(GetSymbolIDFuncProperty); }
            set { SetValue(GetSymbolIDFuncProperty, value); }
        }

        /// <summary>
        /// With both properties left at their null defaults, F10 uses a null symbol and the request
        /// falls back to the default stock code.
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID", typeof (string),
            typeof (F10Provider), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty GetSymbolIDFuncProperty = DependencyProperty.Register("GetSymbolIDFunc", typeof(Func<Tuple<bool, string>>),
            typeof(F10Provider), new FrameworkPropertyMetadata(null));
    }
}
