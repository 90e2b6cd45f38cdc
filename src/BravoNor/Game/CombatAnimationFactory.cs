/*
 * Turns combat effect records into effect animations, choosing a path by the record's runtime
 * type. Damage records use their damage amount, null-damage records use zero, block records build
 * a block animation and report the record for metrics, and any other record gets a
 * NullEffectAnimation. The attack and block paths both look up the source card's view and ask its
 * attack animation factory for the animation. They then tag the animation as local or not, and
 * attach the history records associated with this one, marking each of those as processed.
 */
using BravoNor.Engine.Records;
using BravoNor.CopernicusEvents;

namespace BravoNor.Game
{
    public class CombatAnimationFactory
    {
        [Inject]
        public EntityViewMapper EntityMap { private get; set; }

        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }

        [Inject]
        public LocalCardChecker LocalCardChecker { private get; set; }

        [Inject]
        public HistoryProcessorModel HistoryModel { private get; set; }

        [Inject]
        public HistoryFilter HistoryFilter { private get; set; }

        [Inject]
        public RecordBlockForMetricsSignal RecordBlockForMetricsSignal { private get; set; }

        /// <summary>
        /// Checks run in the order damage, null damage, block. A record matching none of them,
        /// including a null record, falls through to a NullEffectAnimation.
        /// </summary>
        public virtual EffectAnimation CreateAnimation(EffectRecord record)
        {
            var damageRecord = record as DamageRecord;
            if (damageRecord != null)
            {
                return CreateDamageAnimation(damageRecord);
            }
            
            var nullDamageRecord = record as NullDamageRecord;
            if (nullDamageRecord != null)
            {
                return CreateNullDamageAnimation(nullDamageRecord);
            }

            var blockRecord = record as BlockRecord;
            if (blockRecord != null)
            {
                return CreateBlockAnimation(blockRecord);
            }

            return AnimationFactory.CreateEffectAnimation<NullEffectAnimation>();
        }

        private EffectAnimation CreateDamageAnimation(DamageRecord record)
        {
            return CreateDamageAnimation(record, record.DamageAmount);
        }

        private EffectAnimation CreateNullDamageAnimation(NullDamageRecord record)
        {
            // A null-damage record still plays an attack, with a damage value of 0.
            return CreateDamageAnimation(record, 0);
        }

        private EffectAnimation CreateBlockAnimation(BlockRecord record)
        {
            var card = EntityMap.GetViewObject<CardView>(record.SourceId);
            var attackAnimationFactory = card.GetAttackAnimationFactory();
            var animation = attackAnimationFactory.CreateBlockAnimation(card, AnimationFactory);
            
            SetAttackAnimationProperties(record, animation);

            // Only the block path reports to metrics, and it does so after the animation's
            // properties are set.
            RecordBlockForMetricsSignal.Dispatch(record);

            return animation.ToEffectAnimation();
        }

        private EffectAnimation CreateDamageAnimation(EffectRecord record, int damageValue)
        {
            var card = EntityMap.GetViewObject<CardView>(record.SourceId);
            var attackAnimationFactory = card.GetAttackAnimationFactory();
            var animation = attackAnimationFactory.CreateAttackAnimation(card, damageValue, AnimationFactory);
            
            SetAttackAnimationProperties(record, animation);

            return animation.ToEffectAnimation();
        }

        private void SetAttackAnimationProperties(EffectRecord record, AttackAnimation anim)
        {
            var isLocal = LocalCardChecker.IsCardLocal(record.SourceId);

            anim.SetIsLocalCard(isLocal);
            AddDamageEvents(record, anim);
        }

        private void AddDamageEvents(EffectRecord record, AttackAnimation anim)
        {
            // Associated records are collected relative to the current history position. Each is
            // marked as processed in the history model before the whole set is handed to the
            // animation.
            var records = HistoryFilter.FilterAssociatedRecords(record, HistoryModel.CurrentPositionInHistory);
            foreach (var effect in records)
            {
                HistoryModel.MarkRecordAsProcessed(effect);
            }

            anim.AddAttackEvents(records);
        }
    }
}
