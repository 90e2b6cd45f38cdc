/*
 * Loadable screen that instantiates the deck editor container prefab, hands it this screen's
 * CardScreenConfig, and forwards the screen lifecycle to it as signals. WaitsForView is set in the
 * constructor, and the ready notification is tied to the container's loaded signal, so it is sent
 * on that signal's first dispatch.
 */
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.DeckEditor
{
    public class DeckEditorLoadableScreen : PrefabListLoadableScreen
    {
        private DeckEditorInstantiatingView InstantiatedScreen;
        public CardScreenConfig CardScreenConfig;

        public DeckEditorLoadableScreen()
        {
            WaitsForView = true;
        }

        protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
        {
            // we need to set some stuff on our instantiated component base on the hard coded values from this class

            InstantiatedScreen = instantiatedObject.GetComponent<DeckEditorInstantiatingView>();
            InstantiatedScreen.CardScreenConfig = CardScreenConfig;
            // AddOnce means the ready notification is sent at most once, however often the loaded
            // signal fires.
            InstantiatedScreen.OnDeckEditorLoadedSignal.AddOnce(SendScreenReadyNotification);
        }
        public override void OnScreenFullyShown()
        {
            // Fully shown maps to the transition-finished signal, which the mediator forwards once
            // to the controller.
            InstantiatedScreen.OnTransitionFinishedSignal.Dispatch();
        }

        public override void OnScreenInteractive()
        {
            // The base handling runs before the container is told, for both focus changes.
            base.OnScreenInteractive();
            InstantiatedScreen.OnScreenInteractiveSignal.Dispatch();
        }

        public override void OnScreenNotInteractive()
        {
            base.OnScreenNotInteractive();
            InstantiatedScreen.OnScreenNotInteractiveSignal.Dispatch();
        }
    }
}
