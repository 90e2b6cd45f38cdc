/*
 * Plays a hero's block reaction and completes when the block animator settles into an idle state.
 * OnStarted starts the block meter animation and tells the hero to handle the block. It then
 * updates the life view with the remaining blocks and triggers the animator on the hero's block
 * object. Completion waits for the animator to enter either BlockIdleUp or BlockIdleDown. If the
 * block object or its HeroBlockAnimator is missing, an error is logged and the effect completes
 * immediately so the queue is not held.
 */
using UnityEngine;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.Core.Systems;
using BravoNor.Core.Utilities;
using BravoNor.Engine;

namespace BravoNor.Game {
    public class PlayerBlockAnimation : EffectAnimation {

        [Inject]
        public ChannelLogger Logger { private get; set; }
        [Inject]
        public GameModel GameModel   { private get; set; }

        public HeroView Hero;
        public LifeViewComponent Life;
        public int PlayerId;
        public int BlocksRemaining;
        public EffectAnimation BlockMeterAnimation;

        private bool IsComplete;
        private GameObject Prefab;
        private HeroBlockAnimator HeroBlockAnimator;

        public override bool IsCompleted() {
            return IsComplete;
        }

        public override bool CanYield() {
            return IsComplete;
        }

        protected override void OnStarted() {
            // BlockMeterAnimation is started without a null check, so it must be assigned before
            // this effect starts.
            BlockMeterAnimation.Start();
            Hero.HandleBlock();
            CreateBlockAnimation();
        }

        private void CreateBlockAnimation() {
            Life.BlockDamage(BlocksRemaining);

            // The prefab path is only used to build the error messages below.
            string prefabPath = Hero.GetBlockPrefabPath();

            Prefab = Hero.GetBlockObject();
            if (null == Prefab) {
                CompleteWithError("No prefab found at " + prefabPath);
                return;
            }

            HeroBlockAnimator = Prefab.GetComponent<HeroBlockAnimator>();
            if (null == HeroBlockAnimator) {
                CompleteWithError("No HeroBlockAnimator component on " + prefabPath);
                return;
            }

            // The BlockDown parameter is true exactly when PlayerId is not the local player.
            bool opponentIsLocal = !GameModel.IsLocalPlayer(PlayerId);
            // The same handler is registered for both idle states because either one ends the
            // block. Whichever is entered first unregisters both.
            HeroBlockAnimator.GetStateChangeListener().RegisterEnterAction(AnimatorStates.BlockIdleUp.Id, HandleBlockIdleStateEntered);
            HeroBlockAnimator.GetStateChangeListener().RegisterEnterAction(AnimatorStates.BlockIdleDown.Id, HandleBlockIdleStateEntered);
            HeroBlockAnimator.GetAnimator().SetBool(AnimatorParameters.BlockDown.Id, opponentIsLocal);
            HeroBlockAnimator.SetTrigger(AnimatorParameters.BlockTrigger);
        }

        private void CompleteWithError(string message) {
            Logger.LogError("GAME", message);
            Complete();
        }

        private void HandleBlockIdleStateEntered(object sender, StateMachineBehaviourListener.AnimatorEventArgs e) {
            HeroBlockAnimator.GetStateChangeListener().UnRegisterEnterAction(AnimatorStates.BlockIdleUp.Id, HandleBlockIdleStateEntered);
            HeroBlockAnimator.GetStateChangeListener().UnRegisterEnterAction(AnimatorStates.BlockIdleDown.Id, HandleBlockIdleStateEntered);
            Complete();
        }

        private void Complete() {
            IsComplete = true;
            // IsComplete is set before CompleteSignal is dispatched, so a listener that checks
            // IsCompleted during the dispatch sees true.
            CompleteSignal.Dispatch(this);
        }
    }
}
