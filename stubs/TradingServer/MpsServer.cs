// Stands in for the broker's servers (login, query, trade, quotation): their MPS transport.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace TradingServer
{
    /// <summary>
    /// An MPS server: TLS, frames as 002 MPSPacket/MPSConnection read and write them.
    /// Answers heartbeats; hands REQUEST and SUBSCRIBE packages to OnRequest and sends back a
    /// RESPONSE with what it returns (nothing when it returns null), then runs the actions the
    /// handler queued on the requesting client (pushes that must follow the answer).
    /// </summary>
    public sealed class MpsServer : IDisposable
    {
        /// <summary>One connected client; State is the handler's (its session).</summary>
        public sealed class Client
        {
            internal Stream Stream;
            public IPEndPoint LocalEndPoint { get; internal set; }
            public object State { get; set; }
            public readonly List<Action> AfterAnswer = new List<Action>();
        }

        /// <summary>The client whose request OnRequest is handling (set on that client's thread).</summary>
        [ThreadStatic]
        public static Client Current;

        // Self-signed certificate for CN=localhost (the client does not check it).
        private static readonly X509Certificate2 Certificate = new X509Certificate2(Convert.FromBase64String(
            "MIIF/QIBAzCCBccGCSqGSIb3DQEHAaCCBbgEggW0MIIFsDCCAq8GCSqGSIb3DQEHBqCCAqAwggKcAgEAMIIClQYJKoZIhvcNAQcBMBwGCiqGSIb3DQEMAQMwDgQI2AoTtV1svlACAggAgIICaL9OmnWNrbPh2aZg0NAvzcgG8CrosekV+AktnXhX2yl9PoAHNc5GU4cbhld2xqPpL1Y0GmxhU2fSmzS4TDUaqXF/cYun69KKvzWOjymthO/LU0JnR6JZ/UY79H5qjO6npQSiRf1z/oEBkIRGpaTC7oxGdofsISIPDNK5YZTlfUK6QSgyyyxDWmWFSbKaLQ535QhWqETBplOdzgovYzkY5q+PBJXC/n3iY/QVRzSjKGd/ee+nKu5D5rcPyuLTba+WMYSWEXS3K7ZcVlX3Sd2eLz0GrsMPAq84AAlFKMHEE69yysnozXAicOFjblPbqbMrItpBulcmehJweVyUdQoS8wBj73ODxGHmC88QPjBKIKxlII0EcPu50dAfv/dr9XWK7kzLnKvapt9hxwOG2SypwZ2HPh9xHRWbSftKPiQwzqlk6STBMSt8vNIdHc7zApK0r7gT4TWsiZSn/lUUaagISk5TJggjEkn5QbHPBsKs5/ctFlk8vGt06ajv0omNfZiDqUSWZr4KZRqPClJugCbsd1q3clhs7iRILT7aiM9fOD/PQJ9byIEMYu1rwdQFuIWOdgzz8aZd0z2AAfPaB+dXCSP+/PPZ4XBrgntOhgN0Br8tZHwh3nyr7Q5QajuPzO/jcV7olmT++1WUJ9OvqL8dGR9qiAnMvOfydDY6CLFkJPxi3ECKoarhWQz5Keskz2GhVIN0evrjNcBPRafMo8RM0w64Z5wIeOmKYyx1dakgRWPHoAhRD+i4EIXJHaLtBO6ctoIgSlNEATEyLN72yTxwq7zJFXIpUSvMMGN0ik0c+tHg3ybEAQa7bS0wggL5BgkqhkiG9w0BBwGgggLqBIIC5jCCAuIwggLeBgsqhkiG9w0BDAoBAqCCAqYwggKiMBwGCiqGSIb3DQEMAQMwDgQIyycV791RVuECAggABIICgANitvilggzCzE5+OZ0ytXVl1X4duLHPsD+3iJYyMjs4B84EFCWIHZBwnLxesceewqV4tbEgFCH0yzwddwCLtn+aZh9DTXuYjvq99d5cPLJ7fTHN4Gmr234fvDcUdfIe6079/5n1CxXeu5Ufb3/JJlQJ1Ebc+fHbb97DElbAHOZ5JpdMVLYg7LyI79XEbxM1T8yptYk/mxl/U2czJ4LqAXrusH/dJUtyxSCfPT52Pjr3WBge9FVG2kGcLQNoi+rkibD2RhEsQeca4APVTjUOO4g53qMT/8d8aWkhQP8wQSoEYlQsELb+NGMywaapcCZtJsRjp1ZvnlHroaL70rZ7EHvWUxUfPXCPQgz6tojFfPHj6zOR/3anHjghAlvXdXAdBXuQ2huL5C++zJG2oR3p9myuTyRfq2a7gnxcMqLP+LfHn/7RJkfBe1iCe+Q/c4snZv7AQ83mMo7s5YaP+P9I0ABr1ibiFwtyqhHmGxV+jIdQle6s9OOh7MADeT8q9QdwXVRs34fHYVl0NxIYDGQdgkrrOjWtsZIwMoO7hD2A4yJ/9BUKo5st8jHL4nVna9RL/dLjRdpRYi22vZcRCIQGdrjYbU149gcpZzW3gU7hyoa53un3wxXu5h/+3HDy9rLyTu07qeVIeoED9LyAjOKXOJ8ORhsH//3/gMx8ooFQJQw0pkI6dEOZBkoGdaudyI8IVbp6IdYtoZ6Q6Rgl2X0FRJdLAogWApHBys+2Jg3mJHy2hND8l9DwntSJwDXU6OIHUS1FUjomOEHLx8zyIxdtUe6eWrWHYIeUSBZuFt6/2gWK15gXd3PaAUNAlUKitPJ77aLzrCFx57Y2a9gPPTY/5dAxJTAjBgkqhkiG9w0BCRUxFgQUbuNo9SF1W1914DrRlItRoSqEGh4wLTAhMAkGBSsOAwIaBQAEFLMgKoyKf68BAxEAzwXsBYq0VpLtBAgc9pzrnfdOMw=="), "");

        private readonly TcpListener listener;
        private readonly List<Client> clients = new List<Client>();

        /// <summary>Set once a client has finished the TLS handshake and can be sent to.</summary>
        public readonly ManualResetEvent ClientReady = new ManualResetEvent(false);

        public Func<uint, byte[], byte[]> OnRequest = (code, package) => null;

        public MpsServer() : this(IPAddress.Loopback, 0)
        {
        }

        public MpsServer(IPAddress address, int port)
        {
            listener = new TcpListener(address, port);
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = await listener.AcceptTcpClientAsync(); }
                    catch (Exception) { return; }
                    var _ = Task.Run(() => Serve(client));
                }
            });
        }

        public IPEndPoint EndPoint { get { return (IPEndPoint)listener.LocalEndpoint; } }

        public List<Client> Clients { get { lock (clients) return new List<Client>(clients); } }

        public static byte[] Frame(byte type, byte[] body)
        {
            var frame = new byte[7 + body.Length];
            frame[0] = 0x02;
            frame[1] = type;
            frame[4] = (byte)body.Length;
            frame[5] = (byte)(body.Length >> 8);
            frame[6] = (byte)(body.Length >> 16);
            frame[3] = (byte)(frame[4] ^ frame[5] ^ frame[6]);
            Buffer.BlockCopy(body, 0, frame, 7, body.Length);
            return frame;
        }

        public static byte[] Broadcast(string topic, byte[] package)
        {
            var ms = new MemoryStream();
            var bw = new BinaryWriter(ms);
            var name = new byte[50];
            Encoding.UTF8.GetBytes(topic, 0, topic.Length, name, 0);
            bw.Write(name);
            bw.Write(package.Length);
            bw.Write(package);
            return Frame(4, ms.ToArray());
        }

        public void SendToAll(byte[] bytes)
        {
            lock (clients)
            {
                foreach (var client in clients)
                    Send(client, bytes);
            }
        }

        /// <summary>Sends to one client; a client that has gone is skipped.</summary>
        public static void Send(Client client, byte[] bytes)
        {
            try { Write(client.Stream, bytes); }
            catch (Exception) { }
        }

        private static void Write(Stream stream, byte[] bytes)
        {
            lock (stream)
            {
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
            }
        }

        private static byte[] Read(Stream stream, int count)
        {
            var buffer = new byte[count];
            for (int read = 0; read < count; )
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) throw new EndOfStreamException();
                read += n;
            }
            return buffer;
        }

        private void Serve(TcpClient client)
        {
            Client current = null;
            try
            {
                var stream = new SslStream(client.GetStream());
                stream.AuthenticateAsServer(Certificate);
                current = new Client { Stream = stream, LocalEndPoint = (IPEndPoint)client.Client.LocalEndPoint };
                Current = current;
                lock (clients) clients.Add(current);
                ClientReady.Set();
                while (true)
                {
                    byte[] head = Read(stream, 7);
                    if (head[0] != 0x02 || head[3] != (head[4] ^ head[5] ^ head[6]))
                        throw new InvalidDataException("bad header");
                    var br = new BinaryReader(new MemoryStream(Read(stream, head[4] | head[5] << 8 | head[6] << 16)));
                    if (head[1] == 0)
                    {
                        Write(stream, Frame(0, new byte[0]));
                    }
                    else if (head[1] == 8 || head[1] == 3)
                    {
                        br.ReadBytes(17);
                        uint code = br.ReadUInt32();
                        uint recordID = br.ReadUInt32();
                        br.ReadInt64();
                        int length = (int)br.ReadUInt32();
                        br.ReadByte();
                        byte[] answer = OnRequest(code, br.ReadBytes(length));
                        if (answer == null) continue;
                        var ms = new MemoryStream();
                        var bw = new BinaryWriter(ms);
                        bw.Write((byte)0);
                        bw.Write(recordID);
                        bw.Write(0L);
                        bw.Write(answer.Length);
                        bw.Write(answer);
                        Write(stream, Frame(9, ms.ToArray()));
                        foreach (var action in current.AfterAnswer)
                            action();
                        current.AfterAnswer.Clear();
                    }
                }
            }
            catch (Exception)
            {
                if (current != null)
                    lock (clients) clients.Remove(current);
                client.Close();
            }
        }

        public void Dispose()
        {
            listener.Stop();
            lock (clients)
            {
                foreach (var client in clients)
                    client.Stream.Dispose();
            }
        }
    }
}
