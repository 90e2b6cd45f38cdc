/*
 * Deactivates the loading view's GameObject when StartGameSignal fires. The listener is added in
 * OnRegister and removed in OnRemove, so the handler stops running once the mediator is removed.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.Game
{
    public class GameLoadingViewMediator : Mediator
    {
        [Inject]
        public GameLoadingView View { private get; set; }

        [Inject]
        public StartGameSignal StartGameSignal { private get; set; }

        public override void OnRegister()
        {
            StartGameSignal.AddListener(HandleGameStarted);
        }

        public override void OnRemove()
        {
            StartGameSignal.RemoveListener(HandleGameStarted);
        }

        private void HandleGameStarted()
        {
            View.GetGameObject().SetActive(false);
        }
    }
}
