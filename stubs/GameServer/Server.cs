// Stand-in for the game's server (not the real server): answers a request for path P with the
// file data/P (or data/P.json), 404 when absent, and prints one line per request with its method,
// path and parameters.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace GameServer
{
    public class Server
    {
        readonly HttpListener listener = new HttpListener();
        readonly string dataDir;

        // What was asked, one line a request: "POST /api/top a=1&b=2".
        public readonly List<string> Requests = new List<string>();
        public event Action<string> OnRequest;

        public Server(string dataDir, int port)
        {
            this.dataDir = Path.GetFullPath(dataDir);
            Port = port;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public int Port { get; private set; }
        public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

        public void Start()
        {
            listener.Start();
            Task.Run(Loop);
        }

        public void Stop()
        {
            listener.Close();
        }

        async Task Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                Answer(context);
            }
        }

        void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var path = Uri.UnescapeDataString(request.Url.AbsolutePath).TrimStart('/');
            var body = new StreamReader(request.InputStream).ReadToEnd();
            var query = request.Url.Query.TrimStart('?');
            var line = request.HttpMethod + " /" + path + " " + string.Join("&", new[] { query, body }).Trim('&');
            lock (Requests) Requests.Add(line);
            Console.WriteLine(line);
            if (OnRequest != null) OnRequest(line);

            var file = Path.GetFullPath(Path.Combine(dataDir, path));
            if (!File.Exists(file)) file += ".json";
            var response = context.Response;
            if (file.StartsWith(dataDir) && File.Exists(file))
            {
                var bytes = File.ReadAllBytes(file);
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            else
            {
                response.StatusCode = 404;
            }
            response.Close();
        }

        // dotnet run --project stubs/GameServer [port] [data folder]
        static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 8765;
            var data = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data");
            var server = new Server(data, port);
            server.Start();
            Console.WriteLine("Game server stand-in on " + server.Url + " serving " + Path.GetFullPath(data));
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
