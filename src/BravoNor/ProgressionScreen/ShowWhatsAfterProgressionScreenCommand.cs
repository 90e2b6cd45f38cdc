/*
 * Starts a progression match for the chosen node, but only once the player's selected deck checks
 * out as valid. Execute retains the command because the flow ends in an asynchronous narrative
 * callback. The command is released at once when the deck is invalid, or in TransitionToGame after
 * the narrative step calls back. For a valid deck it saves the deck as recent, marks the match as
 * progression PvE, and fills the game config with the node, player identity and AI strategy. Only
 * after that does it ask for the pre-game narrative.
 */
using BravoNor.Application;
using BravoNor.Cheats;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.HeroReward;
using BravoNor.Multiplayer.Identity;
using BravoNor.PVE;
using BravoNor.Progression;
using BravoNor.Purchasing;
using BravoNor.Utilities;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;
using BravoNor.Decks;

namespace BravoNor.ProgressionScreen {
    public class ShowWhatsAfterProgressionScreenCommand : HeroesCommand {
        #region Injections
        [Inject]
        public ProgressionNode SelectedNode { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public PreGamePlayerSelectionModel PlayerSelectionModel { private get; set; }

        [Inject]
        public GameConfigPlayerSelectionDataSetter PlayerSelectionDataSetter { private get; set; }

        [Inject]
        public NodeSelectedForPlaySignal NodeSelectedForPlaySignal { private get; set; }

        [Inject]
        public NodeDataService NodeDataService { private get; set; }

        [Inject]
        public ProgressionNarrativeScreenManager ProgressionNarrativeScreenManager { private get; set; }

        [Inject]
        public AuthedIdentityProvider IdentityProvider { private get; set; }

        [Inject]
        public SelectedDeckProvider DeckProvider { private get; set; }

        [Inject]
        public RecentDeckHelper RecentDeckHelper { private get; set; }

        [Inject]
        public HeroDataService HeroDataService { private get; set; }
        
        [Inject]
        public MatchType MatchType { private get; set; }

        #endregion

        #region Execution
        public override void Execute() {
            // Retain keeps the command alive past Execute, so every path must end in Release,
            // either in HandleInvalidDeckSelected or in TransitionToGame.
            Retain();
            TryToPlaySelectedNodeWithSelectedDeck();
        }

        private void TryToPlaySelectedNodeWithSelectedDeck() {
            var notFinalHeroId = PlayerSelectionModel.HeroId;
            var notFinalDeckId = PlayerSelectionModel.DeckId;
            // The hero and deck come from the pre-game selection model; an invalid deck ends the
            // command with no game started and nothing written to the game config.
            var deckIsValid = DeckProvider.IsValidDeck(notFinalDeckId);
            if (deckIsValid) {
                PlayGame(notFinalHeroId, notFinalDeckId);
                return;
            }
            HandleInvalidDeckSelected();
        }

        private void PlayGame(string notFinalHeroId, string notFinalDeckId) {
            var node = NodeDataService.GetNode(SelectedNode.NodeId);

            SaveRecentDeck(notFinalHeroId, notFinalDeckId);
            SetMatchType();

            // SetMiscSelectionsOnGameConfig must run before ShowNarrativeIfNeeded, which reads
            // GameConfig.ProgressionNode rather than SelectedNode.
            PlayerSelectionDataSetter.SetLocalPlayerHeroAndDeckForPveGame(node);
            SetMiscSelectionsOnGameConfig();

            ShowNarrativeIfNeeded(node);
        }

        private void HandleInvalidDeckSelected() {
            Release();
        }

        private void SaveRecentDeck(string heroId, string deckId) {
            // The faction is looked up from the hero id, so the recent deck is stored under that
            // faction together with the hero and deck ids.
            var faction = HeroDataService.GetHero(heroId).Faction;
            RecentDeckHelper.SaveRecentDeck(faction, heroId, deckId);
        }

        private void SetMatchType()
        {
            MatchType.SetToPveMatch(PveMode.Progression);
        }

        private void SetMiscSelectionsOnGameConfig() {
            GameConfig.ProgressionNode = SelectedNode;
            GameConfig.PlayerSelectionData.PlayerId = IdentityProvider.GetIdentity();
            // The AI strategy is derived from the game config after the node and player id have
            // been written to it.
            GameConfig.LocalPlayerAIStrategy = AiBooleanToEnumStrategyConverter.ConvertAiBooleanToEnum(GameConfig);
        }

        private void ShowNarrativeIfNeeded(NodeConfig node) {
            var progressionNode = GameConfig.ProgressionNode;
            // TransitionToGame is the narrative manager's completion callback; the play signal and
            // Release happen only when it is invoked.
            ProgressionNarrativeScreenManager.ShowPreGameNarrative(progressionNode, node, TransitionToGame);
        }

        private void TransitionToGame() {
            NodeSelectedForPlaySignal.Dispatch();
            Release();
        }
        #endregion
    }
}
