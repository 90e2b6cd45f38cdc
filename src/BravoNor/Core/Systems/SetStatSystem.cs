/*
 * Sets the base value of a target's attack, health or sun cost as a SetStatEffect directs and
 * records the change in history. Before the new base is set, modifiers whose source entity exists
 * and is not a continuous effect are removed and buffs are recalculated, so continuous effects
 * keep applying on top of the new value. If the target lacks the component for the chosen stat,
 * nothing changes and no record is written.
 */
using System.Collections.Generic;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems {
    public class SetStatSystem : EffectSystem {
        [Inject]
        public InstanceManager Instances { private get; set; }
        [Inject]
        public EntityModel Model { private get; set; }
        [Inject]
        public EffectEntityUtils EffectEntityUtils { private get; set; }
        [Inject]
        public History History { private get; set; }
        [Inject]
        public StatCalculator StatCalc { private get; set; }
        [Inject]
        public BuffRecalculator BuffRecalc { private get; set; }


        public void RegisterEffectHandlers (EffectRouter router) {
            router.RegisterForEffect<SetStatEffect> (ProcessEffect);
        }

        public void ProcessEffect(SetStatEffect effect) {
            var target = Model.GetEntityById(effect.TargetId);
            if(!SetRelevantStat(effect, target)) {
                return;
            }

            CreateRecord(effect, target);
        }

        private bool SetRelevantStat(SetStatEffect effect, Entity target) {
            if(effect.StatType == CardStat.Attack) {
                var attack = target.GetComponent<Attack>();
                if(attack == null) {
                    return false;
                }
                var attackValue = attack.AttackValue;
                StripNonContinuousModifiers(attackValue);
                attackValue.BaseValue = effect.Value;
            } else if(effect.StatType == CardStat.Health) {
                var health = target.GetComponent<Health>();
                if(health == null) {
                    return false;
                }
                StripNonContinuousModifiers(health.MaxHealth);
                health.MaxHealth.BaseValue = effect.Value;
                // Setting health also clears accumulated damage, so the target ends at the full
                // new maximum.
                health.CurrentDamage = 0;
            } else if(effect.StatType == CardStat.SunCost) {
                var sunCost = target.GetComponent<SunCost>();
                if(sunCost == null) {
                    return false;
                }
                var sunCostValue = sunCost.SunCostValue;
                StripNonContinuousModifiers(sunCostValue);
                sunCostValue.BaseValue = effect.Value;
            }
            // A stat type other than the three handled falls through here and still counts as set,
            // so a record is written for it.
            return true;
        }

        private void StripNonContinuousModifiers(Engine.Components.Data.ModifiableInt interiorInt) {
            List<Engine.Components.Data.IntModifier> modifiersToRemove = new List<Engine.Components.Data.IntModifier>();
            foreach (var modifier in interiorInt.Modifiers)
            {
                // Each modifier's GroupId is expected to be an entity id as decimal text;
                // int.Parse throws on anything else.
                int sourceId = int.Parse(modifier.GroupId);
                var source = Model.GetEntityById(sourceId);

                // Modifiers whose source entity no longer exists are kept, as are those from
                // continuous effects.
                if (source != null && !EffectEntityUtils.IsContinuousEffect(sourceId))
                {
                    modifiersToRemove.Add (modifier);
                }
            }
            // Removals are collected first and done after the loop, so the modifier collection is
            // not changed while it is being enumerated.
            interiorInt.RemoveModifiers (modifiersToRemove, Instances);
            BuffRecalc.RecalculateBuffs(interiorInt);
        }

        private void CreateRecord(SetStatEffect effect, Entity target) {
            var record = History.AddRecord<SetStatRecord>();
            record.SetValue<int>(RecordKey.SourceId, effect.SourceId);
            record.SetValue<int>(RecordKey.TargetId, effect.TargetId);
            record.SetValue<int>(RecordKey.EffectEntityId, effect.EffectEntityId);
            record.SetValue<int>(RecordKey.NewBaseValue, effect.Value);
            record.SetValue<CardStat>(RecordKey.CardStatType, effect.StatType);

            // NOTE: Calculate "amount increased" by taking the difference between the difference between
            // the newly-set stat value and the current card stat value.
            int statDifference = this.StatCalc.GetStatValue(effect.StatType, target) - effect.Value;
            // The difference is the calculated stat minus the new base; for example, a new base of
            // 2 with a calculated attack of 5 gives 3, which is recorded, while 0 or less writes
            // no NewBuffDelta.
            if (statDifference > 0)
            {
                record.SetValue<int>(RecordKey.NewBuffDelta, statDifference);
            }
        }
    }
}
