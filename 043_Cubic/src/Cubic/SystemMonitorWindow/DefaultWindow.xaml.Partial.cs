/*
 * Defines the window's bindable state: a view-mode enum, a tab model (ServerTabItem), and
 * dependency properties for the server collections, the current selection, the tab collection and
 * seven commands. All data properties are registered as two-way by default and journaled, and
 * share one change callback; the command properties share another. The code-behind in the other
 * part of this class fills these properties. Changes to SelectedServer and SelectedTab are handled
 * there to keep the selected server and the open tab in step. ServerTabItem reports its own
 * property changes through INotifyPropertyChanged, so bound tab headers and content update in
 * place.
 */
namespace Cubic.SystemMonitorWindow
{
    #region using 指令

    using System.Windows;
    using System.Windows.Input;

    using QuadeRia.Common.Commands;

    using Cubic.SystemMonitorWindow.Models;
    using Cubic.Wizard;

    using Mgmt.Models;

    #endregion using 指令

    #region 类

    public partial class DefaultWindow
    {
        #region 定义

        /// <summary>
        /// 视图控制；默认为UI设计器中视图
        /// </summary>
        public enum ViewMode
        {
            /// <summary>拓扑图</summary>
            Topology,

            /// <summary>详情、运行状态视图</summary>
            Details
        }

        /// <summary>
        /// 服务器选项卡集合的项
        /// </summary>
        public class ServerTabItem : System.ComponentModel.INotifyPropertyChanged
        {
            #region 变量

            /// <summary>
            /// Backing field for the tab header text; it is set directly for the topology tab and
            /// copied from the server's name when Server is assigned.
            /// </summary>
            private string _serverName;
            private ServerInfo _server;
            /// <summary>
            /// Starts as true, so every tab is closable unless told otherwise; Init creates the
            /// topology tab with false, and CloseTab relies on that tab staying at index 0.
            /// </summary>
            private bool _canClosed = true;
            /// <summary>
            /// The element shown as the tab's body: a TopologyView for the first tab, or a
            /// ServerStatusDetail for each server tab.
            /// </summary>
            private UIElement _content;

            #endregion

            #region INotifyPropertyChanged 成员

            /// <summary>
            /// 当对象的某属性的值更改时发生
            /// </summary>
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// 所有wpf属性变化时通知
            /// </summary>
            /// <param name="propertyName">属性名</param>
            protected virtual void OnPropertyChanged(string propertyName)
            {
                // Copies the delegate into a local (which shadows the event name) so that a
                // handler removed between the null check and the call cannot leave a null to
                // invoke.
                var PropertyChanged = this.PropertyChanged;

                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }

            #endregion

            /// <summary>
            /// 服务器名字
            /// </summary>
            public string ServerName
            {
                get
                {
                    return _serverName;
                }
                set
                {
                    // Stores the value and always raises the notification, even when the new text
                    // equals the old.
                    this._serverName = value;

                    OnPropertyChanged("ServerName");
                }
            }

            /// <summary>
            /// 对应的服务器实体
            /// </summary>
            public ServerInfo Server
            {
                get
                {
                    return _server;
                }
                set
                {
                    // Expects a non-null server, because the next line reads its name;
                    // OnSelectedServerChanged only builds new tabs when no existing tab matches,
                    // so a null selection maps to the topology tab and never reaches this setter.
                    this._server = value;
                    // Goes through the ServerName property, so listeners get a ServerName
                    // notification first and a Server notification second.
                    this.ServerName = _server.ServerName;
                    OnPropertyChanged("Server");
                }
            }

            /// <summary>
            /// Whether the tab may be closed; the value is only stored and announced here, and any
            /// enforcement happens in the bound view.
            /// </summary>
            public bool CanClosed
            {
                get
                {
                    return _canClosed;
                }
                set
                {
                    this._canClosed = value;
                    OnPropertyChanged("CanClosed");
                }
            }

            /// <summary>
            /// Notifies on every assignment, so a bound content presenter swaps to the new element.
            /// </summary>
            public UIElement Content
            {
                get
                {
                    return _content;
                }
                set
                {
                    this._content = value;
                    OnPropertyChanged("Content");
                }
            }
        }

        #endregion 定义

        #region 属性

        // Public Proterty (14)

        #region 窗体公共属性 - defaultWindow

