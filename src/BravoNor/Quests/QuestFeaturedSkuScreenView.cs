/*
 * View whose collapse button handler only dispatches a signal; QuestFeaturedSkuScreenViewMediator
 * listens to that signal and pops the screen.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Quests
{
	// ReSharper disable once InconsistentNaming
	public class QuestFeaturedSkuScreenView : View
	{
		public Signal OnCollapseButtonPressedSignal = new Signal();

		public void OnCollapseButtonPressed()
		{
			OnCollapseButtonPressedSignal.Dispatch();
		}
	}
}
