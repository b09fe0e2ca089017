using System;
using System.Threading;
using System.Windows.Forms;
using websocket_sharp_server;
using Xunit;

namespace Tests
{
    [Collection("app")]
    public class StartTests
    {
        readonly App app;
        public StartTests(App app) { this.app = app; }

        static bool Reachable()
        {
            using (var client = new WebSocketSharp.WebSocket("wss://127.0.0.1:9997/"))
            {
                client.SslConfiguration.ServerCertificateValidationCallback = (s, c, ch, e) => true;
                client.Connect();
                return client.ReadyState == WebSocketSharp.WebSocketState.Open;
            }
        }

        [Fact]
        public void StartShowsEnglishTextsAndTheServerIsReachable()
        {
            Assert.Equal("Search devices", app.Ui(() => app.Form.bDiscovery.Text));
            Assert.Equal("Disconnect", app.Ui(() => app.Form.bStart.Text));
            Assert.StartsWith("Websocket-Server started", app.Ui(() => app.Form.tbEmpfangen.Text));
            Assert.True(Reachable());
        }

        [Fact]
        public void StopAndStartTheServer()
        {
            app.Ui(() => app.Form.bStart.PerformClick());
            Assert.Equal("Connect", app.Ui(() => app.Form.bStart.Text));
            Assert.False(Reachable());
            app.Ui(() => app.Form.bStart.PerformClick());
            Assert.Equal("Disconnect", app.Ui(() => app.Form.bStart.Text));
            Assert.True(Reachable());
        }
    }
}