        /// <summary>
        /// 当前的分类服务器
        /// </summary>
        public static readonly System.Windows.DependencyProperty AllCategizedServersProperty = DependencyProperty.Register(
            "AllCategizedServers", typeof(System.Collections.Generic.List<CategorizedServers>), typeof(DefaultWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));


        /// <summary>
        /// 所有服务器
        /// </summary>
        public static readonly System.Windows.DependencyProperty AllServersProperty = DependencyProperty.Register(
            "AllServers", typeof(System.Collections.ObjectModel.ObservableCollection<ServerInfo>), typeof(DefaultWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));


        /// <summary>
        /// 在运行状态视图中显示的服务器
        /// </summary>
        public static readonly System.Windows.DependencyProperty ServerToShowDetailProperty = DependencyProperty.Register(
            "ServerToShowDetail", typeof(ServerInfo), typeof(DefaultWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));


        /// <summary>
        /// 当前视图模式
        /// </summary>
        public static readonly System.Windows.DependencyProperty CurrentViewModeProperty = DependencyProperty.Register(
            "CurrentViewMode", typeof(ViewMode), typeof(DefaultWindow), new FrameworkPropertyMetadata(ViewMode.Topology, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// 当前选择的服务器
        /// </summary>
        public static readonly System.Windows.DependencyProperty SelectedServerProperty = DependencyProperty.Register(
            "SelectedServer", typeof(ServerInfo), typeof(DefaultWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// 当前所选的服务器选项卡
        /// </summary>
        public static readonly System.Windows.DependencyProperty SelectedTabProperty = DependencyProperty.Register(
            "SelectedTab", typeof(ServerTabItem), typeof(DefaultWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// 当前所选的服务器类型
        /// </summary>
        public static readonly System.Windows.DependencyProperty SelectedTypeProperty = DependencyProperty.Register(
            "SelectedType", typeof(CategorizedServers), typeof(DefaultWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));


        /// <summary>
        /// 当前所选的服务器类型的索引
        /// </summary>
        public static readonly System.Windows.DependencyProperty SelectedTypeIndexProperty = DependencyProperty.Register(
            "SelectedTypeIndex", typeof(int), typeof(DefaultWindow), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// 服务器选项卡的集合
        /// </summary>
        public static readonly System.Windows.DependencyProperty ServerTabItemsProperty = DependencyProperty.Register(
            "ServerTabItems", typeof(System.Collections.ObjectModel.ObservableCollection<ServerTabItem>), typeof(DefaultWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                                                                                                       | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));


        #endregion 窗体公共属性

        #region 命令 - DefaultWindow

        /// <summary>
        /// 添加服务器命令
        /// </summary>
        public static readonly System.Windows.DependencyProperty AddServerCommandProperty = DependencyProperty.Register(
            "AddServerCommand", typeof(ICommand), typeof(DefaultWindow), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));


        /// <summary>
        /// 删除服务器命令
        /// </summary>
        public static readonly System.Windows.DependencyProperty RemoveServerCommandProperty = DependencyProperty.Register(
            "RemoveServerCommand", typeof(ICommand), typeof(DefaultWindow), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));

        /// <summary>
        /// 编辑服务器命令
        /// </summary>
        public static readonly System.Windows.DependencyProperty EditServerCommandProperty = DependencyProperty.Register(
            "EditServerCommand", typeof(ICommand), typeof(DefaultWindow), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));


        /// <summary>
        /// 切换至拓扑图命令
        /// </summary>
        public static readonly System.Windows.DependencyProperty SwitchToTopologyViewCommandProperty = DependencyProperty.Register(
            "SwitchToTopologyViewCommand", typeof(ICommand), typeof(DefaultWindow), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));


        /// <summary>
        /// 在服务器状态详情视图中显示所选服务器命令
        /// </summary>
        public static readonly System.Windows.DependencyProperty ShowServerStatusDetailsCommandProperty = DependencyProperty.Register(
            "ShowServerStatusDetailsCommand", typeof(ICommand), typeof(DefaultWindow), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));

        /// <summary>
        /// 服务器选中命令
        /// </summary>
        public static readonly System.Windows.DependencyProperty SelectServerCommandProperty = DependencyProperty.Register(
            "SelectServerCommand", typeof(ICommand), typeof(DefaultWindow), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));

        /// <summary>
        /// 关闭服务器选项卡命令
        /// </summary>
        public static readonly System.Windows.DependencyProperty CloseTabCommandProperty = DependencyProperty.Register(
            "CloseTabCommand", typeof(ICommand), typeof(DefaultWindow), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));

