using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace GigaTouch.Editors.Tests
{
    /// <summary>
    /// The RSS test button of the settings editor: a feeder made with the pending settings reads
    /// the feed once and lists its first news and the next ones.
    /// </summary>
    public class RssFeederTests
    {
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

                GigaTouchGlobal.RssFeeder feeder = new GigaTouchGlobal.RssFeeder();
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, feeder.Init(new RssFeedSettings(url, 60, 10, GigaTouchGlobal.RssFeedMode.Online)));
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, feeder.GetFeed());
                serving.Join();

                Assert.Equal("First", feeder.FirstNewsString);
                Assert.Equal("Second", feeder.NextNewsString);
                // After the last news the list starts again.
                Assert.Equal("First", feeder.NextNewsString);
                feeder.Close();
            }
        }

        [Fact]
        public void UnreachableFeedFailsAndFallsBackToTheOfflineMessages()
        {
            string url = "http://127.0.0.1:" + FreePort() + "/feed/";
            GigaTouchGlobal.RssFeeder feeder = new GigaTouchGlobal.RssFeeder();
            feeder.Init(new RssFeedSettings(url, 60, 10, GigaTouchGlobal.RssFeedMode.Online, new List<string>() { "Offline news" }));

            Assert.Equal(GigaTouchGlobal.RetCodes.ConnectionProblem, feeder.GetFeed());
            Assert.Equal("Offline news", feeder.FirstNewsString);
            feeder.Close();
        }
    }
}
