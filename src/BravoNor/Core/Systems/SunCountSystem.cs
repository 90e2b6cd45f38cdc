/*
 * At the end of each turn, refreshes every entity that has a SunCounter. For each one, it
 * reactivates all modifiers on the amount and strips the buffs the expired matcher picks. It then
 * adds a new end-of-turn modifier worth the increment from SunCountIncrementor, sets the used
 * amount back to zero, and records the new available total in history. The increment is read once
 * per turn end, so every counter gets the same amount.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Queries;
using BravoNor.Engine.Records;
using BravoNor.Engine.Utilities;
using BravoNor.Core.Systems.Utilities;

namespace BravoNor.Core.Systems
{
    public class SunCountSystem : EffectSystem
    {
        [Inject]
        public InstanceManager Instances { private get; set; }
        [Inject]
        public EntityFinder Finder { private get; set; }
        [Inject]
        public History History { private get; set; }
        [Inject]
        public SunCountIncrementor SunCountIncrementor { private get; set; }
        [Inject]
        public SunCountCalculator SunCountCalculator { private get; set; }
        [Inject]
        public SunCountBuffRemover BuffRemover { private get; set; }

        /// <summary>
        /// The query and matcher are built once per system and reused on every turn end.
        /// </summary>
        private readonly EntityQuery SunCounterQuery = new HasComponentQuery(typeof(SunCounter));
        private readonly IntModifierMatcher EndOfTurnMatcher = new ExpiredIntModifierMatcher();

        public void RegisterEffectHandlers(EffectRouter router)
        {
            router.RegisterForEffect<TurnEndEffect>(ProcessEffect);
        }

        public void ProcessEffect(TurnEndEffect effect)
        {
            var sunAmountToIncrement = SunCountIncrementor.GetSunCountIncrement();
            IncrementAllSunCounters(sunAmountToIncrement);
        }

        private void IncrementAllSunCounters(int sunAmountToIncrement)
        {
            var sunCounters = Finder.FindEntities(SunCounterQuery);
            foreach (var sunCounter in sunCounters)
            {
                ResetAndIncrement(sunCounter, sunAmountToIncrement);
            }
        }

        private void ResetAndIncrement(Entity entity, int sunAmountToIncrement)
        {
            var sunCounter = entity.GetComponent<SunCounter>();
            // Reactivation and buff removal run before this turn's modifier is added, so the new
            // modifier is not touched by this removal pass.
            sunCounter.Amount.ActivateAllModifiers();
            BuffRemover.RemoveBuffs(entity, EndOfTurnMatcher);
            IncrementSunCount(sunCounter, entity.Id, sunAmountToIncrement);
        }
        
        private void IncrementSunCount(SunCounter sunCounter, int entityId, int sunAmountToIncrement) 
        {
            var modifier = Instances.Acquire<IntModifier>();
            modifier.OriginalAmount = sunAmountToIncrement;
            // The same value goes into OriginalAmount and AdditiveAmount; e.g. an increment of 3
            // gives a +3 additive modifier whose original amount is 3.
            modifier.AdditiveAmount = sunAmountToIncrement;
            modifier.Duration = EffectDuration.EndOfTurn;
            // The modifier is tagged with the group id "turn" and lasts until end of turn.
            modifier.GroupId = "turn";
            sunCounter.Amount.AddModifier(modifier);
            // Setting AmountUsed to 0 frees the whole amount for the new turn.
            sunCounter.AmountUsed = 0;

            var record = History.AddRecord<SunCountIncrementedRecord>();
            record.AmountIncremented = sunAmountToIncrement;
            // TotalSun is read after the new modifier and the used-amount reset, so it reflects
            // the sun available for the new turn.
            record.TotalSun = SunCountCalculator.GetAvailableSun(sunCounter);
            // The counter entity's id is stored as PlayerId.
            record.PlayerId = entityId;
        }
    }
}
