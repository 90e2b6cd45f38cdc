/*
 * Transition with no animation and no game object. Playing the intro or outro dispatches its
 * completion signal at once, inside the play call, so listeners must be attached before PlayIntro
 * or PlayOutro is called.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
    /// <summary>
    /// Screen transition that completes its intro and outro immediately.
    /// </summary>
    public class SynchronousScreenTransitionView : ScreenTransitionView
    {
        
        private readonly Signal IntroCompleteSignal = new Signal();
        private readonly Signal OutroCompleteSignal = new Signal();

        public Signal GetIntroCompleteSignal()
        {
            return IntroCompleteSignal;
        }

        public Signal GetOutroCompleteSignal()
        {
            return OutroCompleteSignal;
        }

        public void PlayIntro()
        {
            IntroCompleteSignal.Dispatch();
        }

        public void PlayOutro()
        {
            OutroCompleteSignal.Dispatch();
        }

        public bool ShouldUnloadUnusedResources()
        {
            // Unlike the animated transition, it asks the caller not to unload unused resources.
            return false;
        }

        public void DestroyGameObject()
        {
            // No game object to destroy.
        }
    }
}
