/*
 * Turns engine phase records into client-side effects. For each phase start it queues an
 * UpdateTurnStateAnimation on the EffectAnimationQueue and then dispatches the matching signal,
 * while target-choosing records queue start or end sub-turn animations instead. Plant and zombie
 * main phases also queue an idle thinking animation for the local hero when the phase belongs to
 * the local player's side. The phase resume record is the one case where the signal is not
 * dispatched directly but wrapped in a queued action.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Records;
using UnityEngine;

namespace BravoNor.Game
{
    public class PhaseStartRecordProcessor
    {
        [Inject]
        public PlantMainPhaseStartSignal PlantMainPhaseStartSignal { private get; set; }

        [Inject]
        public ZombieMainPhaseStartSignal ZombieMainPhaseStartSignal { private get; set; }

        [Inject]
        public ZombieSurprisePhaseStartSignal ZombieSurprisePhaseStartSignal { private get; set; }

        [Inject]
        public PhaseResumeSignal PhaseResumeSignal { private get; set; }

        [Inject]
        public DrawHandStartSignal OnDrawHandStartSignal { private get; set; }

        [Inject]
        public DrawHandEndSignal DrawHandEndSignal { private get; set; }

        [Inject]
        public MulliganPhaseStartSignal MulliganPhaseStartSignal { private get; set; }

        [Inject]
        public ChooseTargetPhaseStartSignal ChooseTargetPhaseStartSignal { private get; set; }

        [Inject]
        public ChooseTargetPhaseEndSignal ChooseTargetPhaseEndSignal { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public EffectAnimationQueue EffectAnimationQueue { private get; set; }

        [Inject]
        public EffectAnimationFactory EffectAnimationFactory { private get; set; }

        [Inject]
        public PvpStateMachine PvpStateMachine { private get; set; }

        public void ProcessDrawHandPhaseStartRecord(DrawHandPhaseStartRecord record)
        {
            // Each phase start follows the same order: queue the turn-state animation, then
            // dispatch the phase signal.
            AddUpdateTurnStateAnimation(Turn.StartingPhase);
            OnDrawHandStartSignal.Dispatch();
        }

        public void ProcessDrawHandPhaseEndRecord(DrawHandPhaseEndRecord record)
        {
            DrawHandEndSignal.Dispatch();
        }

        public void ProcessMulliganPhaseStartRecord(MulliganPhaseStartRecord record)
        {
            // The PvP state machine gets the StartMulligans event before the mulligan phase is
            // queued or signalled.
            PvpStateMachine.Event(PvpEvent.StartMulligans);

            AddUpdateTurnStateAnimation(Turn.MulliganPhase);

            MulliganPhaseStartSignal.Dispatch();
        }

        public virtual void ProcessPlantMainPhaseStartRecord(PlantMainPhaseStartRecord record)
        {
            AddUpdateTurnStateAnimation(Turn.PlantMainPhase);

            PlantMainPhaseStartSignal.Dispatch();

            // Only the local player's own main phase gets the thinking idle: plants for a plants
            // player here, zombies for any other player in the zombie handler.
            if (GameModel.IsLocalPlayerPlants())
            {
                CreateAndAddPlayerIdleThinkingAnimation();
            }
        }

        public virtual void ProcessZombieMainPhaseStartRecord(ZombieMainPhaseStartRecord record)
        {
            AddUpdateTurnStateAnimation(Turn.ZombieMainPhase);

            ZombieMainPhaseStartSignal.Dispatch();

            if (!GameModel.IsLocalPlayerPlants())
            {
                CreateAndAddPlayerIdleThinkingAnimation();
            }
        }

        public virtual void ProcessZombieSurprisePhaseStartRecord(ZombieSurprisePhaseStartRecord record)
        {
            AddUpdateTurnStateAnimation(Turn.ZombieSurprisePhase);

            ZombieSurprisePhaseStartSignal.Dispatch();
        }

        public virtual void ProcessPhaseResumeRecord(PhaseResumeRecord record)
        {
            // Instead of dispatching PhaseResumeSignal now, the dispatch is stored as the Action
            // of an ExecuteActionEffectAnimation, so it happens only when the queue runs that
            // animation.
            var animation = EffectAnimationFactory.CreateEffectAnimation<ExecuteActionEffectAnimation>();
            animation.Action = DispatchPhaseResumeSignal;
            EffectAnimationQueue.AddAnimation(animation);
        }

        private void DispatchPhaseResumeSignal()
        {
            PhaseResumeSignal.Dispatch();
        }

        public virtual void ProcessChooseTargetPhaseStartRecord(ChooseTargetPhaseStartRecord record)
        {
            // Picks which sub-turn to show: a record whose PlayerId is the local player gives
            // LocalTargetPhase, and any other gives OpponentTargetPhase.
            bool isForLocalPlayer = IsRecordForLocalPlayer(record);
            SubTurn subTurn = isForLocalPlayer ? SubTurn.LocalTargetPhase : SubTurn.OpponentTargetPhase;
            AddStartSubTurnStateAnimation(subTurn);

            ChooseTargetPhaseStartSignal.Dispatch();
        }

        public virtual void ProcessChooseTargetPhaseEndRecord(ChooseTargetPhaseEndRecord record)
        {
            // The end animation carries no state; it only closes the sub-turn opened by the start
            // record.
            AddEndSubTurnStateAnimation();
            ChooseTargetPhaseEndSignal.Dispatch();
        }

        private void CreateAndAddPlayerIdleThinkingAnimation()
        {
            HeroIdleEffectAnimation heroIdleThinking = EffectAnimationFactory.CreateEffectAnimation<HeroIdleEffectAnimation>();
            // Always the local player's id, whichever side's main phase queued it.
            heroIdleThinking.PlayerId = GameModel.LocalPlayerId;
            heroIdleThinking.IdleType = IdleType.IdleThinking;

            EffectAnimationQueue.AddAnimation(heroIdleThinking);
        }

        void AddUpdateTurnStateAnimation(Turn newPhase)
        {
            UpdateTurnStateAnimation turnStateAnimation = EffectAnimationFactory.CreateEffectAnimation<UpdateTurnStateAnimation>();
            turnStateAnimation.NewTurnState = newPhase;
            EffectAnimationQueue.AddAnimation(turnStateAnimation);
        }

        void AddStartSubTurnStateAnimation(SubTurn newPhase)
        {
            StartSubTurnStateAnimation turnStateAnimation = EffectAnimationFactory.CreateEffectAnimation<StartSubTurnStateAnimation>();
            turnStateAnimation.NewTurnState = newPhase;
            EffectAnimationQueue.AddAnimation(turnStateAnimation);
        }

        void AddEndSubTurnStateAnimation()
        {
            EndSubTurnStateAnimation turnStateAnimation = EffectAnimationFactory.CreateEffectAnimation<EndSubTurnStateAnimation>();
            EffectAnimationQueue.AddAnimation(turnStateAnimation);
        }

        private bool IsRecordForLocalPlayer(Record record)
        {
            // A record with no PlayerId yields -1, which is passed to IsLocalPlayer unchanged.
            int playerId = record.GetValue<int>(RecordKey.PlayerId, -1);
            return GameModel.IsLocalPlayer(playerId);
        }
    }
}
