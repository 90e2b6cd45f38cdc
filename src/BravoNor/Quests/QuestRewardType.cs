/*
 * Lists the kinds of quest reward, with None as the zero default.
 */
namespace BravoNor.Quests
{
    public enum QuestRewardType
    {
        None,
        Gems,
        Silver,
        Sparks,
        Pack,
        Card
    }
}
