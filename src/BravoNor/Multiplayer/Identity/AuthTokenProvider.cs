/*
 * Supplies the current authentication token string for request headers.
 */
namespace BravoNor.Multiplayer.Identity
{
	public interface AuthTokenProvider
	{
		string GetCurrentAuthToken();
	}
}
