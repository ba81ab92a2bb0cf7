/*
 * Shows live status for the server held in Server. The window listens on the default Messenger for
 * status-received messages. When a message's server ID matches Server.ServerID, it reads the
 * latest response from that server's ServerStatusCache and copies it into the ServerStatusModel
 * held in ServerStatus. Clearing sets ServerStatus to null, and the next update lazily builds a
 * new model. The drive, process, connection and counter collections are kept in place and synced
 * through CommonModelWrapper.SyncCollection. The Messenger registration made in the constructor
 * stays until OnDispose removes it.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Cubic.Wizard;
using Cubic.SystemMonitorWindow.Messages;
using Mgmt.Utilities.Messaging;
using Mgmt.Models;
using QuadeRia.Common.Helpers;
using System.Collections.Generic;
using Cubic.SystemMonitorWindow.Models;
using Mgmt.Utilities;
using System.Linq;

namespace Cubic.SystemMonitorWindow
{
    public class ServerStatusDetail : WindowBase
    {
        #region Properties
        public ServerInfo Server
        {
            get { return (ServerInfo)GetValue(ServerProperty); }
            set { SetValue(ServerProperty, value); }
        }

        public event PropertyChangedHandler ServerChanged;
        /// <summary>
        /// BindsTwoWayByDefault makes bindings to Server TwoWay unless they say otherwise, and
        /// Journal marks the value for the navigation journal.
        /// </summary>
        public static readonly DependencyProperty ServerProperty =
            DependencyProperty.Register("Server", typeof(ServerInfo), typeof(ServerStatusDetail),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        public ServerStatusModel ServerStatus
        {
            get { return (ServerStatusModel)GetValue(ServerStatusProperty); }
            set { SetValue(ServerStatusProperty, value); }
        }

        public event PropertyChangedHandler ServerStatusChanged;
        /// <summary>
        /// Holds the model the XAML binds to; it is null while there is no server, cache entry or
        /// received response to show.
        /// </summary>
        public static readonly DependencyProperty ServerStatusProperty =
            DependencyProperty.Register("ServerStatus", typeof(ServerStatusModel), typeof(ServerStatusDetail), 
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        #endregion

        #region Constructors
        public ServerStatusDetail()
        {
            // Loads the XAML for this window through a relative URI.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("ServerStatusDetail.xaml", UriKind.Relative));

            // Keeps this window registered with the shared Messenger until OnDispose unregisters
            // it.
            Messenger.Default.Register<ServerStatusReceivedMessage>(this, onServerStatusReceived);

            this.ServerChanged += new PropertyChangedHandler(ServerStatusDetail_ServerChanged);
        }
        #endregion

        public override void OnDispose()
        {
            // Removes the constructor's registration so later status messages no longer reach this
            // window.
            Messenger.Default.Unregister<ServerStatusReceivedMessage>(this);

            base.OnDispose();
        }

        /// <summary>
        /// Clears before reloading so nothing from the previous server stays visible; if the new
        /// server has no cached response, ServerStatus stays null.
        /// </summary>
        private void ServerStatusDetail_ServerChanged()
        {
            clearServerStatus();
            updateServerStatus();
        }

        #region handle events
        
        /// <summary>
        /// The message only acts as a trigger for this server's ID; the data itself is re-read from
        /// the cache, not taken from the message.
        /// </summary>
        private void onServerStatusReceived(ServerStatusReceivedMessage msg)
        {
            if (Server != null && msg.ServerStatus.ServerID == Server.ServerID)
            {
                updateServerStatus();
            }
        }
        #endregion

        #region generic methods
        /// <summary>
        /// Resolves Server to its latest cached response; having no Server, no cache entry or no
        /// response yet each clears the display.
        /// </summary>
        private void updateServerStatus()
        {
            if (Server == null)
            {
                clearServerStatus();
            }
            else
            {
                ServerStatusCache statusCache = ServerStatusCache.GetServerStatusCache(Server.ServerID);
                if (statusCache == null)
                {
                    clearServerStatus();
                    return;
                }
                
                ServerStatusSubscriptionResponse statusResponse = statusCache.GetReceivedLatestStatus();

                if (statusResponse != null)
                {
                    updateServerStatus(statusResponse);
                }
                else
                {
                    clearServerStatus();
                }
            }
        }

        /// <summary>
        /// Copies one response into ServerStatus, creating the model and each collection on first
        /// use so later calls update them in place.
        /// </summary>
        private void updateServerStatus(ServerStatusSubscriptionResponse serverStatus)
        {
            if (ServerStatus == null)
            {
                ServerStatus = new ServerStatusModel();
            }

            // When ProcessorTotal is null, the previous ProcessorInfo list is kept unchanged.
            if (serverStatus.SystemStatus.ProcessorTotal != null)
            {
                // Sorts the response's own list in place by ProcessorName, so "CPU 0", "CPU 1"
                // appear in name order.
                serverStatus.SystemStatus.ProcessorInfo.Sort(new CpuCompare());
                ServerStatus.ProcessorInfo = serverStatus.SystemStatus.ProcessorInfo;
            }
            
            ServerStatus.TotalPhysBytes = serverStatus.SystemStatus.MemoryInfo.TotalPhysBytes;
            ServerStatus.AvailPhysBytes = serverStatus.SystemStatus.MemoryInfo.AvailPhysBytes;
            // For example, a total of 8,000 bytes with 3,000 available gives UsedBytes of 5,000.
            ServerStatus.UsedBytes = serverStatus.SystemStatus.MemoryInfo.TotalPhysBytes - serverStatus.SystemStatus.MemoryInfo.AvailPhysBytes;
            // MemoryLoad is read with .Value, so it must hold a value; a load of 0.42 becomes 42,
            // matching the model's 0–100 range.
            ServerStatus.MemoryPercentage = serverStatus.SystemStatus.MemoryInfo.MemoryLoad.Value * 100;

            if (ServerStatus.Drives == null)
            {
                ServerStatus.Drives = new ObservableCollection<CommonModelWrapper<DriveInfo>>();
            }
            CommonModelWrapper.SyncCollection(ServerStatus.Drives, serverStatus.SystemStatus.Drives);

            ServerStatus.HandleCount = serverStatus.SystemStatus.HandleCount;
            ServerStatus.ThreadCount = serverStatus.SystemStatus.ThreadCount;
            ServerStatus.ProcessCount = serverStatus.SystemStatus.ProcessCount;
            ServerStatus.SystemUpTime = serverStatus.SystemStatus.SystemUpTime;

            if (ServerStatus.Processes == null)
            {
                ServerStatus.Processes = new ObservableCollection<CommonModelWrapper<ProcessStatusInfo>>();
            }
            CommonModelWrapper.SyncCollection(ServerStatus.Processes, serverStatus.ProcessStatus);

            if (ServerStatus.Connections == null)
            {
                ServerStatus.Connections = new ObservableCollection<CommonModelWrapper<TcpConnModel>>();
            }

            // Flattens every process's defined connections into one list, one row per
            // NetworkConnectionStatusInfo; processes with null ConnectionStatus add no rows.
            List<TcpConnModel> conns = new List<TcpConnModel>();

            foreach (ProcessStatusInfo p in serverStatus.ProcessStatus)
            {
                if (p.ConnectionStatus != null)
                {
                    foreach (NetworkConnectionStatusInfo s in p.ConnectionStatus)
                    {
                        TcpConnModel conn = new TcpConnModel();

                        conn.ProcessName = p.ProcessName;
                        conn.Description = s.DefinedConnection.Description;

                        // If established connections exist, only the first one supplies both
                        // endpoints; otherwise the defined endpoint is shown as the remote end and
                        // LocalEndPoint stays unset.
                        if (!s.EstablishedConnection.IsNullOrEmpty())
                        {
                            TcpConnection t = s.EstablishedConnection.First();
                            conn.LocalEndPoint = t.LocalEndPoint;
                            conn.RemoteEndPoint = t.RemoteEndPoint;
                        }
                        else
                        {
                            conn.RemoteEndPoint = s.DefinedConnection.Endpoint;
                        }

                        conn.Connected = s.Connected;

                        conns.Add(conn);
                    }
                }
            }

            CommonModelWrapper.SyncCollection(ServerStatus.Connections, conns);

            if (ServerStatus.PerfCounterReadings == null)
            {
                ServerStatus.PerfCounterReadings = new ObservableCollection<CommonModelWrapper<PerfCounterReadingModel>>();
            }

            // When the response carries no readings, an empty list is passed to SyncCollection.
            List<PerfCounterReadingModel> counters = new List<PerfCounterReadingModel>();
            if (serverStatus.PerfCounterReadings != null)
            {
                foreach (CounterReading r in serverStatus.PerfCounterReadings)
                {
                    PerfCounterReadingModel c = new PerfCounterReadingModel();
                    c.Reading = r;

                    // Without counter definitions on the server, each reading is shown with a null
                    // Definition.
                    if (Server.PerfCounterDefinitions != null)
                    {
                        c.Definition = getPerfCounterDefinition(r.CategoryName, r.CounterName);
                    }

                    counters.Add(c);
                }
            }
            
            CommonModelWrapper.SyncCollection(ServerStatus.PerfCounterReadings, counters);
        }

        /// <summary>
        /// Matches the category name first and then the counter name inside it, both ordinal and
        /// case-insensitive; the first match wins. "processor" matches a category named
        /// "Processor". Returns null if the category, its counter list or the counter is missing.
        /// </summary>
        private CounterDefinition getPerfCounterDefinition(string categoryName, string counterName)
        {
            CounterDefinition def = null;

            if (Server.PerfCounterDefinitions != null)
            {
                CounterCategoryDefinitionWithCounters category = Server.PerfCounterDefinitions.FirstOrDefault(c => StringComparer.OrdinalIgnoreCase.Equals(c.CategoryDefinition.Name, categoryName));

                if (category != null && category.CounterDefinitions != null)
                {
                    def = category.CounterDefinitions.FirstOrDefault(c => StringComparer.OrdinalIgnoreCase.Equals(c.Name, counterName));
                }
            }

            return def;
        }

        private void clearServerStatus()
        {
            // Dropping the whole model means the next update rebuilds it and its collections from
            // scratch.
            ServerStatus = null;
        }
        #endregion
    }
}
