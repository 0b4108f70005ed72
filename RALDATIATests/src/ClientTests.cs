/*
 * Checks that an IrcClient connects by waiting up to 30 seconds for its ClientConnected event,
 * whose handler signals a reset event.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using IrcNetLib;
using Microsoft.VisualStudio.TestTools.UnitTesting;


namespace RALDATIA.Tests
{
  [TestClass]
  public class ClientTests
  {
    private ManualResetEvent mrConnect;

    [TestMethod]
    public async Task TestConnectAndSend()
    {
      mrConnect = new ManualResetEvent(false);
      // The host is a setting (IRC_TEST_HOST / IRC_TEST_PORT) that the test run points at its own server.
      IrcClient client = new IrcClient(Environment.GetEnvironmentVariable("IRC_TEST_HOST") ?? "irc.europnet.org",
        int.Parse(Environment.GetEnvironmentVariable("IRC_TEST_PORT") ?? "6667"));
      // Subscribed before Connect so an event raised during the call is not missed.
      client.ClientConnected += Client_OnConnected;
      await client.Connect("");
      // WaitOne returns false after 30 seconds without a signal, failing the assert.
      bool rMr = mrConnect.WaitOne(TimeSpan.FromSeconds(30));
      Assert.IsTrue(rMr);
    }

    private void Client_OnConnected(object sender, ConnectedArgs e)
    {
      mrConnect.Set();
    }
  }
}
