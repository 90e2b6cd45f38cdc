/*
 * On every Update, works out which kind of player input the game should accept right now, and
 * rebinds the tap and drag signals to the matching commands when that changes.
 * DetermineCurrentInputState checks, in order, the game state, the visual turn phase, the
 * prediction block, the facade's current blocking effect, the fullscreen animation and whether the
 * animation queue can yield. Only after all of those does it map the effect's type to a state. On
 * a change, the old tap and drag bindings are dropped before the new ones are added, then the
 * field is updated and GameInputStateChangedSignal announces the new state.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Effects;
using UnityEngine;
using strange.extensions.command.api;

namespace BravoNor.Game
{
    public class GameInputStateHolder
    {
        [Inject] public EffectAnimationQueue EffectAnimationQueue { private get; set; }
        [Inject] public GameInputStateChangedSignal GameInputStateChangedSignal { private get; set; }
        [Inject] public DragModel DragModel { private get; set; }
        [Inject] public EntityTappedSignal EntityTappedSignal { private get; set; }
        [Inject] public EntityDraggedSignal EntityDraggedSignal { private get; set; }
        [Inject] public VisualTurnPhaseModel VisualTurnPhaseModel { private get; set; }
        [Inject] public GameModel GameModel { private get; set; }
        [Inject] public FullScreenAnimationModel CardAnimationModel { private get; set; }
        [Inject] public ICommandBinder CommandBinder { private get; set; }
        [Inject] public GameFacadeDecider FacadeDecider { private get; set; }
        [Inject] public GamePredictionHistoryModel PredictionModel { private get; set; }
        [Inject] public GameStateUtils GameStateUtils { private get; set; }


        /// <summary>
        /// Starts as NotAccepted, so the first Update that computes any other state performs the
        /// initial binding.
        /// </summary>
        public GameInputState GameInputState = GameInputState.NotAccepted;

        [Profiled]
        public void Update()
        {
            var newInputState = DetermineCurrentInputState();
            // Rebinding happens only on a change, so while the state stays the same the existing
            // bindings remain untouched.
            if (newInputState != GameInputState)
            {
                // Both signals are cleared first so that only the new state's bindings remain. A
                // state with no case below, such as NotAccepted, leaves taps and drags with no
                // command at all.
                UnbindOldCommands();
                
                BindCommandsForState(newInputState);
                GameInputState = newInputState;
                GameInputStateChangedSignal.Dispatch(GameInputState);
            }
        }

        private void UnbindOldCommands()
        {
            CommandBinder.Unbind(EntityTappedSignal);
            CommandBinder.Unbind(EntityDraggedSignal);
        }

        private void BindCommandsForState(GameInputState newInputState)
        {
            switch (newInputState)
            {
                case GameInputState.Default:
                case GameInputState.Animating:
                case GameInputState.SelectCardToPlayInactive:
                case GameInputState.SelectCardToPlayActive:
                case GameInputState.SelectPlaySuperblock:
                    // In all five of these states a tap inspects the card, and drags stay unbound.
                    CommandBinder.Bind<EntityTappedSignal>().To<InspectTappedCardEntityCommand>();
                    break;

                case GameInputState.SelectPlayCardTarget:
                    // A drag runs a command only here and in SelectPlaySuperblockTarget, and in
                    // both of these states taps are left unbound.
                    CommandBinder.Bind<EntityDraggedSignal>().To<PlayCardCommand>();
                    break;

                case GameInputState.SelectTriggeredEffectPrimaryTarget:
                case GameInputState.SelectTriggeredEffectSecondaryTarget:
                    CommandBinder.Bind<EntityTappedSignal>().To<SelectTargetCommand>();
                    break;

                case GameInputState.SelectPlaySuperblockTarget:
                    CommandBinder.Bind<EntityDraggedSignal>().To<PlaySuperblockCommand>();
                    break;
            }
        }

        /// <summary>
        /// Earlier checks win over later ones. For example, during the mulligan phase the result is
        /// Default even if prediction is blocked or no effect is pending, because the phase check
        /// comes first.
        /// </summary>
        private GameInputState DetermineCurrentInputState()
        {
            if (GameModel.GameState != BravoNor.Core.Utilities.GameState.Playing) return GameInputState.NotAccepted;

            var currentTurnPhase = VisualTurnPhaseModel.GetCurrentTurnPhase();

            if (currentTurnPhase == Turn.StartingPhase) return GameInputState.Default;

            if (currentTurnPhase == Turn.MulliganPhase) return GameInputState.Default;

            if (currentTurnPhase == Turn.GameDonePhase) return GameInputState.NotAccepted;
            // While a predicted play holds the block, input is refused even if an effect is
            // waiting.
            if (PredictionModel.IsBlocked) return GameInputState.NotAccepted;

            Effect currentEffect = GetFirstEffectInQueue();

            if (currentEffect == null) return GameInputState.NotAccepted;

            if (CardAnimationModel.GetIsFullscreen()) return GameInputState.NotAccepted;

            // While the queue cannot yield, a pending effect gives Animating, which keeps
            // tap-to-inspect but allows no targeting or card play.
            if (!EffectAnimationQueue.CanYield()) return GameInputState.Animating;

            return GetInputStateFromEffectType(currentEffect);
        }

        private Effect GetFirstEffectInQueue()
        {
            GameFacade facade = FacadeDecider.GetGameFacade();
            return facade.GetCurrentBlockingEffect();
        }

        private GameInputState GetInputStateFromEffectType(Effect currentEffect)
        {
            // Effects belonging to the other player give Animating, so the local player can only
            // inspect cards while waiting.
            if (!GameModel.IsLocalPlayer(currentEffect.PlayerId)) return GameInputState.Animating;

            // Any effect type not matched below falls through to NotAccepted.
            var returnState = GameInputState.NotAccepted;

            if (currentEffect is ChooseTargetBlockingEffect)
            {
                var targetPhase = ((ChooseTargetBlockingEffect) currentEffect).Phase;

                if (targetPhase == TargetingPhase.Primary)
                {
                    returnState = GameInputState.SelectTriggeredEffectPrimaryTarget;
                }
                else
                {
                    returnState = GameInputState.SelectTriggeredEffectSecondaryTarget;
                }
            }
            else if (currentEffect is SuperblockPhaseBlockingEffect)
            {
                if (DragModel.IsDragging())
                {
                    returnState = GameInputState.SelectPlaySuperblockTarget;
                }
                else
                {
                    returnState = GameInputState.SelectPlaySuperblock;
                }
            }
            else if (GameStateUtils.IsEffectPlayCardPhase(currentEffect))
            {
                // A drag with DragModel.InHand true gives SelectCardToPlayActive, and a drag with
                // InHand false gives SelectPlayCardTarget. Of the three results, only
                // SelectPlayCardTarget binds a drag to PlayCardCommand.
                if (DragModel.IsDragging() && DragModel.InHand)
                {
                    returnState = GameInputState.SelectCardToPlayActive;
                }
                else if (DragModel.IsDragging())
                {
                    returnState = GameInputState.SelectPlayCardTarget;
                }
                else
                {
                    returnState = GameInputState.SelectCardToPlayInactive;
                }
            }

            return returnState;
        }

        /// <summary>
        /// True only for the two triggered-effect targeting states, which are the states where taps
        /// run SelectTargetCommand.
        /// </summary>
        public bool IsSelectingTarget()
        {
            return GameInputState == GameInputState.SelectTriggeredEffectPrimaryTarget ||
                   GameInputState == GameInputState.SelectTriggeredEffectSecondaryTarget;
        }
    }
}
