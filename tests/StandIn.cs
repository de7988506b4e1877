using System.Linq;
using System.Net;
using System.Net.Sockets;
using HeurekaTileSources;

namespace Tests
{
    /// <summary>
    /// Starts the stand-in map server once, in-process, and points every factory's *_Url field
    /// at it, keeping each URL's path and query.
    /// </summary>
    public static class StandIn
    {
        public static readonly string Root = "http://127.0.0.1:" + FreePort();

        static StandIn()
        {
            Stubs.MapServer.Start(new System.Uri(Root).Port);
            foreach (var field in typeof(HeurekaTileSourceFactory).Assembly.GetTypes().SelectMany(type => type.GetFields()).Where(field => field.Name.EndsWith("_Url")))
            {
                var url = (string)field.GetValue(null);
                field.SetValue(null, Root + url.Substring(url.IndexOf('/', url.IndexOf("//") + 2)));
            }
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
