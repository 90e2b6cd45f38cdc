/*
 * Schedules a callback after a delay in seconds and returns a handle that can cancel it.
 */
using System;

namespace BravoNor.Multiplayer.Networking
{
	public interface CancelableDelayHandler
	{
		Cancelable Delay(float seconds, Action onCompletion);
	}
}
