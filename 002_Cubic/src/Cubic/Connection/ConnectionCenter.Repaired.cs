/*
 * Handles a repaired connection: resubscription runs first, and only after it returns is
 * ReConnectComplete raised for the connection's service.
 */
namespace Cubic.Connection
{
    public partial class ConnectionCenter
    {
        /// <summary>
        /// 连线恢复后：补订阅这条连线的订阅内容，再通知重连完成
        /// </summary>
        private void ConnectedRepaired(ConnectionInfo conn)
        {
            RepairSubscribe(conn);
            OnStatusChanged(conn, conn.Service, ConnectionCenterEventType.ReConnectComplete);
        }
    }
}
