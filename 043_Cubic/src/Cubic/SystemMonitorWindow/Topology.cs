/*
 * Draws the monitored servers as a network diagram of nodes and connection links, and colors them
 * by alarm state using cached server status. The AllServers collection drives the drawing: setting
 * or changing it rebuilds every node and link. Nodes are placed at positions loaded through
 * IDataService, and their positions are written back on dispose. A one-second timer, running only
 * while the window is visible, reapplies alarms from ServerStatusCache for each server. Mouse
 * movement tracks the hovered server for a tooltip that is refreshed on status messages, and
 * double-clicking a server node runs ServerDoubleClickCommand.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using Cubic.Wizard;
using Mgmt.Models;
using Mgmt.Utilities;
using TWaver;
using TWaver.Network;
using TWaver.Network.Interaction;
using Cubic.SystemMonitorWindow.Messages;
using Mgmt.Utilities.Messaging;
using Cubic.SystemMonitorWindow.Models;

namespace Cubic.SystemMonitorWindow
{
    /// <summary>
    /// Topology.xaml 的交互逻辑
    /// </summary>
    public class Topology : WindowBase
    {
        /// <summary>
        /// Supplies saved icon positions on load and receives them again on dispose.
        /// </summary>
        private IDataService _dataService;
        private Network _network;
        /// <summary>
        /// Ticks once per second to refresh alarm states. It is started in the constructor and
        /// stopped while the window is hidden and on dispose.
        /// </summary>
        private DispatcherTimer _updateTimer;
        /// <summary>
        /// Positions loaded from the data service. This stays null until a load succeeds, and until
        /// then getLoadedServerPosition returns null for every server.
        /// </summary>
        private List<ServerIconPosition> _serverIconPosition;

        /// <summary>
        /// A server whose last status is older than this 15-second span is shown with the timeout
        /// alarm, and the span is also formatted into that alarm's description.
        /// </summary>
        private static TimeSpan TimeOut = TimeSpan.FromSeconds(15);
        /// <summary>
        /// Alarm severities are registered when the type is first used and are shared by all
        /// Topology instances.
        /// </summary>
        private static AlarmSeverity TimeOutAlarm = AlarmSeverity.Register(310, "Timeout", "未收到监控消息",
            Colors.Gray, String.Format("从未收到消息或超过{0}秒未收到消息", TimeOut.TotalSeconds));

        private static AlarmSeverity DisconnectedAlarm = AlarmSeverity.Register(320, "Disconnected",
            "连接断开",
            Colors.Red, "连接断开");

        private static AlarmSeverity ProcessDownAlarm = AlarmSeverity.Register(330, "ProcessDown",
            "服务未启动", Colors.Red, "服务未启动");

        /// <summary>
        /// Maps server types to image resource keys. The same key is used as the registered image
        /// name, so node.Image can be set to it directly. Types not listed get a node with no
        /// image, and Database and ProphecyServer share one icon.
        /// </summary>
        private static Dictionary<ServerType, string> _serverTypeToResource = new Dictionary<ServerType, string>()
        {
            {ServerType.Gateway, "GatewayIcon"},
            {ServerType.MDS, "MDSIcon"},
            {ServerType.AppServer, "ApplicationServerIcon"},
            {ServerType.Database, "DatabaseServerIcon"},
            {ServerType.ProphecyServer, "DatabaseServerIcon"},
        };

        /// <summary>
        /// Label color for nodes, read from the GeneralTextBrush resource. Each node captures it
        /// when drawn, so a color change needs a redraw.
        /// </summary>
        private Color _foreground;

        public Topology()
        {
            // The markup must be loaded first, because the network element is looked up by name
            // right after.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("Topology.xaml", UriKind.Relative));
            _dataService = ServiceLocator.GetService();
            initColors();
            _network = GetElementByName<TWaver.Network.Network>("network");
            // Loading is asynchronous, so positions that arrive after nodes exist are applied by
            // updateServerIconPosition through this callback.
            _dataService.LoadTopology(serverIconPositionLoaded);
            _network.Interaction += _network_Interaction;
            _network.MouseMove += _network_MouseMove;
            
            _updateTimer = new DispatcherTimer();
            _updateTimer.Interval = TimeSpan.FromSeconds(1);
            _updateTimer.Tick += _updateTimer_Tick;
            _updateTimer.Start();
            MouseOverServerChanged += Topology_MouseOverServerChanged;
            Messenger.Default.Register<ServerStatusReceivedMessage>(this, serverStatusReceived);
            IsVisibleChanged += Topology_IsVisibleChanged;
            // Each image is registered at 54 by 54 under its resource key, which is the name
            // drawAllServers assigns to node.Image.
            foreach (KeyValuePair<ServerType, string> pair in _serverTypeToResource)
            {
                RegisterImage(pair.Value, pair.Key, 54, 54);
            }
        }
        

        protected override void OnWindowSkinsChanged(object sender, ThemeChangedArgs e)
        {
            base.OnWindowSkinsChanged(sender, e);
            // Label colors are set on each node at creation, so after the new theme color is read,
            // all nodes are rebuilt.
            initColors();
            drawAllServers();
        }

        private void initColors()
        {
            var brush = TryFindResource("GeneralTextBrush") as SolidColorBrush;
            // When the resource is missing or is not a solid brush, the previous color is kept.
            if (brush != null)
            {
                _foreground = brush.Color;
            }
        }

        /// <summary>
        /// 当窗口的显示状态变化时，开始或停止监控
        /// </summary>
        void Topology_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible)
            {
                _updateTimer.Start();
            }
            else
            {
                // While hidden, alarm states are not refreshed; the next tick after the window
                // shows again updates them.
                _updateTimer.Stop();
            }
        }

        /// <summary>
        /// 当鼠标移动服务器图标时显示提示
        /// </summary>
        void Topology_MouseOverServerChanged()
        {
            ToolTip tt = _network.ToolTip as ToolTip;
            if (MouseOverServer == null)
            {
                tt.IsOpen = false;
            }
            else
            {
                // Status is refreshed before opening so the tooltip shows the hovered server's
                // latest cached response.
                updateMouseOverServerStatus();
                tt.IsOpen = true;
            }
        }

        private void updateMouseOverServerStatus()
        {
            // With no cache entry for the server, the status becomes null instead of keeping the
            // previous server's status.
            var cache = ServerStatusCache.GetServerStatusCache(MouseOverServer.ServerID);
            if (cache != null)
            {
                MouseOverServerStatus = cache.GetReceivedLatestStatus();
            }
            else
            {
                MouseOverServerStatus = null;
            }
        }

        /// <summary>
        /// 捕捉鼠标移动在哪个服务器上
        /// </summary>
        void _network_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Point pointRelateToImage = e.GetPosition(_network);
            var node = _network.GetElement(e) as Node;
            if (node != null)
            {
                // Node IDs are the ServerInfo objects themselves, so the hovered node's ID is the
                // server; an ID of another type yields null.
                MouseOverServer = node.ID as ServerInfo;
            }
            else
            {
                MouseOverServer = null;
            }
        }

        /// <summary>
        /// 找到图形上双击的节点，执行命令
        /// </summary>
        void _network_Interaction(InteractionEvent evt)
        {
            // Only double-clicks on an element are handled; other interaction kinds are ignored.
            if (evt.Kind == "doubleClickElement")
            {
                var command = ServerDoubleClickCommand;
                var node = evt.Element as Node;
                if (node != null && command != null)
                {
                    ServerInfo server = node.ID as ServerInfo;
                    if (server != null)
                    {
                        ToolTip tt = _network.ToolTip as ToolTip;
                        if (tt != null)
                        {
                            // The tooltip is closed before the command runs so it does not stay
                            // open over whatever the command shows.
                            tt.IsOpen = false;
                        }
                        command.Execute(server);
                    }
                }
            }
        }

        public override void OnDispose()
        {
            // Positions are saved while the nodes still exist, before the timer stops and base
            // disposal runs.
            saveServerIconPosition();
            if (_updateTimer != null)
            {
                _updateTimer.Stop();
            }
            base.OnDispose();
        }

        #region 可用的属性

        public ObservableCollection<ServerInfo> AllServers
        {
            get { return (ObservableCollection<ServerInfo>)GetValue(AllServersProperty); }
            set { SetValue(AllServersProperty, value); }
        }
        public static readonly DependencyProperty AllServersProperty =
              DependencyProperty.Register("AllServers", typeof(ObservableCollection<ServerInfo>), typeof(Topology),
              new UIPropertyMetadata(null, OnAllServersChanged));


        private static void OnAllServersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Topology ctrl = d as Topology;
            ctrl.OnAllServersChanged(e);
        }

        /// <summary>
        /// The handler detaches from the old collection and attaches to the new one, so only the
        /// current collection triggers redraws. When the new value is null, the graph is left as it
        /// was drawn.
        /// </summary>
        private void OnAllServersChanged(DependencyPropertyChangedEventArgs e)
        {
            ObservableCollection<ServerInfo> oldColl = e.OldValue as ObservableCollection<ServerInfo>;
            if (oldColl != null)
            {
                oldColl.CollectionChanged -= this.ServersCollectionChanged;
            }
            ObservableCollection<ServerInfo> newColl = e.NewValue as ObservableCollection<ServerInfo>;
            if (newColl != null)
            {
                newColl.CollectionChanged += this.ServersCollectionChanged;
                drawAllServers();
            }
        }

        private void RegisterImage(string name, ServerType serverType, double width, double height)
        {
            // The image is looked up by server type and registered under the given name.
            // FindResource throws when the key is missing.
            var image = FindResource(_serverTypeToResource[serverType]) as BitmapImage;
            TWaver.Utils.RegisterImageByImageSource(name, image, width, height);
        }

        public ObservableCollection<ServerIconPosition> ServerPositions
        {
            get { return (ObservableCollection<ServerIconPosition>)GetValue(ServerPositionsProperty); }
            set { SetValue(ServerPositionsProperty, value); }
        }
        public static readonly DependencyProperty ServerPositionsProperty =
              DependencyProperty.Register("ServerPositions", typeof(ObservableCollection<ServerIconPosition>), typeof(Topology),
              new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public event PropertyChangedHandler ServerPositionsChanged;

        public ServerInfo MouseOverServer
        {
            get { return (ServerInfo)GetValue(MouseOverServerProperty); }
            set { SetValue(MouseOverServerProperty, value); }
        }

        public static readonly DependencyProperty MouseOverServerProperty =
              DependencyProperty.Register("MouseOverServer", typeof(ServerInfo), typeof(Topology),
              new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public event PropertyChangedHandler MouseOverServerChanged;

        public ServerStatusSubscriptionResponse MouseOverServerStatus
        {
            get { return (ServerStatusSubscriptionResponse)GetValue(MouseOverServerStatusProperty); }
            set { SetValue(MouseOverServerStatusProperty, value); }
        }

        public static readonly DependencyProperty MouseOverServerStatusProperty =
              DependencyProperty.Register("MouseOverServerStatus", typeof(ServerStatusSubscriptionResponse), typeof(Topology),
              new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public event PropertyChangedHandler MouseOverServerStatusChanged;


        /// <summary>
        /// Executed with the ServerInfo of a double-clicked node; while this is null, double-clicks
        /// do nothing.
        /// </summary>
        public DelegateCommand<ServerInfo> ServerDoubleClickCommand
        {
            get { return (DelegateCommand<ServerInfo>)GetValue(ServerDoubleClickCommandProperty); }
            set { SetValue(ServerDoubleClickCommandProperty, value); }
        }

        public static readonly DependencyProperty ServerDoubleClickCommandProperty =
            DependencyProperty.Register("ServerDoubleClickCommand", typeof(DelegateCommand<ServerInfo>), typeof(Topology),
            new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        #endregion

        /// <summary>
        /// Messages for other servers are ignored, so the tooltip status changes only for the
        /// hovered server.
        /// </summary>
        private void serverStatusReceived(ServerStatusReceivedMessage msg)
        {
            if (MouseOverServer != null && msg.ServerStatus.ServerID == MouseOverServer.ServerID)
            {
                updateMouseOverServerStatus();
            }
        }

        private void serverIconPositionLoaded(List<ServerIconPosition> position, FaultException ex)
        {
            // On a fault the loaded positions stay null, and every node keeps the position it was
            // drawn at.
            if (ex == null)
            {
                _serverIconPosition = position;
            }
            updateServerIconPosition();
        }

        /// <summary>
        /// 在加载完服务器图标位置之后，更新服务器图标
        /// </summary>
        private void updateServerIconPosition()
        {
            if(AllServers == null)
            {
                return;
            }

            foreach (var server in AllServers)
            {
                // Only servers whose node already exists are moved; servers drawn later pick up
                // the positions in drawAllServers.
                Node node = _network.ElementBox.GetDataByID(server) as Node;
                if (node != null)
                {
                    var pos = getLoadedServerPosition(server.ServerID);
                    if (pos != null)
                    {
                        node.Location = new System.Windows.Point(pos.Value.X, pos.Value.Y);
                    }
                }
            }
        }

        private void _updateTimer_Tick(object sender, EventArgs e)
        {
            // Runs every second while the window is visible; with no servers there is nothing to
            // refresh.
            if (AllServers.IsNullOrEmpty())
            {
                return;
            }

            foreach (var server in AllServers)
            {
                updateServersView(server);
            }
        }


        /// <summary>
        /// 根据在内存当中保存的服务器状态，更新相应的服务器在图形中服务器节点和连接
        /// </summary>
        private void updateServersView(ServerInfo server)
        {
            var serverStatus = ServerStatusCache.GetServerStatusCache(server.ServerID);
            var serverNode = findNodeRepresentingServer(server);
            if (serverNode == null)
            {
                return;
            }

            var now = QuadeRia.Common.Helpers.DateTimeHelper.Now;
            // Alarms are cleared first so each tick shows only the current state and alarms do not
            // pile up across ticks.
            serverNode.AlarmState.Clear();
            if (serverStatus == null)
            {
                // No cache entry means no status has been received for this server, which is shown
                // as a timeout.
                serverNode.AlarmState.IncreaseNewAlarm(TimeOutAlarm);
                return;
            }
            var status = serverStatus.GetReceivedLatestStatus();
            // For example, if the last status was received 20 seconds ago, 20 > 15, so the node
            // shows only the timeout alarm and neither process nor link alarms are evaluated on
            // this tick.
            if (now - serverStatus.LastReceivedTime > TimeOut)
            {
                serverNode.AlarmState.IncreaseNewAlarm(TimeOutAlarm);
                return;
            }

            // Node alarms come from process states, and link alarms come from the connection
            // states in the same response.
            updateServerNodeStatus(serverNode, status);
            updateLinksStatus(server, status);
        }

        /// <summary>
        /// 根据监控返回的服务器状态更新节点上的报警状态
        /// </summary>
        private void updateServerNodeStatus(TWaver.Node serverNode, ServerStatusSubscriptionResponse serverStatus)
        {

            // With no process list, the node keeps its cleared state with no alarm.
            if (serverStatus.ProcessStatus == null)
            {
                return;
            }

            // Every process not in the Running state adds one ProcessDownAlarm, so two stopped
            // processes add the alarm twice.
            var allDownProcesses = serverStatus.ProcessStatus.Where(ps => ps.Status != ProcessRunningStatus.Running);
            foreach (var ps in allDownProcesses)
            {
                serverNode.AlarmState.IncreaseNewAlarm(ProcessDownAlarm);
            }
        }

        /// <summary>
        /// 根据服务器状态更新点和点之间的连线上的报警状态
        /// </summary>
        private void updateLinksStatus(ServerInfo serverInfo, ServerStatusSubscriptionResponse serverStatus)
        {
            // Walks the same process and target pairs that drawAllServers turned into links.
            if (serverInfo.Processes != null)
            {
                foreach (var proc in serverInfo.Processes)
                {
                    if (proc.ConnectionTargets != null)
                    {
                        foreach (var target in proc.ConnectionTargets)
                        {
                            // A fresh ConnDefinition is built for the lookup, so finding the link
                            // depends on ConnDefinition equality matching the instance used as the
                            // link ID when drawing.
                            var connDefinition = new ConnDefinition()
                            {
                                Process = proc,
                                RemoteEndpoint = target.Endpoint
                            };
                            var conn = findLinkRepresentingConnection(connDefinition);
                            // Targets without a drawn link, such as endpoints that no listed
                            // server owns, are skipped.
                            if (conn != null)
                            {
                                conn.AlarmState.Clear();
                                bool connected = isLinkConnected(target.Endpoint, proc.ProcessName, serverStatus);
                                if (!connected)
                                {
                                    // A disconnected link gets both the disconnected and the
                                    // timeout alarm.
                                    conn.AlarmState.IncreaseNewAlarm(DisconnectedAlarm);
                                    conn.AlarmState.IncreaseNewAlarm(TimeOutAlarm);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 判断某个指定的连接是否连接成功
        /// </summary>
        private bool isLinkConnected(IPEndPoint endpoint, string processName, ServerStatusSubscriptionResponse serverStatus)
        {
            bool connected = false;
            if (serverStatus.ProcessStatus != null)
            {
                // Only the first status entry whose process name matches, ignoring case, is
                // checked.
                var first = serverStatus.ProcessStatus.FirstOrDefault(p => string.Equals(p.ProcessName, processName, StringComparison.OrdinalIgnoreCase));
                if (first != null && first.ConnectionStatus != null)
                {
                    // The link counts as connected when any connection status of that process has
                    // an established connection whose remote endpoint equals the target, as
                    // compared by IpEndpointComparer.
                    var matched = first.ConnectionStatus.Where(cs => !cs.EstablishedConnection.IsNullOrEmpty() && cs.EstablishedConnection.Any(c => IpEndpointComparer.Equals(c.RemoteEndPoint, endpoint)));
                    if (matched.Any())
                    {
                        connected = true;
                    }
                }
            }
            return connected;
        }

        /// <summary>
        /// 找到某个服务器在图中对应的节点
        /// </summary>
        private TWaver.Node findNodeRepresentingServer(ServerInfo server)
        {
            // Nodes use their ServerInfo as ID, so the lookup is by that object.
            return _network.ElementBox.GetDataByID(server) as TWaver.Node;
        }

        /// <summary>
        /// 找到某个连接定义在图中对应的线条
        /// </summary>
        private TWaver.Link findLinkRepresentingConnection(ConnDefinition conn)
        {
            return _network.ElementBox.GetDataByID(conn) as TWaver.Link;
        }

        private void ServersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            drawAllServers();
        }

        /// <summary>
        /// 根据服务器列表重绘图形
        /// </summary>
        private void drawAllServers()
        {
            // Every node and link is removed and rebuilt from AllServers, with nodes placed at
            // loaded positions or the default, so unsaved drags are lost. A null AllServers leaves
            // the graph empty.
            _network.ElementBox.Clear();
            if (AllServers == null)
            {
                return;
            }

            // All nodes are added in a first pass so the second pass can find both ends of each
            // link.
            foreach (var server in AllServers)
            {
                TWaver.Node node = new TWaver.Node(server);
                node.Name = server.ServerName;
                if (_serverTypeToResource.ContainsKey(server.ServerType))
                {
                    node.Image = _serverTypeToResource[server.ServerType];
                }
                // Uses the loaded position, or 40,40 when none is known.
                node.Location = getAvailablePosition(server.ServerID);
                node.SetStyle("label.color", _foreground);
                _network.ElementBox.Add(node);
            }

            foreach (var server in AllServers)
            {
                var connDefs = getServersAllConnectionDefinitions(server);
                foreach (var conn in connDefs)
                {
                    var remotes = AllServers;
                    // The remote end is the first listed server that owns the target endpoint;
                    // connections to endpoints that no listed server owns get no link.
                    var remoteServer = remotes.FirstOrDefault(s => s.EndpointExist(conn.RemoteEndpoint));
                    if (remoteServer != null)
                    {
                        var sourceNode = _network.ElementBox.GetDataByID(remoteServer) as Node;
                        if (sourceNode != null)
                        {
                            var targetNode = _network.ElementBox.GetDataByID(server) as Node;
                            // The link's ID is the ConnDefinition, which updateLinksStatus later
                            // looks up. The link joins the node of the server declaring the target
                            // with the node of the server owning the endpoint.
                            TWaver.Link link = new TWaver.Link(conn, targetNode, sourceNode);
                            _network.ElementBox.Add(link);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 取出某个服务器在连接配置当中的定义
        /// </summary>
        private List<ConnDefinition> getServersAllConnectionDefinitions(ServerInfo server)
        {
            // Produces one definition per process and connection target, or an empty list when the
            // server has no processes or targets.
            List<ConnDefinition> conds = new List<ConnDefinition>();
            if (server.Processes != null)
            {
                foreach (var proc in server.Processes)
                {
                    if (proc.ConnectionTargets != null)
                    {
                        foreach (var target in proc.ConnectionTargets)
                        {
                            ConnDefinition conn = new ConnDefinition();
                            conn.Process = proc;
                            conn.RemoteEndpoint = target.Endpoint;
                            conds.Add(conn);
                        }
                    }
                }
            }
            return conds;
        }

        /// <summary>
        /// 获得已加载的服务器位置
        /// </summary>
        private Point? getLoadedServerPosition(int serverId)
        {
            if (_serverIconPosition == null)
            {
                return null;
            }
            // If several saved entries share a server ID, the first one is used.
            var pos = _serverIconPosition.Where(sip => sip.ServerID == serverId).FirstOrDefault();
            if (pos == null)
            {
                return null;
            }
            return new Point(pos.X, pos.Y);
        }

        private Point getAvailablePosition(int serverId)
        {
            var pos = this.getLoadedServerPosition(serverId);
            if (pos == null)
            {
                // Servers with no saved position all start at the same point, 40,40, and overlap
                // until moved.
                pos = new Point(40, 40);
            }
            return pos.Value;
        }

        /// <summary>
        /// 保存服务器图标的位置
        /// </summary>
        private void saveServerIconPosition()
        {
            // With no servers, nothing is sent to the data service.
            if (AllServers == null)
            {
                return;
            }
            var lst = new List<ServerIconPosition>();
            foreach (var server in AllServers)
            {
                Node node = _network.ElementBox.GetDataByID(server) as Node;
                if (node != null)
                {
                    var pos = new ServerIconPosition();
                    pos.ServerID = server.ServerID;
                    // Coordinates are truncated to int, so a node at X 120.8 is saved as 120.
                    pos.X = (int)node.X;
                    pos.Y = (int)node.Y;
                    lst.Add(pos);
                }
            }
            
            // Saving takes no callback, so a failed save is not reported here.
            _dataService.SaveTopology(lst);
        }
    }
}
