/*
 * Runs an action once an auth token is usable. AlwaysReadyChecker runs it immediately.
 */
using System;

namespace BravoNor.Multiplayer.Identity
{
	public interface ValidAuthTokenChecker
	{
		void InvokeWhenReady(Action action);
	}
}
