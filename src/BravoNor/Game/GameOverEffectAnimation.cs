/*
 * End-of-match animation run from the effect animation queue. On start it plays the win reaction
 * on the winner's PlayerView and waits the configured end-game delay. It then dispatches one
 * result signal, the unintensify signal, and its own completion signal. The caller sets the four
 * public fields before the animation starts. IsCompleted and CanYield both return true from the
 * outset, whatever the state of the pending delay.
 */
using BravoNor.Utilities;
using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
    public class GameOverEffectAnimation : EffectAnimation
    {
        [Inject]
        public GameUnintensifySignal GameUnintensifySignal { private get; set; }

        [Inject]
        public GameWonSignal GameWonSignal { private get; set; }

        [Inject]
        public GameLostSignal GameLostSignal { private get; set; }

        [Inject]
        public PlayerConceededSignal PlayerConcededSignal { private get; set; }

        [Inject]
        public OpponentConcededSignal OpponentConcededSignal { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public EntityViewMapper EntityViewMap { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public TweenFactory TweenFactory { private get; set; }

        /// <summary>
        /// Both flags default to false, which leaves the result to depend on LosingPlayerId alone.
        /// </summary>
        public bool IsLocalPlayerConceded = false;
        public bool IsOpponentConceded = false;
        public int LosingPlayerId;
        public int WinningPlayerId;

        public override bool IsCompleted()
        {
            return true;
        }

        public override bool CanYield()
        {
            return true;
        }

        protected override void OnStarted()
        {
            PlayerView playerView = EntityViewMap.GetViewObject<PlayerView>(WinningPlayerId);
            playerView.HandleWin();

            // The delay comes from the pace config, and the result signals are sent only when the
            // tween's callback fires.
            float endGameDelay = GameConfig.GamePaceConfig.EndGameDelay;
            TweenFactory.DelayedCall(endGameDelay, HandleDelayComplete);
        }

        /// <summary>
        /// The result signal goes out before CompleteSignal, so its listeners run before completion
        /// is reported.
        /// </summary>
        private void HandleDelayComplete()
        {
            SendGameEndSignal();
            
            GameUnintensifySignal.Dispatch();
            CompleteSignal.Dispatch(this);
        }

        /// <summary>
        /// A concession takes priority over the losing id. If the local player conceded, a Loss
        /// goes through PlayerConcededSignal even when LosingPlayerId is the opponent's. Without a
        /// concession, LosingPlayerId equal to the local id gives GameLostSignal, and any other
        /// value gives GameWonSignal.
        /// </summary>
        private void SendGameEndSignal()
        {
            if (IsLocalPlayerConceded)
            {
                PlayerConcededSignal.Dispatch(MatchResult.Loss);
            }
            else if (IsOpponentConceded)
            {
                OpponentConcededSignal.Dispatch(MatchResult.Win);
            }
            else if (LosingPlayerId == GameModel.LocalPlayerId)
            {
                GameLostSignal.Dispatch(MatchResult.Loss);
            }
            else
            {
                GameWonSignal.Dispatch(MatchResult.Win);
            }
        }
    }
}
