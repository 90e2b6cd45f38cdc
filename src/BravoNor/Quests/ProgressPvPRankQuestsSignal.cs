/*
 * Signal whose Dispatch passes one int to each listener.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Quests
{
	public class ProgressPvpRankQuestsSignal : Signal<int>
	{
		public ProgressPvpRankQuestsSignal()
		{
		}
	}
}
