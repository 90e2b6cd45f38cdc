/*
 * The ScreenCloser view dispatches its configured ScreenName through CloseScreenSignal. Its
 * mediator subscribes on register, unsubscribes on remove, and forwards the name to
 * ScreenLoader.PopScreenByName, so the name is the only data that travels.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
    public class ScreenCloser : View
    {
        /// <summary>
        /// Must match a ScreenRequest name for PopScreenByName to find anything.
        /// </summary>
        public string ScreenName;
        public readonly Signal<string> CloseScreenSignal = new Signal<string>();

        public void CloseScreen()
        {
            CloseScreenSignal.Dispatch(ScreenName);
        }
    }

    public class ScreenCloserMediator : Mediator
    {
        [Inject]
        public ScreenCloser View { private get; set; }

        [Inject]
        public ScreenLoader Loader { private get; set; }

        public override void OnRegister()
        {
            View.CloseScreenSignal.AddListener(CloseScreen);
        }

        public override void OnRemove()
        {
            View.CloseScreenSignal.RemoveListener(CloseScreen);
        }

        private void CloseScreen(string screenName)
        {
            Loader.PopScreenByName(screenName);
        }
    }
}
