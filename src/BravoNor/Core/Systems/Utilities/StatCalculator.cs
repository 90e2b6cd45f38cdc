using BravoNor.Core.Systems;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// A card's current value of one stat, with every modifier counted; 0 when the card lacks it.
    /// </summary>
    public class StatCalculator
    {
        public virtual int GetStatValue(CardStat stat, Entity entity)
        {
            switch (stat)
            {
                case CardStat.Attack:
                    var attack = entity.GetComponent<Attack>();
                    return attack == null ? 0 : attack.CalculateAttack();
                case CardStat.Health:
                    var health = entity.GetComponent<Health>();
                    return health == null ? 0 : health.CalculateHealth();
                case CardStat.SunCost:
                    return PaySunCostSystem.GetSunCost(entity);
                default:
                    return 0;
            }
        }
    }
}
