/*
 * Plays the animation for a redirect ability and uses the full-damage record data provider. When
 * it starts, it chooses the ability one or ability two animator trigger and state from
 * AbilityGroupId. Damage records are turned into damage event actions with the avatar reaction and
 * particle glow turned off. Print builds a multi-line debug description that includes the card
 * name looked up by source card id.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Records;
using System;

namespace BravoNor.Game
{
    public class RedirectAbilityEffectAnimation : TimelineCommandEffectAnimation
    {
        [Inject]
        public CardTextGenerator CardTextGenerator { private get; set; }
        public int AbilityGroupId;
        public Type RedirectTriggerType;
        
        protected override RecordDataProvider GetRecordDataProvider()
        {
            return FullDamageRecordDataProvider.GetInstance();
        }

        protected override void OnStarted()
        {
            // AnimParam and State are set before the base start logic runs.
            ApplyCorrectAbilityAnimationState();
            base.OnStarted();
        }

        public void CreateAndAddRedirectDamageToSelfAnimationEvent(DamageRecord record)
        {
            // If the created action is not a DamageEventAction, the as cast gives null and the
            // record's command stays unchanged.
            DamageEventAction eventAction = CreateAndAddCommandForRecord(record) as DamageEventAction;
            if (eventAction != null)
            {
                // Avatar animation means the hero that is a target reacts.
                // Particle effect means hero target "glows"
                eventAction.SkipAvatarAnimation = true;
                eventAction.ShowParticleEffect = false;
            }
        }

        private void ApplyCorrectAbilityAnimationState()
        {
            // Any AbilityGroupId other than 0 or 1 leaves AnimParam and State as they were.
            if (AbilityGroupId == 0)
            {
                AnimParam = AnimatorParameters.AbilityOneTrigger;
                State = AnimatorStates.AbilityOneState;
            }
            else if (AbilityGroupId == 1)
            {
                AnimParam = AnimatorParameters.AbilityTwoTrigger;
                State = AnimatorStates.AbilityTwoState;
            }
        }

        private bool IsRedirectingDamageToSelf()
        {
            return RedirectTriggerType == typeof(DamageEffectRedirector);
        }

        public override string Print() 
        {
            string cardName = CardTextGenerator.GetNameByEntityId(SourceCardId);
            string ret = GetType().Name + "\n";
            ret += "Card Name: " + cardName + "\n";
            ret += "Anim Param: " + AnimParam + "\n";
            ret += "State: " + State + "\n";
            ret += "IsTimelineComplete: " + IsCardTimelineComplete + "\n";
            return ret;
        }
    }
}
