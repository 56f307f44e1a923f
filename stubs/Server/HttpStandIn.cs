// A small HTTP/1.1 server on loopback for the stand-ins of the game's server and of PayPing. It
// takes requests in proxy form (the full address in the request line), as the engine stand-in
// sends them through its proxy setting, and in plain form, and answers each with its handler.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Stubs.Server
{
    public sealed class Request
    {
        public string Method;
        public string Host;
        public string Path;
        public List<KeyValuePair<string, string>> Query;
        public List<KeyValuePair<string, string>> Form;

        public IEnumerable<string> QueryValues(string key) => Query.Where(p => p.Key == key).Select(p => p.Value);

        public string FormValue(string key) => Form.Where(p => p.Key == key).Select(p => p.Value).FirstOrDefault();

        internal static List<KeyValuePair<string, string>> Pairs(string text)
        {
            return text.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries)
                .Select(pair => pair.Split('=', 2))
                .Select(p => new KeyValuePair<string, string>(WebUtility.UrlDecode(p[0]), p.Length > 1 ? WebUtility.UrlDecode(p[1]) : string.Empty))
                .ToList();
        }
    }

    public sealed class HttpStandIn : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly Func<Request, (int status, string body)> handler;

        public HttpStandIn(Func<Request, (int status, string body)> handler)
        {
            this.handler = handler;
            listener.Start();
            Task.Run(AcceptLoop);
        }

        public string Address => "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;

        public void Dispose()
        {
            listener.Stop();
        }

        async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Serve(client));
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    string[] head = ReadHead(stream).Split("\r\n");
                    string[] line = head[0].Split(' ');
                    var headers = head.Skip(1).Select(h => h.Split(':', 2)).Where(h => h.Length == 2)
                        .ToDictionary(h => h[0].Trim().ToLowerInvariant(), h => h[1].Trim());
                    // Only a body sized by Content-Length is read. A chunked body is not decoded
                    // and leaves the form empty, unlike a full HTTP/1.1 server.
                    int length = headers.TryGetValue("content-length", out string value) ? int.Parse(value) : 0;
                    var body = new byte[length];
                    for (int read = 0; read < length;)
                    {
                        int n = stream.Read(body, read, length - read);
                        if (n == 0)
                        {
                            break;
                        }
                        read += n;
                    }
                    Uri target = new Uri(new Uri("http://" + headers.GetValueOrDefault("host", "localhost") + "/"), line[1]);
                    var request = new Request
                    {
                        Method = line[0],
                        Host = target.Authority,
                        Path = "/" + string.Join("/", target.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries)),
                        Query = Request.Pairs(target.Query),
                        Form = Request.Pairs(Encoding.UTF8.GetString(body))
                    };
                    (int status, string text) = handler(request);
                    byte[] answer = Encoding.UTF8.GetBytes(text);
                    // The reason phrase is always OK or Error rather than the standard phrase for
                    // the status, and the connection closes after one answer.
                    string reply = "HTTP/1.1 " + status + " " + (status < 400 ? "OK" : "Error") + "\r\nContent-Type: text/plain; charset=utf-8\r\n" +
                                   "Content-Length: " + answer.Length + "\r\nConnection: close\r\n\r\n";
                    stream.Write(Encoding.ASCII.GetBytes(reply));
                    stream.Write(answer);
                }
                catch (Exception e) when (e is IOException || e is FormatException || e is IndexOutOfRangeException)
                {
                }
            }
        }

        static string ReadHead(Stream stream)
        {
            var head = new StringBuilder();
            while (head.Length < 4 || head[head.Length - 1] != '\n' || head[head.Length - 3] != '\n')
            {
                int b = stream.ReadByte();
                if (b < 0)
                {
                    throw new IOException("connection closed");
                }
                head.Append((char)b);
            }
            return head.ToString().TrimEnd();
        }
    }
}
