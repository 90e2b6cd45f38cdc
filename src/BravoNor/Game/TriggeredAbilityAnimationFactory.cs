/*
 * Builds triggered-ability animations from the records an ability produced. Both public entry
 * points share one builder and differ only in the on-death flag. The builder marks whether the
 * source card is local and then turns the records into commands. When the sorted records include
 * card draws, one draw action is placed ahead of all other commands. Each record in the
 * triggered-effect list then gets its own command, in list order.
 */
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Game
{
    public class TriggeredAbilityAnimationFactory
    {
        [Inject]
        public EffectAnimationFactory AnimationFactory
        {
            private get;
            set;
        }

        [Inject]
        public LocalCardChecker LocalCardChecker
        {
            private get;
            set;
        }

        [Inject]
        public AnimationEventActionFactory EventActionFactory
        {
            private get;
            set;
        }
        
        public virtual TriggeredAbilityEffectAnimation CreateAbilityAnimation(int abilityGroupId, int cardId, List<Record> records)
        {
            return CreateAbilityAnimation(abilityGroupId, cardId, records, false);
        }

        public virtual TriggeredAbilityEffectAnimation CreateOnSelfDeathAbilityAnimation(int abilityGroupId, int cardId, List<Record> records)
        {
            return CreateAbilityAnimation(abilityGroupId, cardId, records, true);
        }

        private TriggeredAbilityEffectAnimation CreateAbilityAnimation(int abilityGroupId, int cardId, List<Record> records, bool isTriggeringOnDeath)
        {
            // The animation comes from the effect animation factory, and its properties are set
            // after that call returns.
            TriggeredAbilityEffectAnimation animation = AnimationFactory.CreateEffectAnimation<TriggeredAbilityEffectAnimation>();
            animation.SetIsLocalCard(this.LocalCardChecker.IsCardLocal(cardId));
            animation.AbilityGroupId = abilityGroupId;
            animation.IsTriggeringOnDeathAbility = isTriggeringOnDeath;
            animation.SourceCardId = cardId;

            AddCommandsForRecords(records, animation);

            return animation;
        }

        private void AddCommandsForRecords(List<Record> records, TimelineCommandEffectAnimation animation)
        {
            // Draw records reach the animation only through the single draw action below; the loop
            // covers the triggered-effect list.
            SortedTriggeredEffectRecords sortedRecords = SortedTriggeredEffectRecords.SortIntoLists(records);
            if (sortedRecords.HasDrawCards())
            {
                AnimationEventAction drawCardsAction = CreateDrawCardsAction(sortedRecords);
                // Added as first, so the draw action runs before the effect commands even though
                // it is built before they are queued.
                animation.AddAsFirstCommand(drawCardsAction);
            }

            foreach (Record record in sortedRecords.TriggeredEffectRecords)
            {
                animation.CreateAndAddCommandForRecord(record);
            }
        }

        private AnimationEventAction CreateDrawCardsAction(SortedTriggeredEffectRecords sortedRecords)
        {
            // With heralds present, the draws are wrapped in a herald action; otherwise one
            // command covers all the draw records.
            if (sortedRecords.HasHeralds())
            {
                return CreateHeraldAction(sortedRecords);
            }
            else
            {
                return EventActionFactory.CreateCommandForDrawCardRecords(sortedRecords.DrawCardRecords);
            }
        }

        private AnimationEventAction CreateHeraldAction(SortedTriggeredEffectRecords sortedRecords)
        {
            HeraldEventAction action = EventActionFactory.CreateHeraldAction();
            // Only the first draw record's source id is used for the whole herald action.
            action.SourceId = sortedRecords.DrawCardRecords[0].SourceId;
            // The herald builds its own child actions from the sorted records, using the same
            // factory.
            action.CreateChildActions(EventActionFactory, sortedRecords);
            return action;
        }
    }
}
