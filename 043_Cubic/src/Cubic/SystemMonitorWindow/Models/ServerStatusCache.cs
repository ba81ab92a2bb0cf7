/*
 * Keeps one cache per server ID, created on that server's first report. Each cache holds the last
 * report and the local time it arrived. Init subscribes OnStatusReceived to the data service.
 * ClearAll unsubscribes and drops every cache, so a later report starts a new one.
 */
using System;
using System.Collections.Generic;
using Cubic.SystemMonitorWindow.Messages;
using Mgmt.Models;
using QuadeRia.Common.Helpers;
using Mgmt.Utilities.Messaging;

namespace Cubic.SystemMonitorWindow.Models
{
    /// <summary>
    /// Latest status report per server, fed by the status subscription. Each report is stored and
    /// then announced with a ServerStatusReceivedMessage.
    /// </summary>
    public class ServerStatusCache
    {
        private static readonly Dictionary<int, ServerStatusCache> _caches = new Dictionary<int, ServerStatusCache>();

        private ServerStatusSubscriptionResponse _latestStatus;

        public DateTime LastReceivedTime { get; private set; }

        public ServerStatusSubscriptionResponse GetReceivedLatestStatus()
        {
            return _latestStatus;
        }

        /// <summary>
        /// Returns null for a server that has sent no report since start or since the last
        /// ClearAll.
        /// </summary>
        public static ServerStatusCache GetServerStatusCache(int serverId)
        {
            ServerStatusCache cache;
            _caches.TryGetValue(serverId, out cache);
            return cache;
        }

        public static void Init()
        {
            ServiceLocator.GetService().SubscirbeServerStatus(OnStatusReceived);
        }

        public static void ClearAll()
        {
            ServiceLocator.GetService().UnsubscribeServerStatus();
            _caches.Clear();
        }

        private static void OnStatusReceived(ServerStatusSubscriptionResponse status, System.ServiceModel.FaultException ex)
        {
            // A report from a new server ID creates its cache; later reports overwrite the stored
            // one.
            var cache = GetServerStatusCache(status.ServerID);
            if (cache == null)
            {
                cache = new ServerStatusCache();
                _caches[status.ServerID] = cache;
            }
            cache._latestStatus = status;
            cache.LastReceivedTime = DateTimeHelper.Now;
            // The message is sent only after the cache is updated, so a receiver that reads the
            // cache sees this report.
            Messenger.Default.Send(new ServerStatusReceivedMessage { ServerStatus = status });
        }
    }
}
