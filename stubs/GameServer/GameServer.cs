// Game server stand-in: the game's own HTTP server (PROJECT_URL = http://host:port/bridge), in memory.
// Endpoints are methods marked [Route("/Path/name")] in any partial file of GameServer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;

namespace StandInServer
{
    /// <summary>Marks a GameServer method `Reply Name(Req req)` as the answer to a path under /bridge (any case).</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class RouteAttribute : Attribute
    {
        public readonly string Path;
        public RouteAttribute(string path) { Path = path; }
    }

    /// <summary>One request: its path and its parameters (from q= decrypted, or from the plain query).</summary>
    public class Req
    {
        public string Path;
        public Dictionary<string, string> Params = new Dictionary<string, string>();

        public bool Has(string key) { return Params.ContainsKey(key); }

        /// <summary>The parameter's text, "" when absent.</summary>
        public string this[string key] { get { string v; return Params.TryGetValue(key, out v) ? v : ""; } }

        public int Int(string key, int fallback = 0)
        {
            double d;
            return double.TryParse(this[key], System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture, out d) ? (int)d : fallback;
        }

        public float Float(string key, float fallback = 0f)
        {
            float f;
            return float.TryParse(this[key], System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture, out f) ? f : fallback;
        }
    }

    public partial class GameServer
    {
        /// <summary>Held while a request is answered; tests take it to read the state.</summary>
        public readonly object Sync = new object();
        public readonly Tables Tables;
        public readonly List<UserState> Users = new List<UserState>();
        /// <summary>Added to the clock (tests move time forward for timers and boosts).</summary>
        public TimeSpan ClockOffset = TimeSpan.Zero;
        public DateTime Now { get { return DateTime.UtcNow + ClockOffset; } }
        public readonly Random Random = new Random();
        public int Port { get; private set; }

        readonly Dictionary<string, MethodInfo> routes = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
        readonly MCrypt mcrypt = new MCrypt();
        HttpListener listener;
        Thread thread;
        int nextId = 1;

        public GameServer(string dataFolder = null)
        {
            Tables = new Tables(dataFolder ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GameServerData"));
            foreach (MethodInfo m in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                foreach (RouteAttribute r in m.GetCustomAttributes(typeof(RouteAttribute), false))
                    routes[r.Path] = m;
        }

        /// <summary>A new row id for inventories, mails, listings and jobs.</summary>
        public int NextId() { return nextId++; }

        public void Start(int port, string host = "127.0.0.1")
        {
            Port = port;
            listener = new HttpListener();
            listener.Prefixes.Add("http://" + host + ":" + port + "/");
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
            thread.Start();
        }

        public void Stop()
        {
            if (listener == null) return;
            listener.Close();
            thread.Join(2000);
            listener = null;
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(ctx); }
                catch (Exception e) { Console.WriteLine("[GameServer] " + e.Message); }
            }
        }

        void Answer(HttpListenerContext ctx)
        {
            int status = 200;
            string body;
            string raw = ctx.Request.RawUrl;
            int qmark = raw.IndexOf('?');
            string path = qmark >= 0 ? raw.Substring(0, qmark) : raw;
            string query = qmark >= 0 ? raw.Substring(qmark + 1) : "";
            MethodInfo method = null;
            if (path.StartsWith("/bridge/", StringComparison.OrdinalIgnoreCase))
                routes.TryGetValue(path.Substring("/bridge".Length), out method);
            if (method == null)
            {
                status = 404;
                body = "not found";
                Console.WriteLine("[GameServer] 404 " + path);
            }
            else
            {
                try
                {
                    Req req = ParseRequest(path.Substring("/bridge".Length), query);
                    Reply reply;
                    lock (Sync)
                        reply = (Reply)method.Invoke(method.IsStatic ? null : this, new object[] { req });
                    body = reply.Body();
                }
                catch (Exception e)
                {
                    Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                    status = 500;
                    body = inner.Message;
                    Console.WriteLine("[GameServer] 500 " + path + ": " + inner);
                }
            }
            byte[] bytes = new UTF8Encoding(false).GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.OutputStream.Close();
        }

        /// <summary>
        /// q=&lt;escaped Base64 of MCrypt&gt;: unescaped once, decrypted, trailing \0 removed. The plaintext was never
        /// escaped, so it is split on '&amp;' and the first '=' as it is ('+' stays '+'). A plain query is unescaped per value.
        /// </summary>
        public Req ParseRequest(string path, string query)
        {
            var req = new Req { Path = path };
            bool encrypted = query.StartsWith("q=");
            string text = encrypted
                ? mcrypt.DecryptAES256(Settings.Get("mcrypt_key"), Settings.Get("mcrypt_iv"), Uri.UnescapeDataString(query.Substring(2))).TrimEnd('\0')
                : query;
            foreach (string part in text.Split('&'))
            {
                if (part.Length == 0) continue;
                int eq = part.IndexOf('=');
                string key = eq >= 0 ? part.Substring(0, eq) : part;
                string value = eq >= 0 ? part.Substring(eq + 1) : "";
                if (!encrypted) { key = Uri.UnescapeDataString(key); value = Uri.UnescapeDataString(value); }
                req.Params[key] = value;
            }
            return req;
        }

        // Answers.
        public static Reply Ok(object data) { return new Reply("success", data); }
        public static Reply OK(object data) { return new Reply("SUCCESS", data); }
        public static Reply Code(string code) { return new Reply(code); }
        public static Reply Code(string code, object data) { return new Reply(code, data); }
        public static Reply Fail(string why = "fail") { return new Reply("fail", why); }

        // Users.
        public UserState FindUser(string id)
        {
            int n;
            return int.TryParse(id, out n) ? Users.FirstOrDefault(u => u.Id == n) : null;
        }

        /// <summary>The user named by the request's user_id, or null.</summary>
        public UserState UserOf(Req req) { return FindUser(req["user_id"]); }

        public UserState FindUserByNick(string nickname) { return Users.FirstOrDefault(u => u.Nickname != null && u.Nickname == nickname); }

        public static void Main(string[] args)
        {
            int port = int.Parse(Settings.Get("server_port") ?? "18480");
            string host = Settings.Get("server_host") ?? "127.0.0.1";
            var server = new GameServer();
            server.Start(port, host);
            Console.WriteLine("[GameServer] listening on http://" + host + ":" + port + "/bridge");
            while (Console.In.ReadLine() != null) { }
            server.Stop();
        }
    }
}
