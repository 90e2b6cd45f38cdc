/*
 * Backs a direct-challenge screen. It shows the player's own identity, restores the last opponent
 * id entered, and lets the player toggle between Plants and Zombies. Starting a challenge saves
 * the opponent id and switches the config faction, match type, default deck and PvP model to a
 * challenge against that opponent. It then checks that a deck and hero were chosen before sending
 * the start metric and showing matchmaking. An error dismissal of matchmaking writes a fixed
 * message to the error label.
 */
using BravoNor.Multiplayer.Identity;
using BravoNor.PVP;
using strange.extensions.mediation.impl;
using BravoNor.Game;
using BravoNor.Multiplayer.Networking;
using BravoNor.Decks;
using BravoNor.Engine;
using UnityEngine;
using BravoNor.CopernicusEvents;

namespace BravoNor.Social
{
    public class ManualChallengeMediator : Mediator
    {
        [Inject]
        public ManualChallengeView View { private get; set; }

        [Inject]
        public AuthedIdentityProvider AuthedIdentityProvider { private get; set; }
        
        [Inject]
        public PvpModel PvpModel { private get; set; }

        [Inject]
        public GameConfig Config { private get; set; }

        [Inject]
        public PreGamePlayerSelectionModel PreGamePlayerSelectionModel { private get; set; }

        [Inject]
        public SelectedDeckPersister DeckPersister { private get; set; }

        [Inject]
        public ShowMatchMakingSignal ShowMatchMakingSignal { private get; set; }

        [Inject]
        public PvPMatchProgressTracker PvPMatchProgressTracker { private get; set; }

        [Inject]
        public MatchmakingViewDismissedAfterErrorSignal MatchmakingViewDismissedAfterErrorSignal { private get; set; }

        [Inject]
        public MatchType MatchType { private get; set; }

        [Inject]
        public PlayerPrefsInterface Prefs { private get; set; }

        private const string LAST_PLAYER_IDENTITY = "manualLastPlayerIdentity";

        /// <summary>
        /// The faction used for challenges. SetFactionType keeps this field, the label and the
        /// config in step.
        /// </summary>
        private FactionType SelectedFaction;

        public override void OnRegister()
        {
            View.MyPersonaIdLabel.text = AuthedIdentityProvider.GetIdentity();
            
            View.OnChallengeInitiatedSignal.AddListener(HandleChallengeInitiated);
            View.OnFactionToggledSignal.AddListener(HandleFactionToggled);
            MatchmakingViewDismissedAfterErrorSignal.AddListener(HandleMatchmakingViewResultedInError);
     
            var factionTypeOnPlayerConfig = Config.PlayerSelectionData.Faction;
            // A config faction of All never reaches the field, so the toggle below only ever sees
            // Plants or Zombies after registration.
            if (factionTypeOnPlayerConfig == FactionType.All)
            {
                //If Other, flip to Zombie, shrug.
                SetFactionType(FactionType.Zombies);
            }
            else
            {
                SetFactionType(factionTypeOnPlayerConfig);
            }
            
            SetViewTextToPrefsLastPlayedId();

         
        }
        
        private void SetViewTextToPrefsLastPlayedId()
        {
            var lastPlayedId = Prefs.GetString(LAST_PLAYER_IDENTITY);
            View.OpponentPersonaId.text = lastPlayedId;
        }

        public override void OnRemove()
        {
            MatchmakingViewDismissedAfterErrorSignal.RemoveListener(HandleMatchmakingViewResultedInError);
        }

        private void HandleMatchmakingViewResultedInError()
        {
            View.ErrorLabel.text = "CreateChallenge call failed!";
        }

        private void SetFactionType(FactionType factionType)
        {
            SelectedFaction = factionType;
            View.FactionLabel.text = SelectedFaction.ToString();
            Config.PlayerSelectionData.Faction = SelectedFaction;
        }

        private void HandleChallengeInitiated(string opponentId)
        {
            // The id is saved before any check, so even an attempt that fails below is shown again
            // the next time the screen opens.
            Prefs.SetString(LAST_PLAYER_IDENTITY, opponentId);
            
            // The deck and hero checks below read PreGamePlayerSelectionModel after
            // SelectDefaultDeck has run for SelectedFaction.
            Config.PlayerSelectionData.Faction = SelectedFaction;
            this.MatchType.SetToPvpMatch();
            DeckPersister.SelectDefaultDeck(SelectedFaction);
            PvpModel.Mode = PvpMode.Challenge;
            PvpModel.OpponentPlayerId = opponentId;
            Debug.Log("Gonna challenge " + opponentId + " as " + SelectedFaction + " with deck " + PreGamePlayerSelectionModel.DeckId + " for hero " + PreGamePlayerSelectionModel.HeroId);

            // On a missing deck or hero, the match type and PvP model have already been changed.
            // Only the error label reports it, and matchmaking is not started.
            if (string.IsNullOrEmpty(PreGamePlayerSelectionModel.DeckId))
            {
                View.ErrorLabel.text = "Couldn't find a deck for faction " + SelectedFaction + "!";
                return;
            }
            if (string.IsNullOrEmpty(PreGamePlayerSelectionModel.HeroId))
            {
                View.ErrorLabel.text = "Couldn't find a hero for faction " + SelectedFaction + "???!!!";
                return;
            }

            PvPMatchProgressTracker.Send(PvPMatchProgressMetricsEvent.CreateChallengeStart);
            ShowMatchMakingSignal.Dispatch();
        }

        private void HandleFactionToggled()
        {
            // Plants becomes Zombies; any other value, All included, becomes Plants.
            var flippedFaction = SelectedFaction == FactionType.Plants
                ? FactionType.Zombies
                : FactionType.Plants;

            SetFactionType(flippedFaction);
        }
    }
}
