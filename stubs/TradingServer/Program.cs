// Stands in for the broker's servers: starts them on this machine's loopback, at the port of its settings.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Threading;
using Encryption;

namespace TradingServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var settings = ConfigurationManager.AppSettings;
            string dataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settings["DataFile"]);
            var data = TradingData.Load(dataFile);
            // The program's own AES (its default key, AES_KEY_BASE64): passwords are compared as it sends them.
            var cipher = EncryptManager.GetEncryptUtil(EncryptAlgorithms.AES);
            using (var broker = new Broker(data, cipher, IPAddress.Loopback, int.Parse(settings["Port"]), int.Parse(settings["PushInterval"])))
            {
                broker.Requested += (code, name) => Console.WriteLine("{0:HH:mm:ss.fff} {1} {2}", DateTime.Now, code, name);
                Console.WriteLine("Trading stand-in on {0}, data {1}", broker.EndPoint, dataFile);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
