// Stand-in for the MilaNix server, which is not on these machines. It listens on 127.0.0.1
// only and serves the three calls the add-in makes: queries, uploads and downloads of stored
// files. Every query answer carries an empty licence state (CRYPTO), which is how the server says
// that the licence has expired: the stand-in always refuses, and nothing makes it answer
// otherwise.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MilaNix
{
    /// <summary>
    /// A background thread started by Start takes requests one at a time until Stop closes the
    /// listener, which makes GetContext throw and ends the loop. A POST to /SRB with a multipart
    /// body has its file part written into the repository folder when the part and a QOBJ name are
    /// both found. Any other POST body is split into name=value fields, and both kinds get the same
    /// header-only answer from Answer. A GET under the repository path needs Basic credentials for
    /// the iris user with the password given at start, and returns the stored file by its bare
    /// name, or 404.
    /// </summary>
    public class MilaNixServer
    {
        private const string RepositoryPath = "/esb/ext/repository/files/";
        private const string IrisUser = "iris";

        private readonly HttpListener _listener = new HttpListener();
        private readonly string _irisPassword;
        private readonly string _repository;

        public MilaNixServer(int port, string irisPassword, string repository)
        {
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _irisPassword = irisPassword;
            _repository = repository;
        }

        public static void Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: MilaNixServer.exe <port> <IRIS password> <repository folder>");
                Environment.Exit(2);
            }
            new MilaNixServer(int.Parse(args[0]), args[1], args[2]).Start();
            Console.WriteLine("MilaNix server stand-in at http://127.0.0.1:" + args[0] + "; Setup URL http://127.0.0.1:" + args[0] + "/esq");
            Thread.Sleep(Timeout.Infinite);
        }

        // A port on the loopback address that nothing listens on now
        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Start()
        {
            Directory.CreateDirectory(_repository);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                try
                {
                    Handle(context.Request, context.Response);
                }
                catch (Exception ex)
                {
                    context.Response.StatusCode = 500;
                    Console.Error.WriteLine(ex);
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            string path = request.Url.AbsolutePath;
            if (request.HttpMethod == "POST" && path == "/SRB")
            {
                byte[] body;
                using (MemoryStream buffer = new MemoryStream())
                {
                    request.InputStream.CopyTo(buffer);
                    body = buffer.ToArray();
                }
                string contentType = request.ContentType ?? "";
                Dictionary<string, string> fields = new Dictionary<string, string>();
                if (contentType.StartsWith("multipart/form-data"))
                {
                    Store(body, contentType.Substring(contentType.IndexOf("boundary=") + "boundary=".Length));
                }
                else
                {
                    // "r=" and the request's fields joined with "&"
                    foreach (string field in Encoding.UTF8.GetString(body).Substring(2).Split('&'))
                    {
                        int eq = field.IndexOf('=');
                        if (eq > 0)
                            fields[field.Substring(0, eq)] = field.Substring(eq + 1);
                    }
                }
                Reply(response, Answer(fields));
            }
            else if (request.HttpMethod == "GET" && path.StartsWith(RepositoryPath))
            {
                string expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(IrisUser + ":" + _irisPassword));
                if (request.Headers["Authorization"] != expected)
                {
                    response.StatusCode = 401;
                    response.AddHeader("WWW-Authenticate", "Basic realm=\"MilaNix\"");
                    return;
                }
                string file = StoredFile(Uri.UnescapeDataString(path.Substring(RepositoryPath.Length)));
                if (!File.Exists(file))
                {
                    response.StatusCode = 404;
                    return;
                }
                Reply(response, File.ReadAllBytes(file));
            }
            else
            {
                response.StatusCode = 404;
            }
        }

        /// <summary>
        /// The answer layout: "HDS", char 0x18, fifteen header fields separated by char 0x15,
        /// char 0x19. CRYPTO, the fourth field, is empty on every answer: the licence has expired.
        /// </summary>
        private static byte[] Answer(Dictionary<string, string> request)
        {
            string iid, session;
            request.TryGetValue("HDXIID", out iid);
            if (!request.TryGetValue("HDXLID", out session) || session.Length == 0)
                session = Guid.NewGuid().ToString("N");
            string[] header = {
                "object",   // DATAFMT
                "",         // DATATYPE
                "",         // COMPRESS
                "",         // CRYPTO: licence expired
                "",         // ACCESS
                "",         // HDXPID
                iid ?? "",  // IID
                session,    // HDXLID
                "",         // SVCMSG
                "",         // CLASSIF
                "N",        // QCACHED
                "0",        // EXEC_TIME
                "",
                "",         // DATA: none without a licence
                ""          // checksum
            };
            return Encoding.UTF8.GetBytes("HDS" + (char)0x18 + string.Join(((char)0x15).ToString(), header) + (char)0x19);
        }

        /// <summary>
        /// Stores the file part of an upload under the name in its QOBJ field:
        /// "QOBJ::[houdini&]iid&profile&application&action&table&[service&]name&query::QOBJ".
        /// </summary>
        private void Store(byte[] body, string boundary)
        {
            string name = null;
            byte[] content = null;
            foreach (byte[] part in Split(body, Encoding.ASCII.GetBytes("\r\n--" + boundary)))
            {
                int headerEnd = IndexOf(part, Encoding.ASCII.GetBytes("\r\n\r\n"), 0);
                if (headerEnd < 0)
                    continue;
                string header = Encoding.UTF8.GetString(part, 0, headerEnd);
                int start = headerEnd + 4;
                if (header.Contains("name=\"QOBJ\""))
                {
                    string[] qobj = Encoding.UTF8.GetString(part, start, part.Length - start).Split('&');
                    name = qobj[qobj[0] == "QOBJ::houdini" ? 7 : 5];
                }
                else if (header.Contains("filename="))
                {
                    content = new byte[part.Length - start];
                    Array.Copy(part, start, content, 0, content.Length);
                }
            }
            if (name != null && content != null)
                File.WriteAllBytes(StoredFile(name), content);
        }

        // Stored names are plain file names inside the repository folder
        private string StoredFile(string name)
        {
            return Path.Combine(_repository, Path.GetFileName(name));
        }

        private static List<byte[]> Split(byte[] data, byte[] delimiter)
        {
            List<byte[]> parts = new List<byte[]>();
            int start = 0, next;
            while ((next = IndexOf(data, delimiter, start)) >= 0)
            {
                parts.Add(Slice(data, start, next));
                start = next + delimiter.Length;
            }
            parts.Add(Slice(data, start, data.Length));
            return parts;
        }

        private static byte[] Slice(byte[] data, int from, int to)
        {
            byte[] slice = new byte[to - from];
            Array.Copy(data, from, slice, 0, slice.Length);
            return slice;
        }

        private static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = from; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                    j++;
                if (j == pattern.Length)
                    return i;
            }
            return -1;
        }

        private static void Reply(HttpListenerResponse response, byte[] body)
        {
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
