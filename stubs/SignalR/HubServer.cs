// Stand-in for the SignalR server's transport, which no registry serves here: answers the real
// SignalR .NET client over HTTP (negotiate, server-sent events, start, send, abort) and calls hub
// methods by name. Written from what the client sends and expects.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Microsoft.AspNet.SignalR.Hubs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Microsoft.AspNet.SignalR
{
    internal class HubServer : IDisposable
    {
        internal static readonly ConcurrentDictionary<string, ClientConnection> Connections = new ConcurrentDictionary<string, ClientConnection>();
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _path;

        /// <summary>
        /// Serves SignalR below url/path; with no path nothing was mapped and every request is
        /// answered 404.
        /// </summary>
        public HubServer(string url, string path)
        {
            _path = path;
            _listener.Prefixes.Add(url.TrimEnd('/') + "/");
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public static string HubNameOf(Type hubType)
        {
            return hubType.GetCustomAttribute<HubNameAttribute>()?.HubName ?? hubType.Name;
        }

        /// <summary>
        /// Sends a hub call to one connection, or with no connection id to every connection of the
        /// hub.
        /// </summary>
        public static void Send(string hubName, string connectionId, string method, object[] args)
        {
            var message = new JObject { ["H"] = hubName, ["M"] = method, ["A"] = JArray.FromObject(args) };
            foreach (var connection in Connections.Values)
            {
                if ((connectionId == null || connection.Id == connectionId) && connection.HubNames.Contains(hubName, StringComparer.OrdinalIgnoreCase))
                    connection.Send(message);
            }
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                try
                {
                    var context = _listener.GetContext();
                    Task.Run(() => Handle(context));
                }
                catch (Exception)
                {
                    return;
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var action = request.Url.AbsolutePath.TrimEnd('/').Split('/').Last();
            Connections.TryGetValue(request.QueryString["connectionToken"] ?? "", out var connection);
            try
            {
                if (_path == null || !request.Url.AbsolutePath.StartsWith("/" + _path + "/"))
                    Answer(context, 404, "");
                else if (action == "negotiate")
                    Negotiate(context);
                else if (connection == null)
                    Answer(context, 400, "Unknown connection");
                else if (action == "connect")
                    connection.Open(context.Response);
                else if (action == "start")
                {
                    foreach (var hubName in connection.HubNames)
                        CreateHub(hubName, connection.Id).OnConnected().Wait();
                    Answer(context, 200, "{\"Response\":\"started\"}");
                }
                else if (action == "send")
                    Answer(context, 200, Invoke(connection, request).ToString(Formatting.None));
                else if (action == "abort")
                {
                    Connections.TryRemove(connection.Id, out _);
                    connection.Close();
                    Answer(context, 200, "");
                }
                else
                    Answer(context, 404, "");
            }
            catch (Exception e)
            {
                Answer(context, 500, e.Message);
            }
        }

        private static void Negotiate(HttpListenerContext context)
        {
            var hubs = JArray.Parse(context.Request.QueryString["connectionData"] ?? "[]");
            var connection = new ClientConnection(Guid.NewGuid().ToString(), hubs.Select(h => (string)(h["Name"] ?? h["name"])).ToArray());
            Connections[connection.Id] = connection;

            // No keep-alive messages are sent, so the client is told not to expect them.
            var response = new JObject
            {
                ["Url"] = "/signalr", ["ConnectionToken"] = connection.Id, ["ConnectionId"] = connection.Id,
                ["KeepAliveTimeout"] = null, ["DisconnectTimeout"] = 30.0, ["ConnectionTimeout"] = 110.0, ["TryWebSockets"] = false,
                ["ProtocolVersion"] = context.Request.QueryString["clientProtocol"], ["TransportConnectTimeout"] = 5.0, ["LongPollDelay"] = 0.0
            };
            // TryWebSockets is always false in this stub, so the client goes on to server-sent
            // events; SignalR sets it to true when the host supports WebSockets.
            Answer(context, 200, response.ToString(Formatting.None));
        }

        private static JObject Invoke(ClientConnection connection, HttpListenerRequest request)
        {
            string body;
            using (var reader = new System.IO.StreamReader(request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            var call = JObject.Parse(HttpUtility.ParseQueryString(body)["data"]);
            var answer = new JObject { ["I"] = call["I"] };
            try
            {
                var hub = CreateHub((string)call["H"], connection.Id);
                var args = (JArray)call["A"] ?? new JArray();
                var method = hub.GetType().GetMethods().First(m => string.Equals(m.Name, (string)call["M"], StringComparison.OrdinalIgnoreCase) && m.GetParameters().Length == args.Count);
                var result = method.Invoke(hub, method.GetParameters().Select((p, i) => args[i].ToObject(p.ParameterType)).ToArray());
                if (result is Task task)
                {
                    task.Wait();
                    result = task.GetType().IsGenericType ? task.GetType().GetProperty("Result").GetValue(task) : null;
                }
                if (method.ReturnType != typeof(void) && method.ReturnType != typeof(Task))
                    answer["R"] = result == null ? JValue.CreateNull() : JToken.FromObject(result);
            }
            catch (Exception e)
            {
                // The exception's own message always goes back to the client here, while SignalR
                // by default sends a generic error text unless detailed errors are enabled in the
                // hub configuration.
                answer["E"] = (e.InnerException ?? e).Message;
            }
            return answer;
        }

        private static IHubInstance CreateHub(string hubName, string connectionId)
        {
            var hubType = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .First(t => typeof(IHubInstance).IsAssignableFrom(t) && !t.IsAbstract && string.Equals(HubNameOf(t), hubName, StringComparison.OrdinalIgnoreCase));
            var hub = (IHubInstance)GlobalHost.DependencyResolver.GetService(hubType);
            hub.Initialize(HubNameOf(hubType), connectionId);
            return hub;
        }

        private static void Answer(HttpListenerContext context, int status, string body)
        {
            try
            {
                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json; charset=UTF-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The client went away before the answer.
            }
        }

        /// <summary>
        /// Ends the hosting: the event streams close and no request is answered any more.
        /// </summary>
        public void Dispose()
        {
            foreach (var connection in Connections.Values)
                connection.Close();
            Connections.Clear();
            _listener.Close();
        }
    }

    /// <summary>
    /// One client's connection: its hubs and its server-sent event stream. Messages sent before the
    /// stream opens wait for it.
    /// </summary>
    internal class ClientConnection
    {
        private readonly StringBuilder _pending = new StringBuilder();
        private HttpListenerResponse _stream;
        private int _cursor;

        public ClientConnection(string id, string[] hubNames)
        {
            Id = id;
            HubNames = hubNames;
        }

        public string Id { get; }

        public string[] HubNames { get; }

        public void Open(HttpListenerResponse response)
        {
            response.ContentType = "text/event-stream";
            response.SendChunked = true;
            lock (this)
            {
                _stream = response;
                Write("data: initialized\n\n");
                Write("data: " + new JObject { ["C"] = NextCursor(), ["S"] = 1, ["M"] = new JArray() }.ToString(Formatting.None) + "\n\n");
                Write(_pending.ToString());
                _pending.Clear();
            }
        }

        public void Send(JObject message)
        {
            lock (this)
            {
                var evt = "data: " + new JObject { ["C"] = NextCursor(), ["M"] = new JArray(message) }.ToString(Formatting.None) + "\n\n";
                if (_stream == null)
                    _pending.Append(evt);
                else
                    Write(evt);
            }
        }

        private string NextCursor()
        {
            return (++_cursor).ToString();
        }

        private void Write(string text)
        {
            try
            {
                var bytes = Encoding.UTF8.GetBytes(text);
                _stream.OutputStream.Write(bytes, 0, bytes.Length);
                _stream.OutputStream.Flush();
            }
            catch (Exception)
            {
                Close();
            }
        }

        public void Close()
        {
            lock (this)
            {
                try
                {
                    _stream?.Close();
                }
                catch (Exception)
                {
                    // Already closed by the client.
                }
                _stream = null;
            }
        }
    }

    /// <summary>
    /// The clients of a hub as the hub's code sees them: each call on All or Caller becomes a
    /// message to those connections.
    /// </summary>
    internal class HubConnectionContext<T> : IHubCallerConnectionContext<T> where T : class
    {
        public HubConnectionContext(string hubName, string callerId)
        {
            All = (T)new ClientProxy(typeof(T), hubName, null).GetTransparentProxy();
            Caller = callerId == null ? null : (T)new ClientProxy(typeof(T), hubName, callerId).GetTransparentProxy();
        }

        public T All { get; }

        public T Caller { get; }
    }

    internal class ClientProxy : RealProxy
    {
        private readonly string _hubName;
        private readonly string _connectionId;

        public ClientProxy(Type clientType, string hubName, string connectionId) : base(clientType)
        {
            _hubName = hubName;
            _connectionId = connectionId;
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            HubServer.Send(_hubName, _connectionId, call.MethodName, call.Args);
            // Each client call gives back null here, while SignalR's client proxies return a Task
            // for the send; the message has already been written or queued by HubServer.Send when
            // this returns.
            return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
        }
    }
}
