/*
 * Dialog window that lets the user add or edit one ServerInfo and saves it through an
 * IDataService. The two-argument constructor stores the original model, picks the caption from the
 * Operation, and flattens the model into bindable dependency properties, turning process names,
 * ports and connection endpoints into text. Saving runs through SaveCommand: it copies the
 * original model, writes back the name and description, and calls the add or modify service method
 * with a callback. On a successful callback the window raises ServerInfoSaved and closes; building
 * the copy needs _oriServerInfo, which only the two-argument constructor sets.
 */
using System.Linq;
using Cubic.Wizard;
using QuadeRia.Common.Commands;
using Mgmt.Models;
using Mgmt.Utilities;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Windows;
using System.Windows.Input;
using QuadeRia.Common.Helpers;

namespace Cubic.SystemMonitorWindow
{
	public class ServerInfoEdit : WindowBase
	{
		/// <summary>
		/// Decides whether save calls the add or the modify service method, and sets the window
		/// caption.
		/// </summary>
		public enum Operation { Add, Edit};

		#region Events
		/// <summary>
		/// Raised only after the data service reports success, with a list holding the single saved
		/// server.
		/// </summary>
		public event EventHandler<ServerInfoSavedEventArgs> ServerInfoSaved;
		#endregion

		#region 构造函数
		public ServerInfoEdit()
		{
			// Loads the XAML markup into this instance, so named elements and bindings exist
			// before the service and command are set up.
			Application.LoadComponent(this, XamlHelper.GetRelativeUri("ServerInfoEdit.xaml", UriKind.Relative));

			// Data service that save uses for both the add and the modify call.
			this._dataService = ServiceLocator.GetService();

            initCommands();
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so the XAML, data service and SaveCommand
		/// are in place before the model is copied into the properties.
		/// </summary>
		public ServerInfoEdit(ServerInfo serverInfo, Operation operation = Operation.Add) : this()
		{
			this._oriServerInfo = serverInfo;

			this.OpMode = operation;
			if (this.OpMode == Operation.Add)
				this.Caption = "添加服务器";
			else
				this.Caption = "编辑服务器";

			// Done last, after OpMode and Caption, so every bound field shows the model's values
			// when the window opens.
			this.transPropertyValueFromModel(serverInfo);
		}
		#endregion

		#region 公共属性
        //服务器ID
        public static readonly DependencyProperty ServerIDProperty =
            DependencyProperty.Register("ServerID", typeof(int?), typeof(ServerInfoEdit),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Each form field is a dependency property registered with BindsTwoWayByDefault, so XAML
        /// bindings write user edits back here without an explicit TwoWay mode; all of them start
        /// as null.
        /// </summary>
        public int? ServerID
        {
            get => (int?)GetValue(ServerIDProperty);
            set => SetValue(ServerIDProperty, value);
        }

        public event PropertyChangedHandler ServerIDChanged;//事务触发开关

        //服务器名称
        public static readonly DependencyProperty ServerNameProperty =
        DependencyProperty.Register("ServerName", typeof(string), typeof(ServerInfoEdit),
        new FrameworkPropertyMetadata(null,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));

        public string ServerName
        {
            get => (string)GetValue(ServerNameProperty);
            set => SetValue(ServerNameProperty, value);
        }

        public event PropertyChangedHandler ServerNameChanged;//事务触发开关
        //服务器类型
        public static readonly DependencyProperty ServerTypeProperty =
            DependencyProperty.Register("ServerType", typeof(ServerType?), typeof(ServerInfoEdit),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Nullable, so the field can stay empty until a model is loaded.
        /// </summary>
        public ServerType? ServerType
        {
            get => (ServerType?)GetValue(ServerTypeProperty);
            set => SetValue(ServerTypeProperty, value);
        }

        public event PropertyChangedHandler ServerTypeChanged;//事务触发开关

        //备注
        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(ServerInfoEdit),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        public string Description
        {
            get => (string)GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }

        public event PropertyChangedHandler DescriptionChanged;//事务触发开关

        //IP地址
        public static readonly DependencyProperty IPAddressProperty =
            DependencyProperty.Register("IPAddress", typeof(string), typeof(ServerInfoEdit),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        public string IPAddress
        {
            get => (string)GetValue(IPAddressProperty);
            set => SetValue(IPAddressProperty, value);
        }

        public event PropertyChangedHandler IPAddressChanged;//事务触发开关

        //服务器上托管的进程，形如process1,process2
        public static readonly DependencyProperty ProcessesStrProperty =
            DependencyProperty.Register("ProcessesStr", typeof(string), typeof(ServerInfoEdit),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Filled with process names joined by commas; for example, processes p1 and p2 give
        /// "p1,p2".
        /// </summary>
        public string ProcessesStr
        {
            get => (string)GetValue(ProcessesStrProperty);
            set => SetValue(ProcessesStrProperty, value);
        }

        public event PropertyChangedHandler ProcessesStrChanged;//事务触发开关

        //服务器上托管的服务端口，以逗号隔开
        public static readonly DependencyProperty ServicePortsStrProperty =
            DependencyProperty.Register("ServicePortsStr", typeof(string), typeof(ServerInfoEdit),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));


        /// <summary>
        /// Ports from every process, joined by commas in process order.
        /// </summary>
        public string ServicePortsStr
        {
            get => (string)GetValue(ServicePortsStrProperty);
            set => SetValue(ServicePortsStrProperty, value);
        }

        public event PropertyChangedHandler ServicePortsStrChanged;//事务触发开关

        //服务器连接的目标节点信息
        public static readonly DependencyProperty ConnEndpointsStrProperty =
            DependencyProperty.Register("ConnEndpointsStr", typeof(string), typeof(ServerInfoEdit),
           new FrameworkPropertyMetadata(null,
               FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
               ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// One line per connection target across all processes; each line lists the backup
        /// endpoints, then the main endpoint, separated by " | ".
        /// </summary>
        public string ConnEndpointsStr
        {
            get => (string)GetValue(ConnEndpointsStrProperty);
            set => SetValue(ConnEndpointsStrProperty, value);
        }

        public event PropertyChangedHandler ConnEndpointsStrChanged;//事务触发开关

        //操作类型
        public static readonly DependencyProperty OpModeProperty =
            DependencyProperty.Register("OpMode", typeof(Operation), typeof(ServerInfoEdit),
            new FrameworkPropertyMetadata(Operation.Add,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Defaults to Add, which the parameterless constructor keeps.
        /// </summary>
        public Operation OpMode
        {
            get => (Operation)GetValue(OpModeProperty);
            set => SetValue(OpModeProperty, value);
        }

        public event PropertyChangedHandler OpModeChanged;//事务触发开关

        //保存按钮命令
        public static readonly DependencyProperty SaveCommandProperty =
            DependencyProperty.Register("SaveCommand", typeof(ICommand), typeof(ServerInfoEdit),
            new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        /// <summary>
        /// Assigned once in initCommands, where it is wired to save and canSave.
        /// </summary>
        public ICommand SaveCommand
        {
            get => (ICommand)GetValue(SaveCommandProperty);
            set => SetValue(SaveCommandProperty, value);
        }
        #endregion

        #region 私有函数
        private void initCommands()
        {
            SaveCommand = new DelegateCommand(save, canSave);
        }

        private void save()
        {
            // Set before the callback-based service call; both callbacks clear it whether or not
            // the call failed.
            IsBusy = true;

            var serverInfo = this.generateModelFromProperty();

            // Add path: the event carries the server handed back by the service callback, not the
            // local copy.
            if (OpMode == Operation.Add)
                this._dataService.TryAddServerInfo(serverInfo,
                    (savedServerInfo, ex) =>
                    {
                        IsBusy = false;
                        // On failure the window stays open and no event is raised, so the user can
                        // try again.
                        if (ex == null)
                        {
                            if (ServerInfoSaved != null)
                                ServerInfoSaved(this, new ServerInfoSavedEventArgs(new List<ServerInfo> { savedServerInfo }));

                            this.Close();
                        }
                    });
            else
                this._dataService.TryModifyServerInfo(serverInfo,
                   ex =>
                   {
                       IsBusy = false;
                       if (ex == null)
                       {
                           if (ServerInfoSaved != null)
                               ServerInfoSaved(this, new ServerInfoSavedEventArgs(new List<ServerInfo> { serverInfo }));

                           this.Close();
                       }
                   });
        }

        /// <summary>
        /// Always true, so the command never disables the Save button.
        /// </summary>
        private bool canSave()
        {
            return true;
        }

        /// <summary>
        /// Closes the window without saving and without raising ServerInfoSaved.
        /// </summary>
        protected override void OnCancel()
        {
            this.Close();
        }

        /// <summary>
        /// 根据模型值设置属性值
        /// </summary>
        private void transPropertyValueFromModel(ServerInfo serverInfo)
        {
            this.ServerID = serverInfo.ServerID;
            this.ServerName = serverInfo.ServerName;
            this.ServerType = serverInfo.ServerType;
            this.Description = serverInfo.Description;
            // The address is shown as the text of the model's IpAddress.
            this.IPAddress = serverInfo.IpAddress.ToString();

            // With no process list, ProcessesStr, ServicePortsStr and ConnEndpointsStr keep their
            // previous values, which are null in a newly built window.
            if (serverInfo.Processes != null)
            {
                // Names are taken in list order, so ProcessesStr follows the order of Processes.
                var procs = serverInfo.Processes.Select(p => p.ProcessName);
                this.ProcessesStr = string.Join(",", procs);

                // Both lists gather entries from all processes and are joined again on every pass
                // of the loop below.
                var connEndpoints = new List<string>();
                var ports = new List<string>();
                foreach (ServerInfo.ProcessInfo proc in serverInfo.Processes)
                {
                    // Processes with no ports add nothing to the port list.
                    if (!proc.ServicePorts.IsNullOrEmpty())
                    {
                        var portsStr = proc.ServicePorts.Select(port => port.ToString());
                        ports.AddRange(portsStr);
                    }

                    if (proc.ConnectionTargets != null)
                    {
                        foreach (NetworkConnection conn in proc.ConnectionTargets)
                        {
                            string curPointStr;
                            // Without backups, the line is just the main endpoint's text.
                            if (conn.BackupEndpoints.IsNullOrEmpty())
                            {
                                curPointStr = conn.Endpoint.ToString();
                            }
                            else
                            {
                                // ToList makes a new list, so appending the main endpoint leaves
                                // the model's backup collection unchanged; for example, backups A
                                // and B with main C give "A | B | C".
                                var backupEndpoints = conn.BackupEndpoints.ToList();
                                backupEndpoints.Add(conn.Endpoint);

                                var endpointsStr = backupEndpoints.Select(ep => ep.ToString());
                                curPointStr = string.Join(" | ", endpointsStr);
                            }

                            connEndpoints.Add(curPointStr);
                        }
                    }

                    // Reassigned on every pass over the same growing lists, so after the last
                    // process the strings hold every port and endpoint; an empty process list
                    // leaves them unset.
                    this.ServicePortsStr = string.Join(",", ports);
                    // CRLF joins put each connection target on its own line.
                    this.ConnEndpointsStr = string.Join("\r\n", connEndpoints);
                }
            }
        }



        //验证用户输入属性值的有效性
        private bool validateUserInput()
        {
            return true;
        }

        /// <summary>
        /// 根据属性生成模型
        /// </summary>
        private ServerInfo generateModelFromProperty()
        {
            // Starts from a DeepClone of the model given to the two-argument constructor, so
            // fields the form does not write back keep their original values.
            var serverInfo = _oriServerInfo.DeepClone() as ServerInfo;

            // Only the name and description come from the form; ServerType, IPAddress and the
            // process, port and endpoint strings are not copied back.
            serverInfo.ServerName = this.ServerName;
            serverInfo.Description = this.Description;

            return serverInfo;
        }
        #endregion

        #region 私有字段
        private IDataService _dataService;
        /// <summary>
        /// Model passed to the two-argument constructor; generateModelFromProperty copies it on
        /// each save.
        /// </summary>
        private ServerInfo _oriServerInfo;
        #endregion
    }

    #region 数据获取确认事件参数
    /// <summary>
    /// Carries the saved servers to ServerInfoSaved handlers; this window always passes a
    /// one-element list.
    /// </summary>
    public class ServerInfoSavedEventArgs : EventArgs
    {
        public ServerInfoSavedEventArgs(IEnumerable<ServerInfo> serverInfos)
        {
            this.ServerInfos = serverInfos;
        }

        /// <summary>
        /// The private setter means the list is fixed once the arguments are built.
        /// </summary>
        public IEnumerable<ServerInfo> ServerInfos { get; private set; }
    }
    #endregion
}