        #endregion 命令

        #region 属性更改事件

        /// <summary>
        /// 当前的分类服务器更改时发生
        /// </summary>
        public event PropertyChangedHandler AllCategizedServersChanged;

        /// <summary>
        /// 所有服务器更改时发生
        /// </summary>
        public event PropertyChangedHandler AllServersChanged;

        /// <summary>
        /// 在运行状态视图中显示的服务器更改时发生
        /// </summary>
        public event PropertyChangedHandler ServerToShowDetailChanged;

        /// <summary>
        /// 当前视图模式更改时发生
        /// </summary>
        public event PropertyChangedHandler CurrentViewModeChanged;

        /// <summary>
        /// 当前选择的服务器更改时发生
        /// </summary>
        public event PropertyChangedHandler SelectedServerChanged;

        /// <summary>
        /// 当前所选的服务器选项卡更改时发生
        /// </summary>
        public event PropertyChangedHandler SelectedTabChanged;

        /// <summary>
        /// 当前所选的服务器类型更改时发生
        /// </summary>
        public event PropertyChangedHandler SelectedTypeChanged;

        /// <summary>
        /// 当前所选的服务器类型的索引更改时发生
        /// </summary>
        public event PropertyChangedHandler SelectedTypeIndexChanged;

        /// <summary>
        /// 服务器选项卡的集合更改时发生
        /// </summary>
        public event PropertyChangedHandler ServerTabItemsChanged;

        #endregion 属性更改事件

        /// <summary>
        /// 当前的分类服务器
        /// </summary>
        public System.Collections.Generic.List<CategorizedServers> AllCategizedServers
        {
            // The value is null until GetAllServerInfos gets a non-null result, and it goes back
            // to null when the service returns no servers; the add, edit and remove handlers
            // dereference it without a null check.
            get
            {
                return (System.Collections.Generic.List<CategorizedServers>)this.GetValue(AllCategizedServersProperty);
            }
            // Two-way bindings and styles write the dependency property directly without calling
            // this wrapper, so logic placed here would be skipped; react in the registered change
            // callback instead.
            set
            {
                this.SetValue(AllCategizedServersProperty, value);
            }
        }

        /// <summary>
        /// all of the server
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ServerInfo> AllServers
        {
            // Because this is an ObservableCollection, the Add and Remove calls in AddServer,
            // EditServer and RemoveServer update bound lists without replacing the property.
            get
            {
                return (System.Collections.ObjectModel.ObservableCollection<ServerInfo>)this.GetValue(AllServersProperty);
            }
            set
            {
                // Replacing the whole collection, as GetAllServerInfos does, changes the property
                // itself; adding to or removing from it does not.
                this.SetValue(AllServersProperty, value);
            }
        }

        /// <summary>
        /// 当前选择的服务器
        /// </summary>
        public ServerInfo SelectedServer
        {
            // A null value means the topology view; the topology tab's Server is also null, so
            // both selection handlers treat it as the match for no selection.
            get
            {
                return (ServerInfo)this.GetValue(SelectedServerProperty);
            }
            set
            {
                // Changing this drives tab switching: Init attaches OnSelectedServerChanged to
                // SelectedServerChanged, and that handler opens or reuses the tab for the new
                // server.
                this.SetValue(SelectedServerProperty, value);
            }
        }

        /// <summary>
        /// 当前所选的服务器选项卡
        /// </summary>
        public ServerTabItem SelectedTab
        {
            get
            {
                // Returns null until a tab is selected; OnSelectedTabChanged reads
                // SelectedTab.Server without checking for null.
                return (ServerTabItem)this.GetValue(SelectedTabProperty);
            }
            set
            {
                // OnSelectedServerChanged and CloseTab both set this; the resulting
                // OnSelectedTabChanged call stops early when the tab's server already equals
                // SelectedServer, which breaks the loop between the two handlers.
                this.SetValue(SelectedTabProperty, value);
            }
        }

        /// <summary>
        /// 当前所选的服务器类型
        /// </summary>
        public CategorizedServers SelectedType
        {
            get
            {
                // Holds one of the items in AllCategizedServers; ShowServerStatusDetails picks it
                // by category, and SwitchToTopologyView clears it to null.
                return (CategorizedServers)this.GetValue(SelectedTypeProperty);
            }
            set
            {
                this.SetValue(SelectedTypeProperty, value);
            }
        }


