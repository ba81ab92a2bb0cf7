/*
 * Names the events of a connection's lifecycle: added, removed, ready, closed, and reconnect
 * completed.
 */
using QuadeRia.Common;

namespace Cubic.Connection
{
    public enum ConnectionCenterEventType
    {
        AddConnection,
        RemoveConnection,
        ConnectionReady,
        ConnectionClosed,
        ReConnectComplete,

    }
}
