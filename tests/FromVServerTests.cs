/*
 * Runs FromVServer.GetLastAppInfo against a one-shot local HTTP server. A full reply gives
 * version, url and a note whose \n marks become line breaks. A non-200 status, cut-off JSON or a
 * port with no listener gives null.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UpdateDeal.Dealer;
using Xunit;

namespace SelbeLix.Tests
{
    public class FromVServerTests
    {
        /// <summary>
        /// Answers one HTTP request on 127.0.0.1 with the given body; returns the address.
        /// </summary>
        internal static string ServeOnce(string body)
        {
            // Port 0 lets the system pick a free port, which is read back after Start, so the
            // returned URL is right before any client connects.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    byte[] request = new byte[4096];
                    // The request is read once and ignored, so any path gets the same body.
                    stream.Read(request, 0, request.Length);
                    byte[] content = Encoding.UTF8.GetBytes(body);
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(content, 0, content.Length);
                }
                listener.Stop();
            }) { IsBackground = true }.Start();
            return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/version";
        }

        [Fact]
        public void LatestVersionComesWithNoteLineBreaks()
        {
            // The four backslashes in the C# literal become two in the JSON text, which parse to a
            // backslash followed by n in the note. The assert expects that pair to come back as
            // \r\n.
            string url = ServeOnce("{\"statusCode\":\"200\",\"msg\":\"ok\",\"latestAppInfo\":{\"url\":\"http://127.0.0.1/app.zip\",\"note\":\"fixes\\\\nfaster\",\"version\":\"1.2.3\",\"date\":1700000000}}");

            var info = new FromVServer().GetLastAppInfo(url);

            Assert.Equal("1.2.3", info.version);
            Assert.Equal("http://127.0.0.1/app.zip", info.url);
            Assert.Equal("fixes\r\nfaster", info.note);
        }

        [Fact]
        public void BadRepliesAndNoServerGiveNull()
        {
            Assert.Null(new FromVServer().GetLastAppInfo(ServeOnce("{\"statusCode\":\"404\",\"msg\":\"none\"}")));
            Assert.Null(new FromVServer().GetLastAppInfo(ServeOnce("{\"latestAppInfo\":{\"version\":")));

            // Starting and then stopping a listener gives a port with nothing behind it, so the
            // connection is refused.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            Assert.Null(new FromVServer().GetLastAppInfo("http://127.0.0.1:" + port + "/version"));
        }
    }
}
