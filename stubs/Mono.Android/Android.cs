// Stand-in for the Android device behind ErrorConexion (Mono.Android can't be had here), with the
// members that it calls. It answers from this machine: its network interfaces and TCP connections.
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Net;

namespace Android.App
{
    public static class Application
    {
        public static Context Context { get; } = new Context();
    }
}

namespace Android.Content
{
    public class Context
    {
        public const string ConnectivityService = "connectivity";

        public object GetSystemService(string name) => name == ConnectivityService ? new ConnectivityManager() : null;
    }
}

namespace Android.Net
{
    public class ConnectivityManager
    {
        // Null when no interface but loopback is up.
        public NetworkInfo ActiveNetworkInfo
        {
            get
            {
                var red = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(i =>
                    i.NetworkInterfaceType != NetworkInterfaceType.Loopback && i.OperationalStatus == OperationalStatus.Up);
                return red == null ? null : new NetworkInfo(red);
            }
        }
    }

    public class NetworkInfo
    {
        readonly NetworkInterface red;

        internal NetworkInfo(NetworkInterface red) => this.red = red;

        public bool IsConnected => red.OperationalStatus == OperationalStatus.Up;
    }
}

namespace Java.Net
{
    public class URL
    {
        readonly Uri uri;

        public URL(string spec) => uri = new Uri(spec);

        public URLConnection OpenConnection() => new URLConnection(uri);
    }

    public class URLConnection
    {
        readonly Uri uri;

        internal URLConnection(Uri uri) => this.uri = uri;

        // Milliseconds; 0 waits without end.
        public int ConnectTimeout { get; set; }

        // Opens a TCP connection to the URL's host and port; throws when it can't within ConnectTimeout.
        public async Task ConnectAsync()
        {
            using (var tcp = new TcpClient())
            {
                var conexion = tcp.ConnectAsync(uri.Host, uri.Port);
                if (await Task.WhenAny(conexion, Task.Delay(ConnectTimeout > 0 ? ConnectTimeout : Timeout.Infinite)) != conexion)
                {
                    throw new TimeoutException();
                }
                await conexion;
            }
        }
    }
}
