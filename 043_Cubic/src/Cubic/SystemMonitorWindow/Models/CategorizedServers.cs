using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Mgmt.Models;

namespace Cubic.SystemMonitorWindow.Models
{
    /// <summary>
    /// The servers of one category (gateway, quotation, application, database) for the server list.
    /// </summary>
    public class CategorizedServers
    {
        private static readonly ServerType[] Categories = { ServerType.Gateway, ServerType.MDS, ServerType.AppServer, ServerType.Database };

        public ServerType ServerType { get; set; }
        public ObservableCollection<ServerInfo> Servers { get; set; }

        /// <summary>
        /// The category a server type belongs to: Oracle and SqlServer fall under Database.
        /// </summary>
        public static ServerType GetCategory(ServerType serverType)
        {
            return Categories.FirstOrDefault(c => (c & serverType) > 0);
        }

        public static List<CategorizedServers> CategorizeServers(IEnumerable<ServerInfo> servers)
        {
            return Categories.Select(c => new CategorizedServers
            {
                ServerType = c,
                Servers = new ObservableCollection<ServerInfo>(servers.Where(s => GetCategory(s.ServerType) == c))
            }).ToList();
        }
    }
}
