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
    /// <summary>
    /// Signalled by the ClientConnected handler, so the test can wait for connection after Connect
    /// returns.
    /// </summary>
    private ManualResetEvent mrConnect;

    [TestMethod]
    public async Task TestConnectAndSend()
    {
      mrConnect = new ManualResetEvent(false);
      IrcClient client = new IrcClient("irc.europnet.org", 6667);
      // Subscribe before Connect so the event cannot fire unobserved.
      client.ClientConnected += Client_OnConnected;
      await client.Connect("");
      // WaitOne returns false if thirty seconds pass unsignalled, failing the assert.
      bool rMr = mrConnect.WaitOne(TimeSpan.FromSeconds(30));
      Assert.IsTrue(rMr);
    }

    private void Client_OnConnected(object sender, ConnectedArgs e)
    {
      mrConnect.Set();
    }
  }
}
