/*
 * Code-behind for the system monitor window: it loads the server list from a data service, keeps a
 * flat list and a per-category list of servers, and shows one status tab per selected server next
 * to a fixed topology tab. OnLoaded runs Init and then InitCommands. Init builds the tab
 * collection, starts the asynchronous server fetch, subscribes to server-status messages and
 * attaches the two selection handlers. Those handlers keep SelectedServer and SelectedTab
 * consistent by finding or creating the matching tab. Commands change AllServers and
 * AllCategizedServers together after dialog saves or after a service call succeeds.
 */
namespace Cubic.SystemMonitorWindow {
    using QuadeRia.Common;
    using QuadeRia.Common.Commands;
    using QuadeRia.Common.Helpers;
    using Cubic.SystemMonitorWindow.Messages;
    using Cubic.SystemMonitorWindow.Models;
    using Cubic.SystemMonitorWindow.Views;
    using Cubic.Wizard;
    using Mgmt.Models;
    using Mgmt.Utilities;
    using Mgmt.Utilities.Messaging;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Linq;
    using System.ServiceModel;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;

    public partial class DefaultWindow : WindowBase
    {
        #region Fields (1)

        /// <summary>
        /// Taken from ServiceLocator in Init; every data call below uses it, so those calls work
        /// only after the window has loaded.
        /// </summary>
        private IDataService _dataService;

        #endregion Fields

        #region Constructors (1)

        public DefaultWindow()
        {
            // Loads the XAML by relative URI, because the ServerList element must exist before the
            // next line looks it up by name.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("DefaultWindow.xaml", UriKind.Relative));
            // A click on a server in the list shows its status.
            this.GetElementByName<ServerList>("ServerList").MouseLeftButtonUp += (s, e) => SelectServerCommand.Execute(new object[] { s, e });
        }

        #endregion Constructors

        #region Methods (17)

        // Protected Methods (1) 

        /// <summary>
        /// 窗体加载完毕后,初始化命令。
        /// </summary>
        protected override void OnLoaded() {
            // Init must run before InitCommands; the commands read ServerTabItems and the server
            // collections, which Init sets up or starts to fetch.
            base.OnLoaded();

            Init();
            InitCommands();
        }

        // Public Methods (1) 

        public override void OnDispose() {
            base.OnDispose();

            // Undoes what Init set up: clears the status cache and drops the message subscription,
            // so the messenger no longer calls back into a disposed window.
            ServerStatusCache.ClearAll();
            Messenger.Default.Unregister<ServerStatusReceivedMessage>(this);
        }

        // Private Methods (15) 

        private void Init()
        {
            //初始化ServerTabItems
            var tabItemCollection = new ObservableCollection<ServerTabItem>();

            // The topology tab is always first and cannot be closed; because its Server is null,
            // it is the tab chosen whenever SelectedServer is null.
            tabItemCollection.Add(new ServerTabItem()
            {
                CanClosed = false,
                ServerName = "拓扑图",
                Content = new TopologyView() { DataContext = this }
            });
            this.ServerTabItems = tabItemCollection;

            _dataService = ServiceLocator.GetService();
            GetAllServerInfos();
            // The cache is initialised before the status subscription, so status messages arrive
            // after the cache is ready.
            ServerStatusCache.Init();
            Messenger.Default.Register<ServerStatusReceivedMessage>(this, OnServerStatusReceived);
            // The handlers are attached last, so setting ServerTabItems above does not trigger
            // them.
            this.SelectedServerChanged += new PropertyChangedHandler(OnSelectedServerChanged);
            this.SelectedTabChanged += OnSelectedTabChanged;
        }

        private void OnSelectedTabChanged()
        {
            // Stops the loop with OnSelectedServerChanged: that handler sets SelectedTab, which
            // calls this method, which then finds the servers already equal and returns.
            if (SelectedTab.Server == this.SelectedServer)
                return;

            this.SelectedServer = SelectedTab.Server;

            if (SelectedServer == null)
            {
                var serverList = this.GetElementByName<ServerList>("ServerList");
            }
        }

        /// <summary>
        /// Refetches a server's counter definitions only when a status message carries an MD5 that
        /// differs from the one stored on the known server; messages for unknown server IDs, or
        /// those arriving before AllServers is loaded, are ignored.
        /// </summary>
        private void OnServerStatusReceived(ServerStatusReceivedMessage msg)
        {
            var counterDefinitionMd5 = msg.ServerStatus.CounterDefinitionMd5;
            var serverId = msg.ServerStatus.ServerID;
            if (AllServers.IsNullOrEmpty()) return;

            var server = AllServers.FirstOrDefault(s => s.ServerID == serverId);
            if (server == null || server.PerfCounterDefinitionMd5 == counterDefinitionMd5)
                return;

            updateCounterDefinition(server);
        }

