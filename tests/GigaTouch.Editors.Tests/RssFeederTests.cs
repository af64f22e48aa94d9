using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GigaTouch.Editors;
using GigaTouch.PopupScreen;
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

        /// <summary>
        /// The RSS settings popup of the MMI editor: a refresh time of 12 seconds typed into the
        /// item box, one digit at a time, is kept and taken.
        /// </summary>
        [Fact]
        public void SettingsPopupTakesAnItemRefreshTypedDigitByDigit()
        {
            RssFeedSettings settings = new RssFeedSettings("http://127.0.0.1/feed/", 60, 5, GigaTouchGlobal.RssFeedMode.Online);
            // the popup's texts, as the program's start loads them
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, Localization.LocalizationManager.Init(typeof(RssSettingsPopup).Assembly, 0));
            RssSettingsPopup popup = new RssSettingsPopup();
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, typeof(RssSettingsPopup).GetMethod("Init", Private).Invoke(popup, new object[] { "", "", settings }));
            Control box = (Control)typeof(RssSettingsPopup).GetField("txtItemTimeout", Private).GetValue(popup);

            box.Text = "1";
            box.Text += "2";

            Assert.Equal("12", box.Text);
            Assert.Equal(12, settings.ItemTimeout);
        }

        /// <summary>
        /// The same in the settings editor's item box.
        /// </summary>
        [Fact]
        public void SettingsEditorTakesAnItemRefreshTypedDigitByDigit()
        {
            RssFeedSettings settings = new RssFeedSettings("http://127.0.0.1/feed/", 60, 5, GigaTouchGlobal.RssFeedMode.Online);
            editorSettings editor = new editorSettings();
            typeof(editorSettings).GetField("tmpRssSettings", Private).SetValue(editor, settings);
            typeof(editorSettings).GetField("initializing", Private).SetValue(editor, false);
            Control box = (Control)typeof(editorSettings).GetField("txtRssItemTimeout", Private).GetValue(editor);

            box.Text = "1";
            box.Text += "2";

            Assert.Equal("12", box.Text);
            Assert.Equal(12, settings.ItemTimeout);
        }
    }
}
