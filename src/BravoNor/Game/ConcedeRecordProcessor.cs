/*
 * Turns a concede record into the end-of-game presentation. It works out whether the local player
 * conceded, builds one blocking SequencedEffectAnimation, places it at the front of the effect
 * queue and sends GameEnded to the PvP state machine. The sequence always holds, in order, a
 * social presence update, an end-mulligan animation and a game-over animation. A concede message
 * goes between the last two when both players are connected and the game is not in mulligan, and a
 * final-blow animation follows the message when the opponent conceded.
 */
namespace BravoNor.Game
{
    using Engine.Records;
    using Social;
    using Core.Utilities;
    using Multiplayer.Networking;
    using Core.Data;

    public class ConcedeRecordProcessor
    {
        public const string OPPONENT_PLAYER_CONCEDED_TEXT_KEY = "OPPONENT_PLAYER_CONCEDED";
        public const string LOCAL_PLAYER_CONCEDED_TEXT_KEY = "LOCAL_PLAYER_CONCEDED";
        /// <summary>
        /// Passed as Y in the message config, giving the vertical position of the centered concede
        /// text.
        /// </summary>
        public const float MESSAGE_POSITION_Y = 1.5f;

        [Inject]
        public GameModel GameModel { private get; set; }
        [Inject]
        public PvpModel PvpModel { private get; set; }
        [Inject]
        public EffectAnimationFactory EffectAnimationFactory { private get; set; }
        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }
        [Inject]
        public GameEventDismisserFactory DismisserFactory { private get; set; }
        [Inject]
        public GameConfig GameConfig { private get; set; }
        [Inject]
        public PvpStateMachine PvpStateMachine { private get; set; }

        public void ProcessRecord(ConcedeRecord record)
        {
            // Every later choice depends on this flag: the message text key, whether a final blow
            // is added, and which player id is marked as the loser.
            bool isLocalPlayerConceded = GameModel.IsLocalPlayer(record.PlayerId);
            SequencedEffectAnimation effectSequence = CreateAnimationSequence(isLocalPlayerConceded);
            // Queued at the front, whereas the other processors here append their animations with
            // AddAnimation.
            AnimationQueue.AddAnimationToFrontOfQueue(effectSequence);
            PvpStateMachine.Event(PvpEvent.GameEnded);
        }

        private SequencedEffectAnimation CreateAnimationSequence(bool isLocalPlayerConceded)
        {
            var sequence = EffectAnimationFactory.GetEffectAnimationInstance<SequencedEffectAnimation>();
            // Every child animation is added to this one sequence, so they play in the order they
            // are added.
            sequence.IsBlocking = true;
            AddChildAnimations(isLocalPlayerConceded, sequence);
            return sequence;
        }

        private void AddChildAnimations(bool isLocalPlayerConceded, SequencedEffectAnimation sequence)
        {
            var setSocialPresenceAnimation = EffectAnimationFactory.CreateEffectAnimation<SetSocialPresenceEffectAnimation>();
            // The social presence update is always the first child, before any mulligan or concede
            // content.
            setSocialPresenceAnimation.HeroesPresenceKey = HeroesPresenceKey.EndOfGameRewardFlow;
            sequence.AddAnimation(setSocialPresenceAnimation);

            var endMulliganAnimation = CreateEndMulliganAnimation();
            // Added for every concede, including one made outside the mulligan.
            sequence.AddAnimation(endMulliganAnimation);

            TryAddConcedeAnimation(isLocalPlayerConceded, sequence);
            var gameOverAnimation = CreateGameOverEffectAnimation(isLocalPlayerConceded);
            sequence.AddAnimation(gameOverAnimation);
        }

        void TryAddConcedeAnimation(bool isLocalPlayerConceded, SequencedEffectAnimation sequence)
        {
            bool shouldAddConcedeAnimation = ShouldAddConcedeAnimation();
            if (shouldAddConcedeAnimation)
            {
                AddConcedeAnimation(isLocalPlayerConceded, sequence);
            }
        }

