using System;
using System.Collections;
using System.Threading;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

namespace CYBEVIO.CopDad.Server
{
    /// <summary>
    /// Start of the background service: serves one SpyServer as the ISpyServer endpoint,
    /// tcp://localhost:8085/ISpyServer, on the loopback interface until the process is stopped.
    /// </summary>
    class ServerMain
    {
        public const int Port = 8085;

        static void Main()
        {
            IDictionary props = new Hashtable();
            props["port"] = Port;
            props["rejectRemoteRequests"] = true;
            ChannelServices.RegisterChannel(new TcpChannel(props, null, null), false);
            RemotingServices.Marshal(new SpyServer(), "ISpyServer");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
