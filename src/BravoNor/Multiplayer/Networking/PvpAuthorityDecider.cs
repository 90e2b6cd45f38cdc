/*
 * Says whether PvP runs with server authority.
 */
namespace BravoNor.Multiplayer.Networking
{
	public interface PvpAuthorityDecider
	{
		bool IsUsingPvpServerAuthority();
	}
}
