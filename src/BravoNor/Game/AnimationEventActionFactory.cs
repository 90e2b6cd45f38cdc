/*
 * CreateCommand tests the record against one record type after another and returns on the first
 * match, so a record type deriving from one tested earlier is built as that earlier kind. Each
 * branch gets its action from Create, which injects it, sets the event data and fills source,
 * target and lane, and then copies the fields its kind of action needs. A record matching no
 * branch gets an injected NullEventAction. Draw-card records have no branch of their own;
 * CreateCommandForDrawCardRecords batches them into one action, and CreateHeraldAction gives an
 * action with no record behind it.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Records;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    /// <summary>
    /// Turns a history record into the animation event action that shows it on the board: the
    /// action of the record's kind, injected, with the record's source, targets and values, and
    /// event data of the matching type that applies the target reaction. A record with no visual
    /// gives a null action. Damage amounts are read through the data provider handed in (the
    /// full amount when none is).
    /// </summary>
    public class AnimationEventActionFactory
    {
        /// <summary>
        /// Every action made here, the fallback NullEventAction included, is injected through this
        /// before any field is set on it.
        /// </summary>
        [Inject]
        public IInjector Injector { private get; set; }

        public AnimationEventAction CreateCommand(Record record, RecordDataProvider dataProvider = null)
        {
            // A null provider is replaced by the shared full-damage instance; the provider is read
            // only in the DamageRecord branch.
            if (dataProvider == null)
            {
                dataProvider = FullDamageRecordDataProvider.GetInstance();
            }

            var damage = record as DamageRecord;
            if (damage != null)
            {
                var action = Create<DamageEventAction>(record, AnimationEventType.Damage);
                // Read through the provider rather than from the record, so a caller passing its
                // own provider can show a different amount for the same record.
                action.DamageAmount = dataProvider.GetDamageAmount(damage);
                action.AbsoluteHealth = damage.AbsoluteHealth;
                action.ShowParticleEffect = damage.ShowParticleEffect;
                // Set after Create, so the record's LaneId property replaces the lane Create read
                // from the LaneId key.
                action.LaneId = damage.LaneId;
                // Cleared before copying so the action ends with exactly the record's tags, in the
                // record's order and with any duplicates kept.
                action.Tags.Clear();
                foreach (var tag in damage.Tags)
                {
                    action.Tags.Add(tag);
                }
                return action;
            }
            // Null damage and blocks use the Damage event type too, so in a timeline they run on
            // the same damage event as real hits.
            if (record is NullDamageRecord)
            {
                var action = Create<NullDamageEventAction>(record, AnimationEventType.Damage);
                action.LaneId = ((NullDamageRecord) record).LaneId;
                return action;
            }
            if (record is BlockRecord)
            {
                var block = (BlockRecord) record;
                var action = Create<BlockEventAction>(record, AnimationEventType.Damage);
                action.BlocksRemaining = block.BlocksRemaining;
                action.DamageAmountBlocked = block.DamageAmount;
                action.LaneId = block.LaneId;
                return action;
            }
            if (record is BuffRecord)
            {
                var buff = (BuffRecord) record;
                var action = Create<BuffEventAction>(record, AnimationEventType.Buff);
                action.AttackDelta = buff.AttackDelta;
                action.HealthDelta = buff.HealthDelta;
                return action;
            }
            if (record is CardMoveRecord)
            {
                var move = (CardMoveRecord) record;
                var action = Create<MoveCardEventAction>(record, AnimationEventType.MoveCard);
                // The record's LaneId goes to TargetLaneId, while the action's own LaneId keeps
                // what Create read from the LaneId key.
                action.TargetLaneId = move.LaneId;
                action.OldLaneId = move.OldLaneId;
                action.OrderInNewLane = move.OrderInLane;
                return action;
            }
            if (record is GainSunRecord)
            {
                var sun = (GainSunRecord) record;
                var action = Create<GainSunEventAction>(record, AnimationEventType.GainSun);
                action.AvailableSun = sun.AvailableSun;
                action.AmountIncremented = sun.AmountIncremented;
                action.AttemptedAmountIncremented = sun.AttemptedAmountIncremented;
                return action;
            }
            if (record is HealRecord)
            {
                var action = Create<HealEventAction>(record, AnimationEventType.Heal);
                action.HealAmount = ((HealRecord) record).HealAmount;
                return action;
            }
            if (record is CreateCardInLaneRecord)
            {
                var create = (CreateCardInLaneRecord) record;
                var action = Create<CreateCardEventAction>(record, AnimationEventType.CreateCard);
                // A create record with no card gives Entity.INVALID_ID, the same id Create treats
                // as no target.
                action.CardId = create.Card != null ? create.Card.EntityId : Entity.INVALID_ID;
                action.OrderInLane = create.OrderInLane;
                action.IsFaceDown = create.IsFaceDown;
                return action;
            }
            if (record is AbilityGrantedRecord)
            {
                var action = Create<GrantAbilityEventAction>(record, AnimationEventType.GrantAbility);
                // A record without the key gives default(GrantableAbilityType), the enum's zero
                // value.
                action.AbilityType = record.GetValue(RecordKey.GrantableAbilityType, default(GrantableAbilityType));
                return action;
            }
            if (record is AbilityRemovedRecord)
            {
                var action = Create<RemoveAbilityEventAction>(record, AnimationEventType.RemoveAbility);
                action.AbilityType = record.GetValue(RecordKey.GrantableAbilityType, default(GrantableAbilityType));
                return action;
            }
            if (record is SlowRecord)
            {
                return Create<SlowEventAction>(record, AnimationEventType.Slow);
            }
            if (record is ModifySunCostRecord)
            {
                var action = Create<ModifySunCostEventAction>(record, AnimationEventType.ModifySunCost);
                action.SunCostDelta = ((ModifySunCostRecord) record).SunCostDelta;
                return action;
            }
            if (record is TurnIntoGravestoneRecord)
            {
                var action = Create<TurnIntoGravestoneEventAction>(record, AnimationEventType.TurnIntoGravestone);
                action.CardState = ((TurnIntoGravestoneRecord) record).CardState;
                return action;
            }
            if (record is TransformIntoCardFromSubsetRecord)
            {
                var transform = (TransformIntoCardFromSubsetRecord) record;
                var action = Create<TransformCardEventAction>(record, AnimationEventType.TransformCard);
                // Same guard as card creation; here LaneId is then overwritten with the record's
                // own property.
                action.CardId = transform.Card != null ? transform.Card.EntityId : Entity.INVALID_ID;
                action.OrderInLane = transform.OrderInLane;
                action.LaneId = transform.LaneId;
                return action;
            }
            if (record is ShuffleGravestoneRecord)
            {
                var shuffle = (ShuffleGravestoneRecord) record;
                var action = Create<ShuffleGravestoneEventAction>(record, AnimationEventType.ShuffleGravestone);
                action.OrderInLane = shuffle.OrderInLane;
                action.OldLaneId = shuffle.OldLaneId;
                action.LaneId = shuffle.LaneId;
                return action;
            }
            if (record is ChargeBlockMeterRecord)
            {
                var charge = (ChargeBlockMeterRecord) record;
                var action = Create<ChargeBlockMeterEventAction>(record, AnimationEventType.ChargeBlockMeter);
                action.MeterValue = charge.BlockMeterValue;
                action.ChargeAmount = charge.ChargeAmount;
                return action;
            }
            if (record is DestroyCardRecord)
            {
                return Create<DestroyCardEventAction>(record, AnimationEventType.Destroy);
            }
            if (record is ReturnToHandFromPlayRecord)
            {
                var action = Create<BounceEventAction>(record, AnimationEventType.Bounce);
                // The hand comes from the HandId key, read with GetEntityId like the source and
                // target keys.
                action.HandId = record.GetEntityId(RecordKey.HandId);
                return action;
            }
            if (record is CardResetRecord)
            {
                var reset = (CardResetRecord) record;
                var action = Create<ResetEventAction>(record, AnimationEventType.ResetCard);
                action.CardId = reset.CardId;
                action.CardState = reset.CardState;
                return action;
            }
            if (record is SetStatRecord)
            {
                // Stat sets use the Buff event type, so they play on the same event as buffs;
                // TargetId is also set on its own, besides the TargetIds list Create filled.
                var action = Create<SetStatEventAction>(record, AnimationEventType.Buff);
                action.TargetId = record.GetEntityId(RecordKey.TargetId);
                action.StatType = record.GetValue(RecordKey.CardStatType, default(CardStat));
                action.Value = record.GetInt(RecordKey.NewBaseValue);
                action.Buff = record.GetInt(RecordKey.NewBuffDelta);
                return action;
            }
            // Built without Create, so it gets no event data, source, target or lane here; the
            // command container's event-matched run skips actions whose EventData is null, leaving
            // such an action to ExecuteRemainingCommands.
            var nullAction = new NullEventAction();
            Injector.Inject(nullAction);
            return nullAction;
        }

        /// <summary>
        /// One action covers all the records: the source comes from the first record alone, and
        /// each record adds its HandId to the targets, so two draws into one hand add that hand
        /// twice. A null or empty list gives an action with no source or targets.
        /// </summary>
        public DrawAllCardsEventAction CreateCommandForDrawCardRecords(List<DrawCardRecord> records)
        {
            var action = new DrawAllCardsEventAction();
            Injector.Inject(action);
            action.Records = records;
            action.AnimationType = DrawAnimationType.DirectlyToHand;
            action.EventData = new AnimationEventData { EventType = AnimationEventType.DrawCard, ApplyTargetReaction = true };
            if (records != null && records.Count > 0)
            {
                action.SourceId = records[0].SourceId;
                foreach (var record in records)
                {
                    action.TargetIds.Add(record.HandId);
                }
            }
            return action;
        }

        /// <summary>
        /// Uses the DrawCard event type, so in a timeline it runs on the same event as card draws;
        /// it gets no source or targets here.
        /// </summary>
        public HeraldEventAction CreateHeraldAction()
        {
            var action = new HeraldEventAction();
            Injector.Inject(action);
            action.EventData = new AnimationEventData { EventType = AnimationEventType.DrawCard, ApplyTargetReaction = true };
            return action;
        }

        /// <summary>
        /// The new() constraint lets each branch name only the action type; the record's type
        /// decides how source and target are read.
        /// </summary>
        private T Create<T>(Record record, AnimationEventType eventType) where T : VisualEffectEventAction, new()
        {
            var action = new T();
            Injector.Inject(action);
            action.EventData = new AnimationEventData { EventType = eventType, ApplyTargetReaction = true };
            // Effect records carry source and target as typed properties; every other record is
            // read through its SourceId and TargetId keys.
            var effectRecord = record as EffectRecord;
            if (effectRecord != null)
            {
                action.SourceId = effectRecord.SourceId;
                // An INVALID_ID target adds nothing, so a record with no target leaves TargetIds
                // empty.
                if (effectRecord.TargetId != Entity.INVALID_ID)
                {
                    action.TargetIds.Add(effectRecord.TargetId);
                }
            }
            else
            {
                action.SourceId = record.GetEntityId(RecordKey.SourceId);
                int targetId = record.GetEntityId(RecordKey.TargetId);
                if (targetId != Entity.INVALID_ID)
                {
                    action.TargetIds.Add(targetId);
                }
            }
            // The lane always comes from the LaneId key, even for effect records; branches that
            // set LaneId afterwards overwrite it.
            action.LaneId = record.GetEntityId(RecordKey.LaneId);
            return action;
        }
    }
}
