// Stand-in for xsp4 (Debian's mono-xsp4 build does not load on Mono 6.8): serves one ASP.NET application over HTTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Xsp4
{
    /// <summary>
    /// Runs one ASP.NET application in its own application domain and answers HTTP for it through
    /// HttpListener: each request is queued on the thread pool, passed across the domain boundary
    /// to Host, run by HttpRuntime, and its Reply copied into the response.
    /// </summary>
    public static class Server
    {
        // xsp4 --address A --port N --root DIR [--applications /vpath:dir]
        public static void Main(string[] args)
        {
            // Arguments are read only as flag-value pairs with no defaults, so --address, --port
            // and --root must all be given; xsp4 also takes flags without a value and defaults to
            // port 8080 and to the current directory as root.
            var opt = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
                opt[args[i]] = args[i + 1];
            string root = Path.GetFullPath(opt["--root"]);
            // Only one vpath:dir pair is read, where xsp4 accepts a comma-separated list of
            // applications.
            string[] app = (opt.ContainsKey("--applications") ? opt["--applications"] : "/:.").Split(new[] { ':' }, 2);
            string dir = Path.GetFullPath(Path.Combine(root, app[1]));

            // The application's domain probes only its own folder, so xsp's base host (in the GAC) opens it
            // and this assembly is loaded there by path.
            object baseHost = ApplicationHost.CreateApplicationHost(Type.GetType(
                "Mono.WebServer.BaseApplicationHost, Mono.WebServer2, Version=0.4.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756", true), app[0], dir);
            var domain = (AppDomain)baseHost.GetType().GetProperty("Domain").GetValue(baseHost, null);
            var host = (Host)domain.CreateInstanceFromAndUnwrap(typeof(Host).Assembly.Location, typeof(Host).FullName);

            var listener = new HttpListener();
            listener.Prefixes.Add("http://" + opt["--address"] + ":" + opt["--port"] + "/");
            listener.Start();
            Console.WriteLine("Listening on address: " + opt["--address"] + " port: " + opt["--port"] + ", application " + app[0] + " at " + dir);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(host, ctx));
            }
        }

        static void Serve(Host host, HttpListenerContext ctx)
        {
            try
            {
                var headers = new List<string>();
                foreach (string name in ctx.Request.Headers.AllKeys)
                {
                    headers.Add(name);
                    headers.Add(ctx.Request.Headers[name]);
                }
                Reply reply = host.Process(ctx.Request.HttpMethod, ctx.Request.Url.AbsolutePath, ctx.Request.Url.Query.TrimStart('?'), headers.ToArray());
                ctx.Response.StatusCode = reply.Status;
                for (int i = 0; i + 1 < reply.Headers.Length; i += 2)
                {
                    string name = reply.Headers[i];
                    if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                        ctx.Response.ContentType = reply.Headers[i + 1];
                    else if (!name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase) && !name.Equals("Transfer-Encoding", StringComparison.OrdinalIgnoreCase))
                        ctx.Response.AddHeader(name, reply.Headers[i + 1]);
                }
                ctx.Response.ContentLength64 = reply.Body.Length;
                ctx.Response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                ctx.Response.StatusCode = 500;
            }
            ctx.Response.Close();
        }
    }

    [Serializable]
    public class Reply
    {
        public int Status = 200;
        public string[] Headers;
        public byte[] Body;
    }

    // Lives in the application's domain and hands each request to the ASP.NET runtime.
    public class Host : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public Reply Process(string verb, string path, string query, string[] headers)
        {
            string prefix = HttpRuntime.AppDomainAppVirtualPath.TrimEnd('/') + "/";
            if (!(path + "/").StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                return new Reply { Status = 404, Headers = new string[0], Body = new byte[0] };
            string page = Uri.UnescapeDataString(path.Length > prefix.Length ? path.Substring(prefix.Length) : "");
            var request = new Request(page, query, verb, headers);
            HttpRuntime.ProcessRequest(request);
            request.Done.WaitOne();
            return new Reply { Status = request.Status, Headers = request.ResponseHeaders.ToArray(), Body = request.Body.ToArray() };
        }
    }

    class Request : SimpleWorkerRequest
    {
        readonly string verb;
        readonly string[] headers;
        public int Status = 200;
        public readonly List<string> ResponseHeaders = new List<string>();
        public readonly MemoryStream Body = new MemoryStream();
        public readonly ManualResetEvent Done = new ManualResetEvent(false);

        public Request(string page, string query, string verb, string[] headers)
            : base(page, query, TextWriter.Null)
        {
            this.verb = verb;
            this.headers = headers;
        }

        public override string GetHttpVerbName() { return verb; }

        public override string GetKnownRequestHeader(int index)
        {
            return GetUnknownRequestHeader(GetKnownRequestHeaderName(index));
        }

        public override string GetUnknownRequestHeader(string name)
        {
            for (int i = 0; i + 1 < headers.Length; i += 2)
                if (headers[i].Equals(name, StringComparison.OrdinalIgnoreCase))
                    return headers[i + 1];
            return null;
        }

        public override void SendStatus(int statusCode, string statusDescription) { Status = statusCode; }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            ResponseHeaders.Add(name);
            ResponseHeaders.Add(value);
        }

        public override void SendResponseFromMemory(byte[] data, int length) { Body.Write(data, 0, length); }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (var file = File.OpenRead(filename))
            {
                file.Seek(offset, SeekOrigin.Begin);
                var data = new byte[length < 0 ? file.Length - offset : length];
                int read = file.Read(data, 0, data.Length);
                Body.Write(data, 0, read);
            }
        }

        public override void EndOfRequest() { Done.Set(); }

        // The runtime closes the connection instead of ending the request when it fails early.
        public override void CloseConnection() { Done.Set(); }
    }
}
