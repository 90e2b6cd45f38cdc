/*
 * Names the game kinds Any, PvE and PvP, with Any as the zero default.
 */
namespace BravoNor.Quests.QuestConstraints
{
    public enum GameType
    {
        Any,
        PvE,
        PvP
    }
}
