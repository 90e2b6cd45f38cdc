/*
 * Reacts to a combat-phase-start record by queuing two effect animations and then dispatching the
 * combat-phase-start signal. The first animation is a sound event, and the second updates the turn
 * state to Turn.CombatPhase. The record argument is never read, so every record runs the same
 * three steps.
 */
namespace BravoNor.Game
{
    using Engine.Records;
    using UnityEngine;

    public class CombatPhaseStartRecordProcessor
    {
        [Inject]
        public CombatPhaseStartSignal CombatPhaseStartSignal { private get; set; }
        [Inject]
        public EffectAnimationQueue EffectAnimationQueue { private get; set; }
        [Inject]
        public EffectAnimationFactory EffectAnimationFactory { private get; set; }

        public virtual void ProcessCombatPhaseStartRecord(CombatPhaseStartRecord record)
        {
            AddNotifyBlockEventAnimation();
            AddUpdateTurnStateAnimation(Turn.CombatPhase);
            CombatPhaseStartSignal.Dispatch();
        }

        private void AddUpdateTurnStateAnimation(Turn newPhase)
        {
            UpdateTurnStateAnimation animation = EffectAnimationFactory.CreateEffectAnimation<UpdateTurnStateAnimation>();
            animation.NewTurnState = newPhase;
            EffectAnimationQueue.AddAnimation(animation);
        }

        void AddNotifyBlockEventAnimation()
        {
            var animation = EffectAnimationFactory.CreateEffectAnimation<GenericSoundEventEffectAnimation>();
            // The audio event name is a fixed string, so every combat phase start plays the same
            // sound event.
            animation.AudioEvent = "Meta_Gameplay_SuperBlockThisCombat_No";
            EffectAnimationQueue.AddAnimation(animation);
        }
    }
}
