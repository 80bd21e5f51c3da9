// Stand-in for the game's server (GameManagerInterface.Server): a plain HTTP server on 127.0.0.1, reached through the http_proxy setting, answering loginByDevNo and exchangeGood_NS.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace UnityHost
{
    public class GameServer : IDisposable
    {
        private readonly Dictionary<string, string> goodsByCode;
        private readonly Dictionary<string, string> idsByDevice = new Dictionary<string, string>();
        private readonly object gate = new object();
        private TcpListener listener;
        private int lastId = 10000;

        // The exchange codes it starts with, each to its good id; each code can be used once.
        public GameServer(IDictionary<string, string> goodsByCode)
        {
            this.goodsByCode = new Dictionary<string, string>(goodsByCode);
        }

        // Listens on 127.0.0.1 (port 0: any free one) and returns the port.
        public int Start(int port = 0)
        {
            TcpListener l = listener = new TcpListener(IPAddress.Loopback, port);
            l.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = await l.AcceptTcpClientAsync(); }
                    catch (Exception) { return; } // stopped
                    _ = Task.Run(() => Serve(client));
                }
            });
            return ((IPEndPoint)l.LocalEndpoint).Port;
        }

        public void Dispose()
        {
            if (listener != null) listener.Stop();
            listener = null;
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    client.ReceiveTimeout = 10000;
                    NetworkStream stream = client.GetStream();
                    List<byte> data = new List<byte>();
                    byte[] buffer = new byte[4096];
                    int end, n;
                    while ((end = HeaderEnd(data)) < 0) // headers: up to the blank line
                    {
                        if ((n = stream.Read(buffer, 0, buffer.Length)) <= 0) return;
                        data.AddRange(new ArraySegment<byte>(buffer, 0, n));
                    }
                    string[] lines = Encoding.ASCII.GetString(data.ToArray(), 0, end).Split("\r\n");
                    int length = 0;
                    foreach (string line in lines)
                    {
                        if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15).Trim());
                    }
                    while (data.Count < end + 4 + length && (n = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        data.AddRange(new ArraySegment<byte>(buffer, 0, n));
                    }
                    string body = Encoding.UTF8.GetString(data.ToArray(), end + 4, Math.Min(length, data.Count - end - 4));
                    string[] requestLine = lines[0].Split(' ');
                    byte[] reply = Encoding.UTF8.GetBytes(Answer(Func(requestLine.Length > 1 ? requestLine[1] : ""), body).ToJsonString());
                    string head = "HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + reply.Length + "\r\nConnection: close\r\n\r\n";
                    stream.Write(Encoding.ASCII.GetBytes(head));
                    stream.Write(reply);
                }
                catch (Exception) { } // a broken connection is dropped
            }
        }

        private static int HeaderEnd(List<byte> data)
        {
            for (int i = 0; i + 3 < data.Count; i++)
            {
                if (data[i] == '\r' && data[i + 1] == '\n' && data[i + 2] == '\r' && data[i + 3] == '\n') return i;
            }
            return -1;
        }

        // The func= of the request target (absolute-form through the proxy, or origin-form).
        private static string Func(string target)
        {
            int q = target.IndexOf('?');
            if (q < 0) return "";
            foreach (string pair in target.Substring(q + 1).Split('&'))
            {
                if (pair.StartsWith("func=")) return Uri.UnescapeDataString(pair.Substring(5));
            }
            return "";
        }

        private JsonObject Answer(string func, string body)
        {
            JsonObject request;
            try { request = JsonNode.Parse(body) as JsonObject; }
            catch (JsonException) { request = null; }
            if (request == null) return Reply(1, "bad request", null);
            lock (gate)
            {
                if (func == "loginByDevNo")
                {
                    string devn = Text(request, "devn") ?? "", id;
                    if (!idsByDevice.TryGetValue(devn, out id)) idsByDevice[devn] = id = (++lastId).ToString();
                    return Reply(0, "ok", new JsonObject
                    {
                        ["sesn"] = Guid.NewGuid().ToString("N"),
                        ["id"] = id,
                        ["name"] = Text(request, "name"),
                        ["himg"] = Text(request, "himg"),
                        ["data"] = false, // it cannot vouch for the package
                    });
                }
                if (func == "exchangeGood_NS")
                {
                    string code = Text(request, "code"), good;
                    if (code == null || !goodsByCode.Remove(code, out good)) return Reply(1, "invalid code", null);
                    return Reply(0, "ok", new JsonObject { ["good_id"] = good });
                }
                return Reply(1, "unknown func " + func, null);
            }
        }

        // A field of the body as text (a string as it is, anything else as its JSON).
        private static string Text(JsonObject request, string key)
        {
            JsonNode node = request[key];
            if (node == null) return null;
            return node.GetValueKind() == JsonValueKind.String ? node.GetValue<string>() : node.ToJsonString();
        }

        private static JsonObject Reply(int rc, string msg, JsonObject data)
        {
            return new JsonObject { ["rc"] = rc, ["msg"] = msg, ["data"] = data };
        }
    }
}
