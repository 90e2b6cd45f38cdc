/*
 * Lists the events that trigger quests; the later members carry fixed numbers, which leaves 13 and
 * 17 with no member.
 */
namespace BravoNor.Quests
{
    public enum QuestTriggerType
    {
        PlayCard,
        DoDamage,
        BonusAttack,
        BuffCard,
        MoveCard,
        GrantAbility,
        CreateCard,
        DestroyCard,
        DrawCard,
        BounceCard,
        FreezeCard,
        Heal,
        /// <summary>
        /// Gets 12 implicitly by counting up from PlayCard at 0, so inserting a member above it
        /// shifts its value.
        /// </summary>
        RevealFromGravestone,
        StartTurn = 14,
        EndPlayerPhase = 15,
        FrenzyAttack = 16,
        LaneCombatStart = 18,
        GainExtraSun = 19,
        BuyCard = 20,
        KillCard = 21,
        WinGame = 22,
        SellCard = 23
    }
}
