/*
 * Declares the asynchronous data operations the system monitor window uses: server search,
 * listing, adding, removing and modifying servers, performance counter definitions, basic system
 * info, status subscription, and topology save and load. Each operation with a callback returns
 * its result through it, together with a FaultException parameter.
 */
using System;
using System.Collections.Generic;
using System.Net;

using Mgmt.Models;
using System.ServiceModel;

namespace Cubic.SystemMonitorWindow
{
    interface IDataService
    {
                
        void SearchServers(IPAddress ip, Action<IEnumerable<ServerInfo>, FaultException> callback);

        void GetAllServerInfos(Action<IEnumerable<ServerInfo>, FaultException> callback);

        void TryAddServerInfo(ServerInfo serverInfo, Action<ServerInfo, FaultException> callback);

        void TryAddServerInfos(IEnumerable<ServerInfo> serverInfos, Action<IEnumerable<ServerInfo>, FaultException> callback);

        void TryRemoveServerInfo(int serverId, Action<FaultException> callback);

        void TryModifyServerInfo(ServerInfo serverInfo, Action<FaultException> callback);

        void GetServersPerfCounterDefinitions(int serverId, Action<IEnumerable<CounterCategoryDefinitionWithCounters>, FaultException> callback);

        void GetBasicSystemInfo(int serverId, Action<BasicSystemInfo, FaultException> callback);

        void SubscirbeServerStatus(Action<ServerStatusSubscriptionResponse, FaultException> callback);

        void UnsubscribeServerStatus();

        /// <summary>
        /// SaveTopology takes no callback, so callers get no success or failure report.
        /// </summary>
        void SaveTopology(List<ServerIconPosition> serverPositions);

        void LoadTopology(Action<List<ServerIconPosition>, FaultException> callback);
    }

}
