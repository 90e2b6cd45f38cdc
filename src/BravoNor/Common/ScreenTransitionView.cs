/*
 * Transition contract: plays an intro and an outro, each with its completion Signal, and says
 * whether unused resources should unload before it destroys its GameObject.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public interface ScreenTransitionView
	{
		Signal GetIntroCompleteSignal();
		Signal GetOutroCompleteSignal();
		void PlayIntro();
		void PlayOutro();
		bool ShouldUnloadUnusedResources();
		void DestroyGameObject();
	}
}
