/*
 * Starts a server on a port and sends text messages through it.
 */
using BravoNor.Utilities;

namespace BravoNor.Utilities
{
	public interface AutomationServerControllerInterface
    {
        void StartServer( int port );
        void SendMessage( string message );
    }
}
