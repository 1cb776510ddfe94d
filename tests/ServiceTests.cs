/*
 * Starts Server.exe from the test folder and connects to it through a TCP remoting proxy. It
 * retries until the service answers, then calls its methods. The finally block kills the process
 * even if an assert fails.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using CYBEVIO.CopDad.Server.ISpyServer;
using Xunit;

public class ServiceTests
{
    [Fact]
    public void ServiceAnswersThroughRemotingProxy()
    {
        Process service = Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Server.exe"));
        try
        {
            ChannelServices.RegisterChannel(new TcpClientChannel(), false);
            ISpyServer spy = (ISpyServer)Activator.GetObject(typeof(ISpyServer), "tcp://localhost:8085/ISpyServer");
            // Retries up to 50 times, 200 ms apart, while the service starts. The exception filter
            // lets the 51st failure propagate.
            for(int tries = 0; ; tries++)
            {
                try { Assert.Equal(0, spy.getValue()); break; }
                catch(Exception) when (tries < 50) { Thread.Sleep(200); }
            }
            Assert.Null(((MarshalByRefObject)spy).GetLifetimeService()); // no lease to expire while idle
            spy.SetLoggedOnUser("S-1-5-21-1000");
            spy.UpdateRestictions();
            spy.StopServer();
        }
        finally
        {
            service.Kill();
        }
    }
}
