/*
 * Shows one window that lists service connections with their connection state and lets the user
 * reconnect them. The window is a lazily created shared instance whose constructor subscribes to
 * ConnectionCenter status events. Each event is marshalled to the UI thread and updates
 * ConnectionItems under its SyncRoot lock. The list itself is filled only on first activation,
 * from BusinessCenter's ConnectionInfos. Reconnect commands guard on IsBusy, do the network work
 * on the thread pool, fall back to ConnectByLogon, and then return to the dispatcher to set
 * ReConnectInfo, refresh IsCanReConnect and clear IsBusy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;
using Cubic.Connection;
using QuadeRia.Common.Commands;
using QuadeRia.Common;
using Cubic.CommonComponents;
using Cubic.Business;
using Cubic.Account;

namespace Cubic
{
    /// <summary>
    /// ReConnectWindow.xaml 的交互逻辑
    /// </summary>
    public class ConnectInfoWindow : WindowBase
    {
        /// <summary>
        /// The shared instance; OnDispose clears it, so the next GetConnectInfoWindow call builds a
        /// new window.
        /// </summary>
        private static ConnectInfoWindow ConnectInfoWindowObject;
        public static ConnectInfoWindow GetConnectInfoWindow()
        {
            if (ConnectInfoWindowObject == null)
                ConnectInfoWindowObject = new ConnectInfoWindow();
            return ConnectInfoWindowObject;
        }

        /// <summary>
        /// Stays null until OnFirstActived, and status events that arrive before that are dropped.
        /// </summary>
        public ObservableCollection<ServciceConnectionInfo> ConnectionItems
        {
            get { return (ObservableCollection<ServciceConnectionInfo>)GetValue(ConnectionItemsProperty); }
            set { SetValue(ConnectionItemsProperty, value); }
        }

        public static readonly DependencyProperty ConnectionItemsProperty =
            DependencyProperty.Register("ConnectionItems", typeof(ObservableCollection<ServciceConnectionInfo>),
            typeof(ConnectInfoWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));



        /// <summary>
        /// True when at least one listed connection can be reconnected by hand; UpdateState
        /// computes it.
        /// </summary>
        public bool IsCanReConnect
        {
            get { return (bool)GetValue(IsCanReConnectProperty); }
            set { SetValue(IsCanReConnectProperty, value); }
        }

        public static readonly DependencyProperty IsCanReConnectProperty =
            DependencyProperty.Register("IsCanReConnect", typeof(bool),
            typeof(ConnectInfoWindow),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        public string ReConnectInfo
        {
            get { return (string)GetValue(ReConnectInfoProperty); }
            set { SetValue(ReConnectInfoProperty, value); }
        }

        public static readonly DependencyProperty ReConnectInfoProperty =
            DependencyProperty.Register("ReConnectInfo", typeof(string),
            typeof(ConnectInfoWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));



        /// <summary>
        /// Private, so instances come only from GetConnectInfoWindow. The StatusChanged
        /// subscription lasts until OnDispose.
        /// </summary>
        private ConnectInfoWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri(@"MainWindow\ConnectInfoWindow.xaml", UriKind.Relative));
            ConnectionCenter.ConnCenter.StatusChanged += new EventHandler<ConnectionCenterEventArgs>(ConnCenter_StateChange);
        }

        void ConnCenter_StateChange(object sender, ConnectionCenterEventArgs e)
        {
            // Events may come from any thread. Invoke runs the list update on the UI thread and
            // blocks the raising thread until it finishes.
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    switch (e.EventType)
                    {
                        case ConnectionCenterEventType.ConnectionClosed:
                            if (this.ConnectionItems != null)
                            {
                                lock (((ICollection)ConnectionItems).SyncRoot)
                                {
                                    var info = ConnectionItems.FirstOrDefault(x => x.Connection == e.Connection);
                                    if (info != null)
                                    {
                                        info.IsConnectSuccess = false;
                                        // A closed connection can be reconnected by hand only when
                                        // it is not already reconnecting automatically.
                                        info.IsCanReConnect = !info.Connection.IsAutoReConnecting;
                                    }
                                }
                            }
                            break;
                        case ConnectionCenterEventType.ConnectionReady:
                            if (this.ConnectionItems != null)
                            {
                                lock (((ICollection)ConnectionItems).SyncRoot)
                                {
                                    var info = ConnectionItems.FirstOrDefault(x => x.Connection == e.Connection);
                                    if (info != null)
                                    {
                                        info.IsConnectSuccess = true;
                                        info.IsCanReConnect = false;
                                    }
                                }
                            }
                            break;
                        case ConnectionCenterEventType.AddConnection:
                            if (this.ConnectionItems != null)
                            {
                                lock (((ICollection)ConnectionItems).SyncRoot)
                                {
                                    // Skips connections that are already listed and connections
                                    // for the login service.
                                    if (!ConnectionItems.Any(x => x.Connection == e.Connection)
                                        && e.Service != NorraBex.Service.ConstService.Login)
                                    {
                                        ConnectionItems.Add(new ServciceConnectionInfo(e.Connection));
                                    }
                                }
                            }
                            break;
                        case ConnectionCenterEventType.RemoveConnection:
                            if (this.ConnectionItems != null)
                            {
                                lock (((ICollection)ConnectionItems).SyncRoot)
                                {
                                    var info = ConnectionItems.FirstOrDefault(x => x.Connection == e.Connection);
                                    if (info != null)
                                    {
                                        ConnectionItems.Remove(info);
                                    }
                                }
                            }
                            break;
                    }
                    // Runs after every event, including event types the switch does not handle.
                    UpdateState();
                }));
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            ConnectionItems = new ObservableCollection<ServciceConnectionInfo>();
            if(BusinessCenter.ConnectionCenter.ConnectionInfos != null)
            {
                lock(((ICollection)ConnectionItems).SyncRoot)
                {
                    foreach (ConnectionInfo info in BusinessCenter.ConnectionCenter.ConnectionInfos)
                    {
                        // The initial success flag comes from the connection's IsReady;
                        // IsCanReConnect keeps whatever ServciceConnectionInfo sets by default.
                        ConnectionItems.Add(new ServciceConnectionInfo(info) { IsConnectSuccess = info.IsReady });
                    }
                }
            }
            UpdateState();
        }
        private void UpdateState()
        {
            // For example, three items where one closed without auto-reconnect give true; a null
            // list gives false.
            IsCanReConnect = ConnectionItems != null && ConnectionItems.Any(x => x.IsCanReConnect);
        }

        public override void OnDispose()
        {
            base.OnDispose();
            ConnectionCenter.ConnCenter.StatusChanged -= ConnCenter_StateChange;
            // Clearing the static reference makes GetConnectInfoWindow create a new window next
            // time.
            ConnectInfoWindowObject = null;
        }


        public IControlCommand ButtonClickCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    Close();
                });
            }
        }





        /// <summary>
        /// Texts shown through ReConnectInfo during and after reconnect attempts.
        /// </summary>
        private static readonly string ReConnectBegin = "重连中...";
        private static readonly string ReConnectFailed = "重连失败！";
        private static readonly string ReConnectSuccess = "";

        public ICommand ReconnectCommand
        {
            get
            {
                return new DelegateCommand<ServciceConnectionInfo>((info) =>
                {
                    // Ignores the request when there is no item, the item cannot be reconnected,
                    // or a reconnect is already running. IsBusy is the guard shared with
                    // AllReConnectCommand.
                    if (info == null || !info.IsCanReConnect)
                        return;
                    if (IsBusy)
                        return;
                    IsBusy = true;
                    ReConnectInfo = ReConnectBegin;
                    bool isReConnect = false;
                    // Runs the connection work on the thread pool so the UI stays responsive;
                    // isReConnect carries the outcome into the finally block.
                    System.Threading.ThreadPool.QueueUserWorkItem(x => {
                        try
                        {
                            if (ConnectionCenter.ConnCenter.ReConnect(info.Connection))
                            {
                                isReConnect = true;
                            }
                            else
                            {
                                // If the single reconnect fails, falls back to logging on again
                                // and connecting all services.
                                ConnectByLogon();
                            }
                           
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogErrMsg(ex.ToString());
                        }
                        finally
                        {
                            // Runs on the UI thread whether or not the work threw. The success
                            // text is set here only after a direct reconnect; otherwise the text
                            // from ConnectByLogon, or the "in progress" text if an exception came
                            // first, stays. IsBusy is then released.
                            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                                {
                                    if (isReConnect) ReConnectInfo = ReConnectSuccess;
                                    UpdateState();
                                    IsBusy = false;
                                }));
                        }
                    });
                });
            }
        }


        public ICommand AllReConnectCommand
        {
            get
            {
                return new ControlCommand(info =>
                {
                    if (IsBusy)
                        return;
                    IsBusy = true;
                    ReConnectInfo = ReConnectBegin;

                    System.Threading.ThreadPool.QueueUserWorkItem(x => {
                        try
                        {               
                            ConnectByLogon();
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogErrMsg(ex.ToString());
                        }
                        finally
                        {
                            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                                {
                                    // The final text comes from the items' flags, which the
                                    // ConnectionReady and ConnectionClosed events update, and it
                                    // overrides ConnectByLogon's text. For example, with 4 items
                                    // and one still false, the result is the failure text.
                                    if(ConnectionItems.Any(y=>y.IsConnectSuccess == false))
                                    {
                                         ReConnectInfo = ReConnectFailed;
                                    }
                                    else
                                    {
                                        ReConnectInfo = ReConnectSuccess;
                                    }

                                    UpdateState();
                                    IsBusy = false;
                                }));
                        }
                    });
                });
            }
        }

        /// <summary>
        /// Same fallback as ReconnectCommand, but it runs synchronously on the caller's thread.
        /// </summary>
        private void ReConnectionByServiceInfo(ServciceConnectionInfo info)
        {
            if (info == null)
                return;

            if (ConnectionCenter.ConnCenter.ReConnect(info.Connection))
            {
                ReConnectInfo = ReConnectSuccess;
            }
            else
            {
                ConnectByLogon();
            }
            
        }

        private void ConnectByLogon()
        {
            try
            {
                // Sets the logon connection first, then connects all services with the Trade and
                // None arguments and the long timeout.
                ConnectionCenter.ConnCenter.SetLogonConnection();

                ConnectionCenter.ConnCenter.AllServiceConnection(NorraBex.Service.ConstService.Trade,
                        NorraBex.Service.ConstService.None, Cubic.Connection.Timeout.Long);
                ReConnectInfo = ReConnectSuccess;
            }
            catch (ServiceCenterNameChangedException ex)
            {
                // The service center changed: the user is told, the attempt is marked failed and
                // the main window is closed so the user has to log in again.
                MessageBox.Show("服务中心切换，需重新登录？", "提示", MessageBoxButton.OK, MessageBoxImage.Question, MessageBoxResult.OK);
                LogHelper.LogErrMsg(ex.ToString());
                ReConnectInfo = ReConnectFailed;
                if (Application.Current.MainWindow != null)
                    Application.Current.MainWindow.Close();

            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex.ToString());
                ReConnectInfo = ReConnectFailed;
            }
            finally
            {
                // Releases the login connection on the thread pool after every outcome; errors
                // from the release are only logged.
                System.Threading.ThreadPool.QueueUserWorkItem(x=>
                    {
                        try
                        {
                            ConnectionCenter.ConnCenter.RemoveLoginConnection();
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogErrMsg("释放登录连线异常 {0}", ex.ToString());
                        }
                    });
                
            }
        }
    }
}
