/*
 * Contract of four calls: set logged-on user SID, stop, read value, update restrictions.
 */
namespace CYBEVIO.CopDad.Server.ISpyServer
{
    public interface ISpyServer
    {
        void SetLoggedOnUser(string userSID);
        void StopServer();
        int getValue();
        void UpdateRestictions();

    }
}
