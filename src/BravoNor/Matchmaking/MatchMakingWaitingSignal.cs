/*
 * Signal type that dispatches one string argument to its listeners.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Matchmaking
{
	public class MatchMakingWaitingSignal : Signal<string>
	{
		public MatchMakingWaitingSignal ()
		{
		}
	}
}
