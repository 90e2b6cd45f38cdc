/*
 * Lists what a quest constraint applies to, from Source through GameState.
 */
namespace BravoNor.Quests
{
    public enum QuestConstraintType
    {
        Source,
        Target,
        Trigger,
        EffectEntitySource,
        GameState,
    }
}
