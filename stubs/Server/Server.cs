// Stand-in for the game server's front: an HttpListener on 127.0.0.1 that answers GET /indexer,
// GET /assets/asset.index.json (computed from the assets folder; /indexer hands out its address with
// the index's hash, so a changed index is fetched again), GET /assets/<file>, and
// POST /rpc/<Name> (see Rpc.cs).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    public class Server
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _assets;
        private readonly Rpc _rpc;

        public Server(int port, string assets, string minVersion, string record = null)
        {
            _assets = Path.GetFullPath(assets);
            BaseUrl = "http://127.0.0.1:" + port;
            _listener.Prefixes.Add(BaseUrl + "/");
            _rpc = new Rpc(Path.Combine(_assets, "lib", "lib.json"), minVersion, record);
        }

        public string BaseUrl { get; }

        public Rpc Rpc => _rpc;

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) {IsBackground = true}.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Server: " + e);
                    Write(context.Response, 500, Encoding.UTF8.GetBytes(e.Message));
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath;
            if (path == "/indexer")
            {
                var answer = _rpc.TooOld(context.Request.QueryString["version"]) ?? new JsonObject
                {
                    ["indexerUrl"] = BaseUrl + "/assets/asset.index.json?hash="
                        + Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Index().ToJsonString()))),
                    ["relativeUrl"] = BaseUrl + "/assets"
                };
                Write(context.Response, 200, Encoding.UTF8.GetBytes(answer.ToJsonString()));
            }
            else if (path == "/assets/asset.index.json")
            {
                Write(context.Response, 200, Encoding.UTF8.GetBytes(Index().ToJsonString()));
            }
            else if (path.StartsWith("/assets/"))
            {
                var file = Path.GetFullPath(Path.Combine(_assets, Uri.UnescapeDataString(path.Substring("/assets/".Length))));
                if (file.StartsWith(_assets + Path.DirectorySeparatorChar) && File.Exists(file))
                    Write(context.Response, 200, File.ReadAllBytes(file));
                else
                    Write(context.Response, 404, new byte[0]);
            }
            else if (path.StartsWith("/rpc/") && context.Request.HttpMethod == "POST")
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                var answer = _rpc.Call(path.Substring("/rpc/".Length), JsonNode.Parse(body).AsObject());
                Write(context.Response, 200, Encoding.UTF8.GetBytes(answer.ToJsonString()));
            }
            else
            {
                Write(context.Response, 404, new byte[0]);
            }
        }

        /// <summary>
        /// Every file under the assets folder: its name relative to it, md5, size and the path to
        /// fetch it by.
        /// </summary>
        private JsonObject Index()
        {
            var files = new JsonArray();
            foreach (var file in Directory.GetFiles(_assets, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                var name = Path.GetRelativePath(_assets, file).Replace(Path.DirectorySeparatorChar, '/');
                var bytes = File.ReadAllBytes(file);
                files.Add(new JsonObject
                {
                    ["name"] = name,
                    ["hash"] = Convert.ToHexString(MD5.HashData(bytes)).ToLowerInvariant(),
                    ["size"] = bytes.Length,
                    ["remoteRelativePath"] = name
                });
            }
            return new JsonObject {["files"] = files};
        }

        private static void Write(HttpListenerResponse response, int status, byte[] body)
        {
            response.StatusCode = status;
            response.ContentType = "application/json";
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
    }
}
