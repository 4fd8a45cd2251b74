// Stands in for the app's server: an HTTP proxy on 127.0.0.1 that answers every host the app
// names. Plain requests come in absolute form; CONNECT tunnels are served over TLS with the
// self-signed certificate beside this file. Each request is routed on its path under /app/ to the
// Store, which computes the reply.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BackendStandIn
{
    public class Server : IDisposable
    {
        readonly TcpListener listener;
        readonly X509Certificate2 certificate;
        public Store Store { get; set; }
        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public Server(Store store, int port, string certificateDir)
        {
            Store = store;
            var pem = X509Certificate2.CreateFromPemFile(Path.Combine(certificateDir, "cert.pem"), Path.Combine(certificateDir, "key.pem"));
            certificate = X509CertificateLoader.LoadPkcs12(pem.Export(X509ContentType.Pkcs12), null);
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public void Start()
        {
            listener.Start();
            Task.Run(AcceptLoop);
        }

        public void Dispose() => listener.Stop();

        async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(client));
            }
        }

        async Task Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    var request = await ReadRequest(stream);
                    if (request == null) return;
                    if (request.Method == "CONNECT")
                    {
                        // Unlike a real proxy, this one does not pass the tunnel on to the named
                        // host: the process ends the tunnel itself with its own certificate, so
                        // the client must trust cert.pem.
                        await Write(stream, "HTTP/1.1 200 Connection established\r\n\r\n");
                        var tls = new SslStream(stream);
                        await tls.AuthenticateAsServerAsync(certificate);
                        stream = tls;
                        request = await ReadRequest(stream);
                        if (request == null) return;
                    }
                    string path = request.Target;
                    if (Uri.TryCreate(path, UriKind.Absolute, out var uri)) path = uri.AbsolutePath;
                    var (status, body) = Store.Handle(request.Method, path, request.Body);
                    byte[] bytes = Encoding.UTF8.GetBytes(body);
                    // Each connection carries one request, and the reply closes it, where an
                    // HTTP/1.1 server would normally keep the connection open for more.
                    await Write(stream, "HTTP/1.1 " + status + (status == 200 ? " OK" : status == 500 ? " Internal Server Error" : " Not Found") + "\r\nContent-Type: application/json\r\nContent-Length: "
                        + bytes.Length + "\r\nConnection: close\r\n\r\n");
                    await stream.WriteAsync(bytes);
                    await stream.FlushAsync();
                }
                catch (Exception e) when (e is IOException || e is System.Security.Authentication.AuthenticationException || e is SocketException)
                {
                }
            }
        }

        class Request
        {
            public string Method;
            public string Target;
            public string Body;
        }

        static Task Write(Stream stream, string text) => stream.WriteAsync(Encoding.ASCII.GetBytes(text)).AsTask();

        static async Task<Request> ReadRequest(Stream stream)
        {
            var head = new List<byte>();
            var one = new byte[1];
            while (head.Count < 4 || !(head[^4] == '\r' && head[^3] == '\n' && head[^2] == '\r' && head[^1] == '\n'))
            {
                if (await stream.ReadAsync(one) == 0) return null;
                head.Add(one[0]);
            }
            var lines = Encoding.ASCII.GetString(head.ToArray()).Split("\r\n");
            var first = lines[0].Split(' ');
            int length = 0;
            // Only Content-Length gives a body; unlike a standard HTTP/1.1 server, it does not
            // decode a chunked request body, which reads as empty.
            foreach (var line in lines)
                if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    length = int.Parse(line.Substring(15).Trim());
            var body = new byte[length];
            for (int read = 0; read < length;)
            {
                int n = await stream.ReadAsync(body.AsMemory(read));
                if (n == 0) break;
                read += n;
            }
            return new Request { Method = first[0], Target = first.Length > 1 ? first[1] : "/", Body = Encoding.UTF8.GetString(body) };
        }
    }
}
