/*
 * Simulates a play against a remote play service.
 */
using BravoNor.Engine.Dtos;

namespace BravoNor.Multiplayer.Networking
{
	public interface PlaySimulator
	{
		void Simulate(Play play, RemotePlayService service);
	}
}
