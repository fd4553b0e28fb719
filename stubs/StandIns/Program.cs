// Stand-ins for the outside web services the library calls (the real ones can't be reached from
// here). This file is only the small shared core: an HTTPS listener and a plain-HTTP listener on
// 127.0.0.1 that share one route table. Each stand-in lives in its own file and adds its paths in a
// public static Register() method, which Main finds and calls, e.g.
//     public static void Register() { Program.Routes["/ihAdapter"] = IhAdapterStandIn.Handle; }
//
// Usage: mono StandIns.exe [--https-port 8443] [--http-port 8080] [--stubs DIR] [--key value ...]
// --stubs is the stubs/ folder (data/ and the setup's out/ are under it); by default it is found
// above the exe. Other --key value pairs are settings that stand-ins read with Program.Setting.
// The HTTPS side does NOT ask for a client certificate: Mono's client can't present the
// public-only certificate the library builds from base64, so asking would break the handshake.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Web;

namespace StandIns
{
    public class Request
    {
        public string Method, Path, Query, Body;
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public bool IsHttps;
        /// <summary>Always null as long as the listener doesn't ask for one (see above).</summary>
        public X509Certificate2 ClientCertificate;

        public string QueryValue(string name) => HttpUtility.ParseQueryString(Query ?? "")[name];
    }

    public class Response
    {
        public int Status = 200;
        public string ContentType = "text/xml; charset=utf-8";
        public string Body = "";
        public Dictionary<string, string> Headers = new Dictionary<string, string>();
    }

    public static class Program
    {
        public const string ServerPfxPassword = "standin";
        public static readonly Dictionary<string, Func<Request, Response>> Routes =
            new Dictionary<string, Func<Request, Response>>(StringComparer.OrdinalIgnoreCase);
        public static readonly Dictionary<string, string> Settings = new Dictionary<string, string>();
        public static string StubsDir;
        public static X509Certificate2 ServerCertificate;

        public static string Setting(string key, string defaultValue) =>
            Settings.TryGetValue(key, out var value) ? value : defaultValue;

        public static int Main(string[] args)
        {
            for (int i = 0; i + 1 < args.Length; i += 2)
                Settings[args[i].TrimStart('-')] = args[i + 1];
            StubsDir = Setting("stubs", null) ?? FindStubsDir();
            ServerCertificate = new X509Certificate2(Path.Combine(StubsDir, "out", "server.pfx"), ServerPfxPassword,
                                                     X509KeyStorageFlags.Exportable);

            foreach (var type in typeof(Program).Assembly.GetTypes().Where(t => t != typeof(Program)))
                type.GetMethod("Register", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null)?.Invoke(null, null);

            var https = Listen(int.Parse(Setting("https-port", "8443")), true);
            var http = Listen(int.Parse(Setting("http-port", "8080")), false);
            Console.WriteLine("StandIns listening on https://127.0.0.1:{0}/ and http://127.0.0.1:{1}/ ({2} routes)",
                              ((IPEndPoint)https.LocalEndpoint).Port, ((IPEndPoint)http.LocalEndpoint).Port, Routes.Count);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private static string FindStubsDir()
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
                if (Directory.Exists(Path.Combine(dir.FullName, "data")) && Directory.Exists(Path.Combine(dir.FullName, "StandIns")))
                    return dir.FullName;
            throw new DirectoryNotFoundException("stubs folder not found above " + AppDomain.CurrentDomain.BaseDirectory + "; pass --stubs DIR");
        }

