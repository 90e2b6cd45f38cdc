/*
 * Mediator for the holding screen that starts a challenge against one given opponent. On
 * registration it shows debug match info and waits for the screen to be fully shown. Then it sets
 * the match type and PvpModel to challenge mode with the opponent's id, logs it, sends a progress
 * metric and dispatches ShowMatchMakingSignal. The escape button and an error dismissal from
 * matchmaking both lead back to the landing screen.
 */
using BravoNor.CopernicusEvents;
using BravoNor.Multiplayer.Networking;
using BravoNor.PVP;
using strange.extensions.mediation.impl;
using BravoNor.Engine;
using BravoNor.Game;

namespace BravoNor.Social
{
    public class ChallengeHoldingTankMediator : Mediator
    {
        /// <summary>
        /// Guards HandleTransitionInComplete so a repeated fully-shown signal does not start a
        /// second challenge from this instance.
        /// </summary>
        private bool StartedMatchmaking = false;

        [Inject]
        public ChallengeHoldingTankView View { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public PvpModel PvpModel { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public PreGamePlayerSelectionModel PreGamePlayerSelectionModel { private get; set; }

        [Inject]
        public ShowMatchMakingSignal ShowMatchMakingSignal { private get; set; }

        [Inject]
        public PvPMatchProgressTracker PvPMatchProgressTracker { private get; set; }

        [Inject]
        public MatchmakingViewDismissedAfterErrorSignal MatchmakingViewDismissedAfterErrorSignal { private get; set; }

        [Inject]
        public MatchType MatchType { private get; set; }

        [Inject]
        public LandingScreen.ShowLandingScreenSignal ShowLandingScreenSignal { private get; set; }

        public override void OnRegister()
        {
            View.OnEscapeButtonTapped.AddListener(OnMatchFailed);
            View.GetLoadableScreen().OnScreenFullyShownSignal.AddListener(HandleTransitionInComplete);
            MatchmakingViewDismissedAfterErrorSignal.AddListener(OnMatchFailed);

            var challengeState = View.GetContext().ChallengeState;
            // A rich-text label with bold captions, listing the opponent persona id and both
            // metadata values, each on its own line.
            View.SetInfoLabel("--Match Info--\n\n<b>Opponent Persona Id:</b> " + challengeState.PersonaID + "\n<b>Opponent Metadata:</b> " + challengeState.GameMetadataOpponent + "\n<b>Player Metadata:</b> " + challengeState.GameMetadataPlayer);
        }

        public override void OnRemove()
        {
            MatchmakingViewDismissedAfterErrorSignal.RemoveListener(OnMatchFailed);
        }

        private void HandleTransitionInComplete()
        {
            if (!StartedMatchmaking)
            {
                var challengeState = View.GetContext().ChallengeState;
                InitiateChallenge(challengeState.PersonaID);
            }
        }

        private void InitiateChallenge(string opponentId)
        {
            // Match type and model are set before the dispatch below, so anything reacting to
            // ShowMatchMakingSignal sees challenge mode and this opponent id.
            MatchType.SetToPvpMatch();
            
            PvpModel.Mode = PvpMode.Challenge;
            PvpModel.OpponentPlayerId = opponentId;
            ChannelLogger.LogDebug("PVP", $"Gonna challenge {opponentId} as {GameConfig.PlayerSelectionData.Faction} with deck {PreGamePlayerSelectionModel.DeckId} for hero {PreGamePlayerSelectionModel.HeroId}");
            PvPMatchProgressTracker.Send(PvPMatchProgressMetricsEvent.CreateChallengeStart);
            StartedMatchmaking = true;
            ShowMatchMakingSignal.Dispatch();
        }

        /// <summary>
        /// Shared by the escape button and the error-dismissal signal; both return to the landing
        /// screen.
        /// </summary>
        private void OnMatchFailed()
        {
            ShowLandingScreenSignal.Dispatch();
        }
    }
}
