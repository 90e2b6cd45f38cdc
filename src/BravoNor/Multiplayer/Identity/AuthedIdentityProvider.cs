/*
 * Reports whether an authenticated identity exists and returns that identity string.
 */
namespace BravoNor.Multiplayer.Identity
{
	public interface AuthedIdentityProvider
	{
		string GetIdentity();
		bool HasIdentity();
	}
}
