/*
 * Backs the PvP mode-select screen. When its view prefab is instantiated, it ensures a deck is
 * selected and fills the view with rank data, the persisted mode and faction and the play-button
 * state, then shows the default state. When the screen becomes interactive, it ensures a deck is
 * selected again and dispatches a deck-selection refresh. Once the screen is fully shown, it asks
 * the intro launcher for the first-time PvP tutorial.
 */
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.DeckEditor.Selector;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.UI;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.PVP
{
    public class PvpModeSelectScreen : PrefabListLoadableScreen
    {
        [Inject]
        public PvpSelectionPersister SelectionPersister { private get; set; }

        [Inject] 
        public PvpRankViewDataProvider RankDataProvider { private get; set; }

        [Inject]
        public PvpModePlayButtonStateProvider PlayButtonStateProvider { private get; set; }

        [Inject]
        public RefreshDeckSelectionSignal RefreshDeckSelectionSignal { private get; set; }

        [Inject]
        public SelectedDeckPersister SelectedDeckPersister { private get; set; }

        [Inject]
        public SelectedDeckProvider SelectedDeckProvider { private get; set; }

        [Inject]
        public PvpIntroScreenLauncher IntroScreenLauncher { private get; set; }

        protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
        {
            // Several prefabs may be instantiated for this screen, but only the one carrying a
            // PvpModeSelectView triggers setup; the others are ignored.
            var modeSelectView = instantiatedObject.GetComponent<PvpModeSelectView>();
            if (null != modeSelectView)
            {
                // This runs before the view is filled in, so the play-button state below is read
                // after a deck selection has been ensured.
                SelectedDeckPersister.EnsureDeckIsSelected();
                SetupScreenView(modeSelectView);
            }
        }

        private void SetupScreenView(PvpModeSelectView modeSelectView)
        {
            modeSelectView.SetRankData(RankDataProvider);
            modeSelectView.SetMode(SelectionPersister.GetMode());
            modeSelectView.SetFaction(SelectionPersister.GetFaction());
            modeSelectView.SetIsPlayEnabled(PlayButtonStateProvider.IsPlayButtonEnabled());
            modeSelectView.ShowDefaultState();
        }

        private string GetDefaultDeckForFaction(FactionType faction)
        {
            // Returns the id of the faction's most recent deck, or an empty string when the
            // provider returns none.
            PlayerDeck mostRecentDeck = SelectedDeckProvider.GetMostRecentDeck(faction);
            return mostRecentDeck != null ? mostRecentDeck.Id : string.Empty;
        }

        public override void OnScreenInteractive()
        {
            base.OnScreenInteractive();
            SelectedDeckPersister.EnsureDeckIsSelected();
            RefreshDeckSelectionSignal.Dispatch();
        }

        public override void OnScreenFullyShown()
        {
            base.OnScreenFullyShown();
            IntroScreenLauncher.ShowFirstTimePvpTutorial();
        }
    }
}