        private static TcpListener Listen(int port, bool https)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client, https)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Serve(TcpClient client, bool https)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    X509Certificate2 clientCertificate = null;
                    if (https)
                    {
                        var ssl = new SslStream(stream, false);
                        ssl.AuthenticateAsServer(ServerCertificate, false, SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12, false);
                        if (ssl.RemoteCertificate != null)
                            clientCertificate = new X509Certificate2(ssl.RemoteCertificate);
                        stream = ssl;
                    }
                    // Reads go through a buffer; writes go straight to the stream (a BufferedStream
                    // can't write while it holds read-ahead bytes).
                    var input = new BufferedStream(stream);
                    Request request;
                    while ((request = ReadRequest(input, stream)) != null)
                    {
                        request.IsHttps = https;
                        request.ClientCertificate = clientCertificate;
                        Response response;
                        try
                        {
                            // Routing looks only at the unescaped path, compared
                            // case-insensitively; the method is ignored, so a GET and a POST to
                            // the same path reach the same handler, and an unknown path gets a
                            // plain-text 404 rather than a SOAP or XML error.
                            response = Routes.TryGetValue(request.Path, out var handler)
                                ? handler(request)
                                : new Response { Status = 404, ContentType = "text/plain", Body = "No stand-in at " + request.Path };
                        }
                        catch (Exception e)
                        {
                            response = new Response { Status = 500, ContentType = "text/plain", Body = e.ToString() };
                        }
                        Console.WriteLine("{0:HH:mm:ss.fff} {1} {2}{3} -> {4}", DateTime.Now, request.Method, request.Path,
                                          request.Query == null ? "" : "?" + request.Query, response.Status);
                        // The connection stays open for further requests unless the client sends
                        // Connection: close; the request's HTTP version plays no part in this.
                        bool close = request.Headers.TryGetValue("Connection", out var connection) &&
                                     connection.Equals("close", StringComparison.OrdinalIgnoreCase);
                        WriteResponse(stream, response, close);
                        if (close)
                            break;
                    }
                }
                catch (AuthenticationException e)
                {
                    Console.WriteLine("TLS handshake failed: " + (e.InnerException ?? e).Message);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                    // The client went away; nothing to answer.
                }
                catch (Exception e)
                {
                    Console.WriteLine("Connection error: " + e);
                }
            }
        }

        private static Request ReadRequest(Stream io, Stream output)
        {
            string line = ReadLine(io);
            while (line == "")
                line = ReadLine(io);
            if (line == null)
                return null;
            var parts = line.Split(' ');
            var target = parts.Length > 1 ? parts[1] : "/";
            int q = target.IndexOf('?');
            var request = new Request
            {
                Method = parts[0],
                Path = Uri.UnescapeDataString(q < 0 ? target : target.Substring(0, q)),
                Query = q < 0 ? null : target.Substring(q + 1),
            };
            while (!string.IsNullOrEmpty(line = ReadLine(io)))
            {
                int colon = line.IndexOf(':');
                // A header sent more than once keeps only its last value here, where HTTP would
                // let the values be combined; lines without a colon, or starting with one, are
                // skipped.
                if (colon > 0)
                    request.Headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }

            if (request.Headers.TryGetValue("Expect", out var expect) && expect.IndexOf("100-continue", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                var cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                output.Write(cont, 0, cont.Length);
                output.Flush();
            }

            var body = new MemoryStream();
            // Only chunked and Content-Length bodies are read; with neither header the body is
            // empty. After the last chunk, any trailer lines are read up to the blank line and
            // dropped.
            if (request.Headers.TryGetValue("Transfer-Encoding", out var te) && te.IndexOf("chunked", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                int size;
                // A chunk-size line that is missing or not hexadecimal throws here and ends up in
                // the connection-error handler rather than getting an HTTP answer.
                while ((size = Convert.ToInt32(ReadLine(io).Split(';')[0].Trim(), 16)) > 0)
                {
                    Copy(io, body, size);
                    ReadLine(io);
                }
                while (!string.IsNullOrEmpty(ReadLine(io))) { }
            }
            else if (request.Headers.TryGetValue("Content-Length", out var length))
            {
                Copy(io, body, int.Parse(length));
            }
            request.Body = Encoding.UTF8.GetString(body.ToArray());
            return request;
        }

        private static void Copy(Stream from, Stream to, int count)
        {
            var buffer = new byte[8192];
            while (count > 0)
            {
                int n = from.Read(buffer, 0, Math.Min(buffer.Length, count));
                if (n <= 0)
                    throw new IOException("Connection closed inside a request body.");
                to.Write(buffer, 0, n);
                count -= n;
            }
        }

        /// <summary>Reads one CRLF-terminated line; null at the end of the stream.</summary>
        private static string ReadLine(Stream io)
        {
            var bytes = new List<byte>();
            int b;
            while ((b = io.ReadByte()) >= 0 && b != '\n')
                bytes.Add((byte)b);
            if (b < 0 && bytes.Count == 0)
                return null;
            return Encoding.ASCII.GetString(bytes.ToArray()).TrimEnd('\r');
        }

        private static void WriteResponse(Stream io, Response response, bool close)
        {
            var body = Encoding.UTF8.GetBytes(response.Body ?? "");
            var head = new StringBuilder();
            head.AppendFormat("HTTP/1.1 {0} {1}\r\n", response.Status, HttpWorkerRequest.GetStatusDescription(response.Status));
            head.AppendFormat("Content-Type: {0}\r\nContent-Length: {1}\r\n", response.ContentType, body.Length);
            foreach (var header in response.Headers)
                head.AppendFormat("{0}: {1}\r\n", header.Key, header.Value);
            head.Append(close ? "Connection: close\r\n\r\n" : "Connection: keep-alive\r\n\r\n");
            var message = new MemoryStream();
            var headBytes = Encoding.ASCII.GetBytes(head.ToString());
            message.Write(headBytes, 0, headBytes.Length);
            message.Write(body, 0, body.Length);
            io.Write(message.GetBuffer(), 0, (int)message.Length);
            io.Flush();
        }
    }
}