        private void updateCounterDefinition(ServerInfo server)
        {
            // The callback replaces the whole definitions list only on success with a non-null
            // result; on error, the old definitions stay.
            _dataService.GetServersPerfCounterDefinitions(
                server.ServerID,
                (defs, ex) =>
                {
                    if (ex == null && defs != null)
                    {
                        // The list is swapped under a lock on the server object, so readers that
                        // lock the same object never see a half-finished change.
                        lock (server)
                        {
                            server.PerfCounterDefinitions = defs.ToList();
                        }
                    }
                });
        }

        private void OnSelectedServerChanged()
        {
            // Reuses an existing tab matched by reference; a null SelectedServer matches the
            // topology tab, so clearing the selection goes back to it.
            var serverTabItem =
                ServerTabItems
                    .FirstOrDefault(x => x.Server == this.SelectedServer);

            if (serverTabItem == null)
            {
                // The new ServerStatusDetail and the tab share the same server instance, so the
                // equality lookups in both handlers and in CloseTab find this tab later.
                serverTabItem = new ServerTabItem()
                                    {
                                        Content = new ServerStatusDetail()
                                        {
                                            Server = SelectedServer
                                        },
                                        Server = SelectedServer
                                    };
                ServerTabItems.Add(serverTabItem);
            }


            SelectedTab = serverTabItem;
        }

