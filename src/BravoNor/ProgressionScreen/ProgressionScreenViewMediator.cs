/*
 * Drives the progression map screen. It listens to the view's next, previous and play input and to
 * the deck and card-data signals, moves the navigation model, loads the background prefab for the
 * model's current position, and keeps the arrows, title, deck panel and play button in step.
 * OnRegister shows the first map in place, then queues and shows quest popups, passing the
 * tutorial check as the popup callback. Every navigation step follows the same order: model first,
 * then background, then arrow state. The play button is enabled only when the state provider
 * allows it and the current map has a playable node.
 */
using BravoNor.Common;
using BravoNor.DeckEditor;
using BravoNor.DeckEditor.Selector;
using BravoNor.Game;
using BravoNor.Inventory;
using BravoNor.Progression;
using BravoNor.Quests;
using BravoNor.Tutorial;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.ProgressionScreen {
    public class ProgressionScreenViewMediator : Mediator {

        [Inject]
        public ProgressionScreenView View { private get; set; }

        [Inject]
        public ProgressionNavigationModel Model { private get; set; }

        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public SoundManagerInterface SoundManagerInterface { private get; set; }

        [Inject]
        public PreGamePlayerSelectionModel PreGamePlayerSelectionModel { private get; set; }

        [Inject]
        public RefreshDeckSelectionSignal DeckSelectedSignal { private get; set; }

        [Inject]
        public ProgressionScreenPlayButtonStateProvider PlayButtonStateProvider { private get; set; }

        [Inject]
        public NewCardDataChangedInLocationSignal NewCardDataChangedInLocationSignal { private get; set; }

        [Inject]
        public QueueQuestPopupsFromCondensedQuestRecordHistorySignal QueueQuestPopupsFromCondensedQuestRecordHistorySignal { private get; set; }

        [Inject]
        public ClearQuestRecordHistorySignal ClearQuestRecordHistorySignal { private get; set; }

        [Inject]
        public ShowQuestPopupsFromQueueSignal ShowQuestPopupsFromQueueSignal { private get; set; }

        [Inject]
        public ShowDeckSelectorForActiveDeckSignal ShowDeckSelectorForActiveDeckSignal { private get; set; }

        [Inject]
        public TutorialManager TutorialManager { private get; set; }

        [Inject]
        public TutorialTriggerAdapterFactory TutorialTriggerAdapterFactory { private get; set; }

        public override void OnRegister() {
            View.SelectNextSignal.AddListener(HandleNextSelected);
            View.SelectPreviousSignal.AddListener(HandlePreviousSelected);
            View.PlayPressedSignal.AddListener(HandlePlaySelected);
            View.MapTransitionCompleteSignal.AddListener(UpdatePlayButtonInteractivityForCurrentMap);
            View.DeckSelectionPanel.OnDeckWidgetTapped.AddListener(HandleDeckWidgetTapped);
            DeckSelectedSignal.AddListener(UpdateViewToMatchSelectedDeck);
            NewCardDataChangedInLocationSignal.AddListener(HandleNewCardDataChanged);

            // The view's lookahead limit is copied into the model before the reset and before the
            // first background name is read from it.
            Model.LookaheadLimit = View.ScreenLookaheadLimit;
            Model.ResetProgressionNavigation();
            // The first map uses the InPlace direction; Next and Previous are used only by the
            // navigation handlers.
            AddCurrentBackground(ProgressionScreenView.Direction.InPlace);
            UpdateNavigationState();
            UpdateViewToMatchSelectedDeck();
            // Both hero and non-hero quest records are queued as popups and then the record
            // history is cleared; ShowTutorialMoments is handed to the show-popups signal as its
            // callback rather than called here.
            QueueQuestPopupsFromCondensedQuestRecordHistorySignal.Dispatch(new QueuePopupsFromRecordHistoryParams
            {
                QueueHeroQuests = true,
                QueueNonHeroQuests = true
            });
            ClearQuestRecordHistorySignal.Dispatch();
            ShowQuestPopupsFromQueueSignal.Dispatch(ShowTutorialMoments);
        }

        public override void OnRemove() {
            // Detaches the navigation, play, transition, deck-refresh and card-data listeners.
            View.SelectNextSignal.RemoveListener(HandleNextSelected);
            View.SelectPreviousSignal.RemoveListener(HandlePreviousSelected);
            View.PlayPressedSignal.RemoveListener(HandlePlaySelected);
            View.MapTransitionCompleteSignal.RemoveListener(UpdatePlayButtonInteractivityForCurrentMap);
            DeckSelectedSignal.RemoveListener(UpdateViewToMatchSelectedDeck);
            NewCardDataChangedInLocationSignal.RemoveListener(HandleNewCardDataChanged);
        }

        private void ShowTutorialMoments() {
            // Each TutorialTriggerComponent on the view becomes an adapter. A trigger is skipped
            // only when the manager rejects it for both the PlantProgression and the
            // ZombieProgression key. Each accepted trigger gets its own request against the
            // LandingScreen base screen, which is run and recorded.
            var triggers = TutorialTriggerAdapterFactory.GetAdpaterList(View.GetComponents<TutorialTriggerComponent>());
            foreach (var trigger in triggers) {
                if (!TutorialManager.ShouldTrigger(trigger, "PlantProgression")
                    && !TutorialManager.ShouldTrigger(trigger, "ZombieProgression")) {
                    continue;
                }

                var request = new TutorialRequest {
                    BaseScreenName = "LandingScreen",
                    TutorialTrigger = trigger
                };
                TutorialManager.RunAndRecordTutorial(request);
            }
        }

        private void UpdateViewToMatchSelectedDeck() {
            View.DeckSelectionPanel.SetViewForDeck(PreGamePlayerSelectionModel.DeckId);
            // The boost multiplier view is optional, so it is told the deck only when present; the
            // play button is then re-evaluated for the newly selected deck.
            if (View.ScheduledEventsBoostMultiplierView != null) {
                View.ScheduledEventsBoostMultiplierView.OnDeckSelected.Dispatch(PreGamePlayerSelectionModel.DeckId);
            }

            UpdatePlayButtonInteractivityForCurrentMap();
        }

        private void HandleNewCardDataChanged(string location) {
            // The location argument is ignored, so new card data in any location refreshes the
            // whole deck view.
            UpdateViewToMatchSelectedDeck();
        }

        private void HandleDeckWidgetTapped() {
            ShowDeckSelectorForActiveDeckSignal.Dispatch();
        }

        private void AddCurrentBackground(ProgressionScreenView.Direction direction) {
            // Loads the background prefab for the model's current position, plays its audio cue,
            // and hands the map and its translated title to the view to show using the given
            // direction.
            var backgroundName = Model.GetCurrentBackgroundPrefabName();
            var newMap = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(backgroundName);
            var titleText = GetTitleText();

            SendAudioBackgroundEvent(backgroundName);

            View.ShowMap(newMap, titleText, direction);
        }

        private void SendAudioBackgroundEvent(string backgroundName) {
            // The audio event is named from the prefab's file name, not its full path. For a path
            // like Maps/Forest/ForestMap the stripped name is ForestMap, which is sanitized and
            // then appended to Meta_Background_.
            var strippedName = StripPathFromPrefabPath(backgroundName);
            var sanitizedName = BravoNor.Audio.AudioEventNameSanitizer.Sanitize(strippedName);
            SoundManagerInterface.GenericSoundEvent("Meta_Background_" + sanitizedName);
        }

        private string StripPathFromPrefabPath(string prefabPath) {
            // A path without any slash splits into one part, so the whole string is returned
            // unchanged.
            var parts = prefabPath.Split('/');
            return parts[(parts.Length - 1)];
        }

        private string GetTitleText() {
            var titleKey = Model.GetProgressionTitleLocKey();
            // A null or empty title key yields an empty title without calling the localization
            // mapper.
            if (string.IsNullOrEmpty(titleKey)) {
                return string.Empty;
            }
            return LocalizationMapper.TranslateString(titleKey);
        }

        private void HandlePreviousSelected() {
            // Input is ignored while a map transition is running or when there is no earlier map,
            // so taps during a transition do not start another one.
            if (View.IsTransitioning || !Model.HasPrevious()) {
                return;
            }

            Model.Previous();
            AddCurrentBackground(ProgressionScreenView.Direction.Previous);
            UpdateNavigationState();
        }

        private void HandlePlaySelected() {
            // Does nothing when there is no current screen or it has no
            // ProgressionMapViewMediator; otherwise the map picks its own first playable node.
            var map = GetCurrentMap();
            if (map != null) {
                map.SelectFirstPlayableNode();
            }
        }

        private void HandleNextSelected() {
            // Same guard and order as HandlePreviousSelected, but moving forward: the model
            // advances before the background for the new position is loaded, and arrow states are
            // refreshed last.
            if (View.IsTransitioning || !Model.HasNext()) {
                return;
            }

            Model.Next();
            AddCurrentBackground(ProgressionScreenView.Direction.Next);
            UpdateNavigationState();
        }

        private void UpdateNavigationState() {
            // Arrow visibility is recomputed from the model after every move and at registration.
            View.SetHasNext(Model.HasNext());
            View.SetHasPrevious(Model.HasPrevious());
        }

        private void UpdatePlayButtonInteractivityForCurrentMap() {
            // Both the provider and the current map must allow play, and the same result drives
            // the screen's play button and the deck panel's. This also runs when a map transition
            // completes, so the check sees the map that is current at that point.
            var play = PlayButtonStateProvider.IsPlayButtonEnabled() && IsOnPlayableMap();
            View.SetPlayButtonInteractable(play);
            View.DeckSelectionPanel.SetPlayButtonInteractivity(play);
        }

        private bool IsOnPlayableMap() {
            var map = GetCurrentMap();
            // A negative index from FindFirstPlayableNodeIndex means the map has no playable node.
            return map != null && map.FindFirstPlayableNodeIndex() >= 0;
        }

        private ProgressionMapViewMediator GetCurrentMap() {
            // Returns null when the view has no current screen or when that screen carries no
            // ProgressionMapViewMediator component.
            var currentMap = View.State.CurrentScreen;
            if (currentMap == null) {
                return null;
            }
            return currentMap.GetComponent<ProgressionMapViewMediator>();
        }
    }
}
