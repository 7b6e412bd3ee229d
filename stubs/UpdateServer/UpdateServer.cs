// Stand-in for the update server that SelbeLix.exe asks at start (UpdateOperate.CompareServerVersion
// through UpdateDeal.FromVServer) and that the updater downloads from (DownloadFile). It serves one
// zip as the latest version, over HTTPS on port 443 of this machine (the port's certificate is
// bound outside, as the README says):
//   UpdateServer.exe <zip file> <version> <note>
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace UpdateServer
{
    public class UpdateServer : IDisposable
    {
        private readonly string zipFile;
        private readonly string version;
        private readonly string note;
        private readonly HttpListener listener = new HttpListener();

        public UpdateServer(string zipFile, string version, string note)
        {
            this.zipFile = zipFile;
            this.version = version;
            this.note = note;
            listener.Prefixes.Add("https://+:443/");
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        try
                        {
                            Answer(context.Request, context.Response);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                        }
                        context.Response.Close();
                    }
                }
                catch (HttpListenerException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The code the main program sends as versionCode, missing parts counted as 0.
        /// </summary>
        private static int VersionCode(string text)
        {
            Version v = Version.Parse(text);
            return v.Major * 1000 + v.Minor * 100 + Math.Max(v.Build, 0) * 10 + Math.Max(v.Revision, 0);
        }

        private void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            string path = string.Join("/", request.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
            Console.WriteLine(request.HttpMethod + " " + request.Url);
            byte[] body;
            if (request.HttpMethod == "GET" && path == "AppStore2/api/windows/latest")
            {
                int clientCode;
                bool newer = int.TryParse(request.QueryString["versionCode"], out clientCode) && VersionCode(version) > clientCode;
                object latestAppInfo = !newer ? null : new
                {
                    url = request.Url.GetLeftPart(UriPartial.Authority) + "/" + Uri.EscapeDataString(Path.GetFileName(zipFile)),
                    // Line breaks go as the two characters \n, which FromVServer turns back.
                    note = note.Replace("\r\n", "\n").Replace("\n", "\\n"),
                    version,
                    date = new DateTimeOffset(File.GetLastWriteTimeUtc(zipFile)).ToUnixTimeMilliseconds()
                };
                body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new
                {
                    statusCode = "200",
                    msg = newer ? "a newer version" : "up to date",
                    latestAppInfo
                }, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }));
                response.ContentType = "application/json; charset=utf-8";
            }
            else if (request.HttpMethod == "GET" && Uri.UnescapeDataString(path) == Path.GetFileName(zipFile))
            {
                body = File.ReadAllBytes(zipFile);
                response.ContentType = "application/zip";
            }
            else
            {
                response.StatusCode = 404;
                body = new byte[0];
            }
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }

        public void Dispose()
        {
            listener.Close();
        }

        public static void Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.WriteLine("UpdateServer.exe <zip file> <version> <note>");
                return;
            }
            using (new UpdateServer(args[0], args[1], args[2]))
            {
                Console.WriteLine("Version {0} ({1}) on port 443; press Enter to stop.", args[1], Path.GetFileName(args[0]));
                Console.ReadLine();
            }
        }
    }
}