        private void GetAllServerInfos()
        {
            // IsBusy is cleared first in the callback, whether the result is a success or an
            // error.
            IsBusy = true;
            _dataService.GetAllServerInfos(
                (servers, ex) =>
                {
                    IsBusy = false;

                    if (ex == null)
                    {
                        if (servers != null)
                        {
                            AllServers = servers.ToObservableCollection();

                            AllCategizedServers = CategorizedServers.CategorizeServers(servers);
                        }
                        else
                        {
                            // A successful call with no list clears both collections, which
                            // returns them to their startup state.
                            AllServers = null;
                            AllCategizedServers = null;
                        }
                    }
                    else
                    {
                        var result = MessageBox.Show("获取服务器信息失败，是否重试？", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (result == MessageBoxResult.Yes)
                        {
                            // A Yes answer calls this method again, which sets IsBusy and starts a
                            // new request; the prompt repeats until the call succeeds or the user
                            // answers No.
                            GetAllServerInfos();
                        }
                    }
                });
        }

        #region 命令处理

        private void InitCommands()
        {
            // The generic type arguments fix what each command parameter must be: ServerInfo for
            // remove, edit, show and close, and a sender with MouseEventArgs for select.
            AddServerCommand = new DelegateCommand(AddServer);
            RemoveServerCommand = new DelegateCommand<ServerInfo>(RemoveServer);
            EditServerCommand = new DelegateCommand<ServerInfo>(EditServer);
            SwitchToTopologyViewCommand = new DelegateCommand(SwitchToTopologyView);
            ShowServerStatusDetailsCommand = new DelegateCommand<ServerInfo>(ShowServerStatusDetails);
            SelectServerCommand = new DelegateCommand<object, MouseEventArgs>(ServerLeftButtonDown);
            CloseTabCommand = new DelegateCommand<ServerInfo>(CloseTab);
        }

        /// <summary>
        /// 添加服务器处理函数
        /// </summary>
        private void AddServer()
        {
            var ss = new ServerSearch(AllServers);
            ss.ServerInfoSaved += (s, e) =>
            {
                foreach (var server in e.ServerInfos)
                {
                    var serverType = server.ServerType;
                    // Servers are matched by ServerID, so saving a server that is already known
                    // replaces the old instance instead of adding a duplicate.
                    var existed = AllServers.FirstOrDefault(se => se.ServerID == server.ServerID);
                    if (existed != null)
                    {
                        (AllServers).Remove(existed);
                    }
                    (AllServers).Add(server);

                    //添加到已分类的服务器集合中
                    var targetCollection =
                        AllCategizedServers
                            .Where(cs => (cs.ServerType & serverType) > 0)
                            .First()
                            .Servers;

                    // Category membership is tested with a bitwise AND of type flags, and First
                    // takes the first category that overlaps; the old instance is removed only
                    // from that category. When the server is new, existed is null, and
                    // Contains(null) just returns false.
                    if (targetCollection.Contains(existed))
                    {
                        targetCollection.Remove(existed);
                    }

                    targetCollection.Add(server);
                }
            };
            ss.ShowDialog(this);
        }

        /// <summary>
        /// 删除服务器
        /// </summary>
        private void RemoveServer(ServerInfo serverInfo)
        {
            var result = MessageBox.Show(this.Window, "您确定要删除该服务器吗？", "删除", MessageBoxButton.OKCancel, MessageBoxImage.Question);
            if (result == MessageBoxResult.OK)
            {
                IsBusy = true;
                _dataService.TryRemoveServerInfo(
                    serverInfo.ServerID,
                    ex =>
                    {
                        IsBusy = false;
                        if (ex == null)
                        {
                            AllServers.Remove(serverInfo);

                            AllCategizedServers
                                .First(cs => (cs.ServerType & serverInfo.ServerType) > 0)
                                .Servers
                                .Remove(serverInfo);

                        }
                        else
                        {
                            MessageBox.Show(this.Window, string.Format("删除服务器时发生错误：{0}", ex.Message), "删除失败", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }

                    });
            }
        }

        /// <summary>
        /// 编辑服务器
        /// </summary>
        private void EditServer(ServerInfo serverInfo)
        {
            var dialog = new ServerInfoEdit(serverInfo, ServerInfoEdit.Operation.Edit);
            dialog.ServerInfoSaved += (s, e) =>
            {
                // Only the first saved server is used; the old instance is removed from every
                // category because an edit may change the server's type and therefore its
                // category.
                var si = e.ServerInfos.First();
                var serverType = si.ServerType;
                AllServers.Remove(serverInfo);
                AllServers.Add(si);

                var row =
                    AllCategizedServers
                        .Where(cs => (cs.ServerType & serverType) > 0)
                        .First()
                        .Servers;
                foreach (var cs in AllCategizedServers)
                {
                    cs.Servers.Remove(serverInfo);
                }
                row.Add(si);
            };

            dialog.ShowDialog(this);
        }

        /// <summary>
        /// 切换至拓扑图
        /// </summary>
        private void SwitchToTopologyView()
        {
            // Setting SelectedServer to null makes OnSelectedServerChanged select the topology
            // tab.
            SelectedServer = null;
            SelectedType = null;
        }

        private void ShowServerStatusDetails(ServerInfo server)
        {
            var svc = ServiceLocator.GetService();
            // The basic system info request is made for every call, even when the server is
            // already selected; its callback only writes to the trace.
            svc.GetBasicSystemInfo(server.ServerID, this.GetBasicSystemInfoCallback);

            //获取当前所选服务器类型
            if (server != SelectedServer)
            {
                // Unlike the add and edit paths, the category is found by exact equality with
                // GetCategory's result rather than by flag overlap.
                var cat = CategorizedServers.GetCategory(server.ServerType);
                SelectedType =
                    AllCategizedServers
                    .Where(c => c.ServerType == cat)
                    .FirstOrDefault();

                var serverList = this.GetElementByName<ServerList>("ServerList");

                // Converts the category item to its container and then to an index, so the
                // accordion opens the section that holds the clicked server.
                var index =
                    serverList.Accordion.ItemContainerGenerator.IndexFromContainer(
                        serverList.Accordion.ItemContainerGenerator.
                            ContainerFromItem(SelectedType));
                serverList.SetSelectedItem(index);
                // SelectedServer is set last, after the list has moved to the right section, so
                // the tab switch follows the list selection.
                SelectedServer = server;
            }

        }

        private void GetBasicSystemInfoCallback(BasicSystemInfo basicSystemInfo, FaultException exception)
        {
            if (exception != null || basicSystemInfo == null)
                return;
            Trace.WriteLine(basicSystemInfo.OSVersion);
            foreach (var x in basicSystemInfo.CentrualProcessors)
            {
                Trace.WriteLine(x);
            }
            Trace.WriteLine(basicSystemInfo.RamBytes);
        }

        private void ServerLeftButtonDown(object sender, MouseEventArgs e)
        {
            var elment = e.OriginalSource as DependencyObject;

            // Climbs the visual tree from the clicked element to its ListBoxItem, because the
            // click usually lands on an element inside the item template rather than on the item
            // itself.
            while (elment != null && !(elment is System.Windows.Controls.ListBoxItem)) { elment = VisualTreeHelper.GetParent(elment); }

            // A click on empty space finds no ListBoxItem and is ignored.
            if (elment == null) return;

            ShowServerStatusDetails((elment as System.Windows.Controls.ListBoxItem).Content as ServerInfo);
        }

        private void CloseTab(ServerInfo server)
        {
            var serverTab =
                ServerTabItems.FirstOrDefault(x => x.Server == server);

            var index = ServerTabItems.IndexOf(serverTab);

            // Selects the tab to the left before removing this one. For tabs [Topology, A, B],
            // closing B (index 2) selects A and then removes index 2; since the topology tab at
            // index 0 cannot be closed, a closable tab is never at index 0.
            SelectedTab = ServerTabItems[index - 1];
            ServerTabItems.RemoveAt(index);
        }

        #endregion

        #endregion Methods
    }
}