        bool ShouldAddConcedeAnimation()
        {
            // All three checks must pass. Any connectivity value other than Connected, for either
            // side, skips both the message and the final blow.
            if (PvpModel.OpponentConnectivity != Connectivity.Connected)
            {
                return false;
            }

            if (PvpModel.PlayerConnectivity != Connectivity.Connected)
            {
                return false;
            }

            // A concede during the mulligan shows no message or final blow. The end-mulligan and
            // game-over animations are still queued.
            return GameState.Mulligan != GameModel.GameState;
        }

        void AddConcedeAnimation(bool isLocalPlayerConceded, SequencedEffectAnimation sequence)
        {
            var messageAnimation = CreateConcedeMessageAnimation(isLocalPlayerConceded);
            sequence.AddAnimation(messageAnimation);

            // Only the opponent's concession adds a final blow, after the message; the local
            // player's concession shows the message alone.
            if (!isLocalPlayerConceded)
            {
                var finalBlowAnimation = CreateFinalBlowAnimation();
                sequence.AddAnimation(finalBlowAnimation);
            }
        }

        private EffectAnimation CreateEndMulliganAnimation()
        {
            return EffectAnimationFactory.CreateEffectAnimation<EndMulliganPrematurelyAnimation>();
        }

        private FinalBlowEffectAnimation CreateFinalBlowAnimation()
        {
            var finalBlowAnimation = EffectAnimationFactory.CreateEffectAnimation<FinalBlowEffectAnimation>();
            // Fixed to false because this path runs only when the opponent conceded.
            finalBlowAnimation.IsLocalPlayer = false;
            return finalBlowAnimation;
        }

        private FTUEMessageAnimation CreateConcedeMessageAnimation(bool isLocalPlayerConceded)
        {
            // The message is dismissed by time, waiting for the ConcedeMessageTime value from the
            // game pace config.
            var config = new MessageEventConfig
            {
                DismissConfig =
                {
                    TimeToWait = GameConfig.GamePaceConfig.ConcedeMessageTime,
                    Type = GameEventDismissType.Time
                },
                ViewType = MessageViewType.Center,
                TextKey = GetConcededTextKey(isLocalPlayerConceded),
                Y = MESSAGE_POSITION_Y
            };

            var animation = EffectAnimationFactory.CreateEffectAnimation<FTUEMessageAnimation>();
            animation.Config = config;
            // The dismisser is built from the same DismissConfig the message config holds, so both
            // use the same time and dismiss type.
            animation.Dismisser = DismisserFactory.CreateDismisser(config.DismissConfig);
            return animation;
        }

        private string GetConcededTextKey(bool isLocalPlayerConceded)
        {
            return isLocalPlayerConceded ? LOCAL_PLAYER_CONCEDED_TEXT_KEY : OPPONENT_PLAYER_CONCEDED_TEXT_KEY;
        }

        private EffectAnimation CreateGameOverEffectAnimation(bool isLocalPlayerConceded)
        {
            GameOverEffectAnimation animation = EffectAnimationFactory.CreateEffectAnimation<GameOverEffectAnimation>();
            // Exactly one of the two conceded flags is set, and the player ids follow it: if the
            // local player conceded, the local id loses and the opponent id wins; otherwise the
            // opponent id loses and the local id wins.
            if (isLocalPlayerConceded)
            {
                animation.IsLocalPlayerConceded = true;
                animation.LosingPlayerId = GameModel.LocalPlayerId;
                animation.WinningPlayerId = GameModel.OpponentPlayerId;
            }
            else
            {
                animation.IsOpponentConceded = true;
                animation.LosingPlayerId = GameModel.OpponentPlayerId;
                animation.WinningPlayerId = GameModel.LocalPlayerId;
            }
            return animation;
        }
    }
}
