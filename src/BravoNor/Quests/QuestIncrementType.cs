/*
 * Chooses whether quest progress counts single events or an amount, such as damage.
 */
namespace BravoNor.Quests
{
    public enum QuestIncrementType
    {
        SingleEvent,
        DamageDone,
        SunSpent,
        HealAmount,
        SunGained,
        AmtCrafted
    }
}
