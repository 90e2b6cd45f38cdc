/*
 * Maps each quest trigger type to the engine effect types that count as that trigger, and
 * registers a callback for those effects. QuestTriggerMap builds its fixed table in GetInstance.
 * One effect type may serve several triggers, and one trigger may have several effect types.
 * QuestTriggerNotifier owns its own map and, for a trigger, registers the callback with an
 * EffectRouter once per mapped effect type, logging a warning when the trigger maps to nothing.
 */
using System;
using System.Collections.Generic;
using strange.framework.api;
using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Quests
{
    public class QuestTriggerMap
    {
        /// <summary>
        /// Lists are created lazily by GetEffectTypes and are returned to callers by reference.
        /// </summary>
        private readonly Dictionary<QuestTriggerType, List<Type>> TriggerMap = new Dictionary<QuestTriggerType, List<Type>>();

        public QuestTriggerMap()
        {
        }

        /// <summary>
        /// Each call builds a new, fully populated map rather than sharing one instance.
        /// </summary>
        public static QuestTriggerMap GetInstance()
        {
            var questTriggerMap = new QuestTriggerMap();
            questTriggerMap.RegisterTrigger<PlayCardEffect>(QuestTriggerType.PlayCard);
            questTriggerMap.RegisterTrigger<CreatedCardEffect>(QuestTriggerType.PlayCard); // Secondary "Soul" cards
            questTriggerMap.RegisterTrigger<TransformedCardEffect>(QuestTriggerType.PlayCard); // Streaked gravestones
            questTriggerMap.RegisterTrigger<DamageEffect>(QuestTriggerType.DoDamage);
            questTriggerMap.RegisterTrigger<ExtraAttackEffect>(QuestTriggerType.BonusAttack);
            questTriggerMap.RegisterTrigger<BuffEffect>(QuestTriggerType.BuffCard);
            questTriggerMap.RegisterTrigger<MoveCardToLanesEffect>(QuestTriggerType.MoveCard);
            questTriggerMap.RegisterTrigger<GrantAbilityEffect>(QuestTriggerType.GrantAbility);
            // CreatedCardEffect is also registered under PlayCard, so one created card effect can
            // reach both PlayCard and CreateCard callbacks.
            questTriggerMap.RegisterTrigger<CreatedCardEffect>(QuestTriggerType.CreateCard);
            questTriggerMap.RegisterTrigger<DestroyCardEffect>(QuestTriggerType.DestroyCard);
            questTriggerMap.RegisterTrigger<DrawCardEffect>(QuestTriggerType.DrawCard);
            questTriggerMap.RegisterTrigger<DrawCardFromSubsetEffect>(QuestTriggerType.DrawCard);
            questTriggerMap.RegisterTrigger<ReturnToHandFromPlayEffect>(QuestTriggerType.BounceCard);
            questTriggerMap.RegisterTrigger<SlowEffect>(QuestTriggerType.FreezeCard);
            questTriggerMap.RegisterTrigger<HealEffect>(QuestTriggerType.Heal);
            questTriggerMap.RegisterTrigger<RevealEffect>(QuestTriggerType.RevealFromGravestone);
            questTriggerMap.RegisterTrigger<TurnStartEffect>(QuestTriggerType.StartTurn);
            questTriggerMap.RegisterTrigger<PlayerPhaseEndEffect>(QuestTriggerType.EndPlayerPhase);
            questTriggerMap.RegisterTrigger<FrenzyEffect>(QuestTriggerType.FrenzyAttack);
            questTriggerMap.RegisterTrigger<LaneCombatPreStartEffect>(QuestTriggerType.LaneCombatStart);
            questTriggerMap.RegisterTrigger<GainSunEffect>(QuestTriggerType.GainExtraSun);
            questTriggerMap.RegisterTrigger<DiscardFromPlayEffect>(QuestTriggerType.KillCard);
            questTriggerMap.RegisterTrigger<LoseEffect>(QuestTriggerType.WinGame);
            questTriggerMap.RegisterTrigger<ConcedeEffect>(QuestTriggerType.WinGame); // Opponent concede

            return questTriggerMap;
        }

        /// <summary>
        /// Registering the same type twice for one trigger adds it twice, which would register the
        /// callback twice in RegisterForEffects.
        /// </summary>
        private void RegisterTrigger<T>(QuestTriggerType triggerType) where T : Effect
        {
            List<Type> effectTypes = GetEffectTypes(triggerType);
            effectTypes.Add(typeof(T));
        }

        public List<Type> GetEffectTypes(QuestTriggerType triggerType)
        {
            List<Type> effectTypes;
            // An unknown trigger type gets an empty list stored and returned, so a plain lookup
            // also adds an entry to the map.
            if (!TriggerMap.TryGetValue(triggerType, out effectTypes))
            {
                effectTypes = new List<Type>(2);
                TriggerMap[triggerType] = effectTypes;
            }
            return effectTypes;
        }
    }

    public class QuestTriggerNotifier
    {
        /// <summary>
        /// Built once per notifier at construction, so no injected value is needed for it.
        /// </summary>
        private readonly QuestTriggerMap TriggerMap = QuestTriggerMap.GetInstance();

        public QuestTriggerNotifier()
        {
        }

        [Inject]
        public ChannelLogger Logger
        {
            private get;
            set;
        }

        /// <summary>
        /// The callback is registered once for each mapped effect type, so WinGame hears both
        /// LoseEffect and ConcedeEffect.
        /// </summary>
        public void RegisterForEffects(QuestTriggerType triggerType, EffectRouter router, Action<Effect> callback)
        {
            IEnumerable<Type> effectTypes = GetEffectTypes(triggerType);
            foreach (Type effectType in effectTypes)
            {
                router.RegisterForEffect(effectType, callback);
            }
        }

        private IEnumerable<Type> GetEffectTypes(QuestTriggerType triggerType)
        {
            List<Type> effectTypes = TriggerMap.GetEffectTypes(triggerType);
            // An empty list is still returned after the warning, so registration then does
            // nothing. Logger must be injected by then.
            if (effectTypes.Count == 0)
            {
                Logger.LogWarning("QUESTS", "Missing registration for " + triggerType);
            }
            return effectTypes;
        }
    }
}
