using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GigaTouch.Editors;
using Xunit;

namespace GigaTouch.Editors.Tests
{
    /// <summary>
    /// The RSS test button of the settings editor: with the pending settings it reads the feed
    /// once and lists its first news and the next ones.
    /// </summary>
    public class RssFeederTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public void TestButtonListsTheNewsOfTheFeed()
        {
            string url = "http://127.0.0.1:" + FreePort() + "/feed/";
            using (HttpListener server = new HttpListener())
            {
                server.Prefixes.Add(url);
                server.Start();
                Thread serving = new Thread(() =>
                {
                    HttpListenerContext context = server.GetContext();
                    byte[] body = Encoding.UTF8.GetBytes("<rss><channel><title>News</title><item><title>First</title></item><item><title>Second</title></item></channel></rss>");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                });
                serving.Start();

                editorSettings editor = new editorSettings();
                typeof(editorSettings).GetField("tmpRssSettings", Private).SetValue(editor, new RssFeedSettings(url, 60, 10, GigaTouchGlobal.RssFeedMode.Online));
                typeof(editorSettings).GetField("initializing", Private).SetValue(editor, false);
                ((Button)typeof(editorSettings).GetField("cmdRssUrlTest", Private).GetValue(editor)).PerformClick();
                serving.Join();
                ListBox example = (ListBox)typeof(editorSettings).GetField("lstRssExample", Private).GetValue(editor);

                // After the last news the list starts again.
                Assert.Equal(new object[] { "First", "Second", "First", "Second", "First" }, example.Items.Cast<object>());
            }
        }
    }
}
