/*
 * Runs a SOCKS5 handshake over a socket that is already connected to the proxy, sending each whole
 * message through a NetworkStream and reading fixed-size replies through Read, which blocks until
 * every requested byte has arrived; afterwards the socket carries the tunnelled traffic.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Cubic.Connection
{
    /// <summary>
    /// SOCKS5 (RFC 1928/1929) handshake on a socket already connected to the proxy: offers
    /// user/password authentication when a user is given, then asks the proxy to connect to host:port.
    /// Throws IOException when the proxy refuses. SSLClient goes through it, and so does the proxy
    /// test of the communication settings (026).
    /// </summary>
    public static class SocketProxy
    {
        public static void ProxyConnect(Socket socket, string host, int port, string user, string password)
        {
            // Passing false leaves the socket open when the stream is disposed, so the caller can
            // keep using the tunnel.
            using (var stream = new NetworkStream(socket, false))
            {
                bool hasUser = !string.IsNullOrEmpty(user);
                // The greeting is version 5, then the method count, then method 0 (no auth) and,
                // when a user is given, method 2 (user/password).
                stream.Write(hasUser ? new byte[] { 5, 2, 0, 2 } : new byte[] { 5, 1, 0 }, 0, hasUser ? 4 : 3);
                byte[] reply = Read(stream, 2);
                // The reply is version then the chosen method; method 2 is accepted only when it
                // was offered.
                if (reply[0] != 5 || (reply[1] != 0 && !(hasUser && reply[1] == 2)))
                    throw new IOException("代理服务器拒绝了认证方式");
                if (reply[1] == 2)
                {
                    byte[] u = Encoding.UTF8.GetBytes(user), p = Encoding.UTF8.GetBytes(password ?? "");
                    var auth = new MemoryStream();
                    // Sub-negotiation version 1, then the length-prefixed user and the
                    // length-prefixed password.
                    auth.WriteByte(1); auth.WriteByte((byte)u.Length); auth.Write(u, 0, u.Length);
                    auth.WriteByte((byte)p.Length); auth.Write(p, 0, p.Length);
                    stream.Write(auth.ToArray(), 0, (int)auth.Length);
                    if (Read(stream, 2)[1] != 0)
                        throw new IOException("代理服务器用户名或密码错误");
                }
                // host must be an IP literal, since IPAddress.Parse throws on a DNS name.
                byte[] address = IPAddress.Parse(host).GetAddressBytes();
                var request = new MemoryStream();
                // The request is CONNECT (command 1) with address type 1 for IPv4 (4 bytes) or
                // type 4 for IPv6 (16 bytes).
                request.Write(new byte[] { 5, 1, 0, (byte)(address.Length == 4 ? 1 : 4) }, 0, 4);
                request.Write(address, 0, address.Length);
                // The port goes high byte first, so 8080 is sent as 0x1F, 0x90.
                request.WriteByte((byte)(port >> 8)); request.WriteByte((byte)port);
                stream.Write(request.ToArray(), 0, (int)request.Length);
                byte[] head = Read(stream, 4);
                if (head[1] != 0)
                    throw new IOException("代理服务器连线失败：" + head[1]);
                // The reply's bound address is skipped: 4 or 16 bytes, otherwise a length byte
                // followed by that many bytes, plus 2 port bytes.
                Read(stream, (head[3] == 1 ? 4 : head[3] == 4 ? 16 : Read(stream, 1)[0]) + 2);
            }
        }

        private static byte[] Read(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            // Stream.Read may return fewer bytes than asked for, so it loops; a result of 0 means
            // the proxy closed the connection.
            for (int read = 0, n; read < count; read += n)
                if ((n = stream.Read(buffer, read, count - read)) <= 0)
                    throw new IOException("代理服务器断开了连线");
            return buffer;
        }
    }
}
