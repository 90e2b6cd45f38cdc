/*
 * Readiness checker that runs the given action at once, on the calling thread.
 */
using System;

namespace BravoNor.Multiplayer.Identity
{
	public class AlwaysReadyChecker : ValidAuthTokenChecker
	{
		public void InvokeWhenReady(Action actionToInvoke)
		{
			actionToInvoke();
		}
	}
}
