using System;
using CYBEVIO.CopDad.Server.ISpyServer;
namespace CYBEVIO.CopDad.Server
{
    /// <summary>
    /// Derives from MarshalByRefObject so remoting clients call this instance through a proxy
    /// instead of receiving a copy.
    /// </summary>
    class SpyServer : MarshalByRefObject, ISpyServer.ISpyServer
    {

        public SpyServer()
        {}

        public override object InitializeLifetimeService()
        {
            // No lease: the service serves this one instance until it is stopped, however long
            // it stays idle.
            return null;
        }


        public int getValue()
        {
            // Always returns zero; no state is kept.
            return 0;
        }

        public void StopServer()
        {

        }

        public void SetLoggedOnUser(string userSID)
        {

            
        }

        public void UpdateRestictions()
        {

        }
    }
}