        /// <summary>
        /// 当前所选的服务器类型的索引
        /// </summary>
        public int SelectedTypeIndex
        {
            get
            {
                // The unboxing cast is valid only because the metadata default is the int 0 rather
                // than null; a null here would throw on the cast.
                return (int)this.GetValue(SelectedTypeIndexProperty);
            }
            set
            {
                this.SetValue(SelectedTypeIndexProperty, value);
            }
        }

        /// <summary>
        /// 服务器选项卡的集合
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ServerTabItem> ServerTabItems
        {
            get
            {
                // Null until Init assigns a collection whose first item is the topology tab;
                // OnSelectedServerChanged and CloseTab dereference it, so they depend on Init
                // having run.
                return (System.Collections.ObjectModel.ObservableCollection<ServerTabItem>)this.GetValue(ServerTabItemsProperty);
            }
            set
            {
                // Init assigns this before it attaches the selection handlers, so those handlers
                // never see a null collection.
                this.SetValue(ServerTabItemsProperty, value);
            }
        }


        /// <summary>
        /// 添加服务器命令
        /// </summary>
        public System.Windows.Input.ICommand AddServerCommand
        {
            get
            {
                // No default is registered in the metadata, so this and the other command
                // properties return null until InitCommands runs from OnLoaded.
                return (System.Windows.Input.ICommand)this.GetValue(AddServerCommandProperty);
            }
            // Replacing a command after load rebinds any control whose Command is bound to this
            // property.
            set
            {
                this.SetValue(AddServerCommandProperty, value);
            }
        }

        /// <summary>
        /// 删除服务器命令
        /// </summary>
        public ICommand RemoveServerCommand
        {
            get
            {
                // Holds a DelegateCommand<ServerInfo>, so the command parameter must be the server
                // to delete.
                return (ICommand)this.GetValue(RemoveServerCommandProperty);
            }
            set
            {
                this.SetValue(RemoveServerCommandProperty, value);
            }
        }

        /// <summary>
        /// 编辑服务器命令
        /// </summary>
        public ICommand EditServerCommand
        {
            get
            {
                // Holds a DelegateCommand<ServerInfo>; the parameter is the server whose edit
                // dialog opens.
                return (ICommand)this.GetValue(EditServerCommandProperty);
            }
            set
            {
                SetValue(EditServerCommandProperty, value);
            }
        }


        /// <summary>
        /// 切换至拓扑图命令
        /// </summary>
        public ICommand SwitchToTopologyViewCommand
        {
            get
            {
                // Holds a command that takes no parameter and clears both the selected server and
                // the selected type.
                return (ICommand)GetValue(SwitchToTopologyViewCommandProperty);
            }
            set
            {
                this.SetValue(SwitchToTopologyViewCommandProperty, value);
            }
        }


        /// <summary>
        /// 在服务器状态详情视图中显示所选服务器命令
        /// </summary>
        public ICommand ShowServerStatusDetailsCommand
        {
            get
            {
                // The parameter is the server to show; selecting a server that is already selected
                // only requests its basic system info.
                return (ICommand)this.GetValue(ShowServerStatusDetailsCommandProperty);
            }
            set
            {
                this.SetValue(ShowServerStatusDetailsCommandProperty, value);
            }
        }

        /// <summary>
        /// 服务器选中命令
        /// </summary>
        public ICommand SelectServerCommand
        {
            get
            {
                // Read at click time by the ServerList mouse handler attached in the constructor,
                // so it picks up the command that InitCommands assigns later.
                return (ICommand)GetValue(SelectServerCommandProperty);
            }
            set
            {
                SetValue(SelectServerCommandProperty, value);
            }
        }

        /// <summary>
        /// 关闭服务器选项卡命令
        /// </summary>
        public ICommand CloseTabCommand
        {
            get
            {
                // The parameter is the ServerInfo of the tab to close, not the ServerTabItem;
                // CloseTab looks the tab up by reference.
                return (ICommand)GetValue(CloseTabCommandProperty);
            }
            set
            {
                this.SetValue(CloseTabCommandProperty, value);
            }
        }

        #endregion 属性
    }

    #endregion 类
}
