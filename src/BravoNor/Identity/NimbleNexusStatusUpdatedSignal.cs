using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
	/// <summary>
	/// Dispatched with each status the identity service reports while the broadcaster runs.
	/// </summary>
	public class NimbleNexusStatusUpdatedSignal : Signal<NimbleBridge_NexusService.StatusInfo>
	{
	}
}
