/*
 * Container view that instantiates the deck editor prefab and exposes its HUD, confirmation screen
 * and button presses as signals. Its mediator, on registration, instantiates the prefab under the
 * configured parent and creates the controller type named by CardScreenConfig through the
 * injection binder. It then gives the controller the config and both views and starts the
 * controller's extra loading, which dispatches OnDeckEditorLoadedSignal when done. The view's
 * transition and focus signals are forwarded to the controller, and the loaded signal is reported
 * as the end of a deck builder transition. The button handlers only dispatch signals and leave any
 * reaction to their listeners.
 */
using BravoNor.Common;
using strange.extensions.mediation.impl;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.DeckEditor
{
    public class DeckEditorInstantiatingView : View
    {
        public CardScreenView DeckEditorPrefab;
        public RectTransform DeckEditorParent;
        public CardScreenConfig CardScreenConfig;

        public GameObject RootHudButtonsGameObject;
        public GameObject RootConfirmationScreenGameObject;

        public TMPro.TextMeshProUGUI ConfirmationScreenCardCounter;

        public string DefaultAutoDeckbuilderTheme;

        public Signal OnDeckEditorLoadedSignal = new Signal();
        public Signal OnTransitionFinishedSignal = new Signal();
        public Signal OnScreenInteractiveSignal = new Signal();
        public Signal OnScreenNotInteractiveSignal = new Signal();
        public Signal OnBackButtonPressed = new Signal();
        public Signal OnStoreButtonPressed = new Signal();
        public Signal OnSaveAndLeaveButtonPressed = new Signal();
        public Signal OnStayButtonPressed = new Signal();
        public Signal OnAutobuildButtonPressed = new Signal();

        public void HandleBackButtonPressed()
        {
            OnBackButtonPressed.Dispatch();
        }

        public void HandleStoreButtonPressed()
        {
            OnStoreButtonPressed.Dispatch();
        }

        public void HandleSaveAndLeaveButtonPressed()
        {
            OnSaveAndLeaveButtonPressed.Dispatch();
        }

        public void HandleStayButtonPressed()
        {
            OnStayButtonPressed.Dispatch();
        }

        public void HandleAutobuildButtonPressed()
        {
            OnAutobuildButtonPressed.Dispatch();
        }

        /// <summary>
        /// When no confirmation root is assigned, the screen counts as not showing.
        /// </summary>
        public bool IsConfirmationScreenShowing()
        {
            if (RootConfirmationScreenGameObject != null)
            {
                return RootConfirmationScreenGameObject.activeSelf;
            }

            return false;
        }

        /// <summary>
        /// Showing and hiding work by activating the root object; the call does nothing when no
        /// root is assigned.
        /// </summary>
        public void ShowConfirmationScreen(bool setShown)
        {
            if (RootConfirmationScreenGameObject != null)
            {
                RootConfirmationScreenGameObject.SetActive(setShown);
            }
        }

        public void ShowHudButtons(bool setShown)
        {
            if (RootHudButtonsGameObject != null)
            {
                RootHudButtonsGameObject.SetActive(setShown);
            }
        }

        public void SetConfirmationScreenCardCountText(string text, int count, int max)
        {
            if (ConfirmationScreenCardCounter != null)
            {
                // TextMeshPro fills the {0} and {1} placeholders in text with the numbers. For
                // example, "{0}/{1}" with 12 and 20 shows "12/20".
                ConfirmationScreenCardCounter.SetText(text, count, max);
            }
        }
    }

    public class DeckEditorInstantiatingViewMediator : Mediator
    {
        [Inject]
        public DeckEditorInstantiatingView DeckEditorInstantiatingView { private get; set; }

        [Inject]
        public GameObjectInstantiator GameObjectInstantiator { private get; set; }

        [Inject]
        public IInjectionBinder InstanceFactory { private get; set; }

        [Inject]
        public CopernicusEvents.UIBehaviorTransitionEndSignal TransitionEndSignal { private get; set; }

        protected CardScreenView CardScreenView;
        protected CardScreenController CardScreenController;

        public override void OnRegister()
        {
            var gameObject = GameObjectInstantiator.InstantiatePrefabWithoutContextAdd(DeckEditorInstantiatingView.DeckEditorPrefab.gameObject, DeckEditorInstantiatingView.DeckEditorParent.gameObject);
            CardScreenView = gameObject.GetComponent<CardScreenView>();

            // The controller type comes from the config. The cast throws InvalidCastException if
            // the instance the binder returns is not a CardScreenController.
            CardScreenController = (CardScreenController)InstanceFactory.GetInstance(DeckEditorInstantiatingView.CardScreenConfig.DeckEditorControllerType);

            CardScreenController.SetConfig(DeckEditorInstantiatingView.CardScreenConfig);
            CardScreenController.SetDeckEditorView(CardScreenView, DeckEditorInstantiatingView);
            // The controller dispatches the given signal once its extra resource loads finish.
            CardScreenController.PerformAdditionalResourceLoadsAndSignalWhenDone(DeckEditorInstantiatingView.OnDeckEditorLoadedSignal);

            // AddOnce means the controller hears only the first transition-finished dispatch.
            DeckEditorInstantiatingView.OnTransitionFinishedSignal.AddOnce(CardScreenController.OnFullyLoadedAndVisible);
            DeckEditorInstantiatingView.OnScreenInteractiveSignal.AddListener(()=>CardScreenController.OnScreenFocus(true));
            DeckEditorInstantiatingView.OnScreenNotInteractiveSignal.AddListener(()=>CardScreenController.OnScreenFocus(false));
            DeckEditorInstantiatingView.OnDeckEditorLoadedSignal.AddListener(OnDeckEditorLoaded);
        }

        public override void OnRemove()
        {
            // The controller is cleaned up first, then the reference is dropped, and then the
            // loaded listener is detached.
            CardScreenController.OnRemove();
            CardScreenController = null;

            DeckEditorInstantiatingView.OnDeckEditorLoadedSignal.RemoveListener(OnDeckEditorLoaded);
        }

        /// <summary>
        /// Reports the deck builder transition as ended once loading completes; no extra data is
        /// passed.
        /// </summary>
        private void OnDeckEditorLoaded()
        {
            TransitionEndSignal.Dispatch(CopernicusEvents.UIBehaviorTransitionTrackerScreen.DeckBuilder, null);
        }
    }
}
