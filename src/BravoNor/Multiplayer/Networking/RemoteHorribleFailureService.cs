using BravoNor.Core.Services;

namespace BravoNor.Multiplayer.Networking
{
	/// <summary>
	/// Adds nothing of its own; all behaviour comes from RemotePlayService, and the type exists so
	/// it can be bound as a HorribleFailureService.
	/// </summary>
	public class RemoteHorribleFailureService : RemotePlayService, HorribleFailureService
	{
	}
}
