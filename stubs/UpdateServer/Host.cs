// Stand-in for the maker's update server (not available): hosts the site (the .asmx service,
// the REST handler and the static redirectionary file) in Mono's ASP.NET runtime and serves it
// with HttpListener on 127.0.0.1. Debian's xsp4 does not run on this Mono, hence this host.
//   UpdateServer.exe SITE_DIR HTTP_PORT
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace UpdateServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string site = Path.GetFullPath(args[0]);
            AspNetHost host = (AspNetHost)ApplicationHost.CreateApplicationHost(typeof(AspNetHost), "/", site);
            host.Listen("http://127.0.0.1:" + args[1] + "/");
        }
    }

    /// <summary>
    /// Lives in the ASP.NET application domain and hands every request to HttpRuntime.
    /// </summary>
    public class AspNetHost : MarshalByRefObject
    {
        public void Listen(string pPrefix)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(pPrefix);
            listener.Start();
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => HttpRuntime.ProcessRequest(new ListenerWorkerRequest(context)));
            }
        }

        public override object InitializeLifetimeService()
        {
            // A null lease gives the host object an unlimited remoting lifetime, so the proxy Main
            // holds does not expire while Listen loops forever.
            return null;
        }
    }

    /// <summary>
    /// Request and response of one HttpListener exchange, as the ASP.NET runtime reads them.
    /// </summary>
    public class ListenerWorkerRequest : SimpleWorkerRequest
    {
        private readonly HttpListenerContext context;
        private byte[] body;

        public ListenerWorkerRequest(HttpListenerContext pContext)
            : base(pContext.Request.Url.AbsolutePath.TrimStart('/'), pContext.Request.Url.Query.TrimStart('?'), TextWriter.Null)
        {
            context = pContext;
        }

        public override string GetHttpVerbName() { return context.Request.HttpMethod; }
        public override string GetHttpVersion() { return "HTTP/" + context.Request.ProtocolVersion.ToString(); }
        public override string GetRawUrl() { return context.Request.RawUrl; }
        public override string GetUriPath() { return context.Request.Url.AbsolutePath; }
        public override string GetFilePath() { return context.Request.Url.AbsolutePath; }
        public override string GetPathInfo() { return ""; }
        public override string GetFilePathTranslated() { return Path.Combine(GetAppPathTranslated(), context.Request.Url.AbsolutePath.TrimStart('/')); }
        public override string GetQueryString() { return context.Request.Url.Query.TrimStart('?'); }
        public override string GetRemoteAddress() { return context.Request.RemoteEndPoint.Address.ToString(); }
        public override int GetRemotePort() { return context.Request.RemoteEndPoint.Port; }
        public override string GetLocalAddress() { return context.Request.LocalEndPoint.Address.ToString(); }
        public override int GetLocalPort() { return context.Request.LocalEndPoint.Port; }
        public override string GetServerName() { return context.Request.Url.Host; }

        public override string GetKnownRequestHeader(int index)
        {
            return context.Request.Headers[GetKnownRequestHeaderName(index)];
        }

        public override string GetUnknownRequestHeader(string name)
        {
            return context.Request.Headers[name];
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            string[][] headers = new string[context.Request.Headers.Count][];
            for (int i = 0; i < headers.Length; i++)
            {
                headers[i] = new string[] { context.Request.Headers.GetKey(i), context.Request.Headers.Get(i) };
            }
            return headers;
        }

        public override byte[] GetPreloadedEntityBody()
        {
            if (body == null)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    context.Request.InputStream.CopyTo(stream);
                    body = stream.ToArray();
                }
            }
            return body;
        }

        /// <summary>
        /// The whole body is read up front by GetPreloadedEntityBody, so the runtime is not
        /// expected to ask for more of it through ReadEntityBody.
        /// </summary>
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            context.Response.StatusCode = statusCode;
            context.Response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            switch (name)
            {
                // These headers are dropped rather than copied, so HttpListener's response sets
                // length, chunking and connection handling itself instead of taking the runtime's
                // values.
                case "Content-Length":
                case "Transfer-Encoding":
                case "Connection":
                case "Keep-Alive":
                    break;
                case "Content-Type":
                    context.Response.ContentType = value;
                    break;
                default:
                    context.Response.AddHeader(name, value);
                    break;
            }
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            context.Response.OutputStream.Write(data, 0, length);
        }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (FileStream file = File.OpenRead(filename))
            {
                SendResponseFromFile(file.SafeFileHandle.DangerousGetHandle(), offset, length);
            }
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            using (FileStream file = new FileStream(new Microsoft.Win32.SafeHandles.SafeFileHandle(handle, false), FileAccess.Read))
            {
                byte[] data = new byte[length < 0 ? file.Length - offset : length];
                file.Seek(offset, SeekOrigin.Begin);
                int read = file.Read(data, 0, data.Length);
                SendResponseFromMemory(data, read);
            }
        }

        public override void FlushResponse(bool finalFlush)
        {
            context.Response.OutputStream.Flush();
        }

        public override void EndOfRequest()
        {
            context.Response.OutputStream.Close();
            context.Response.Close();
        }
    }
}
