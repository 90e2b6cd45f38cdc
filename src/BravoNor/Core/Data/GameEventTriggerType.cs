namespace BravoNor.Core.Data
{
    /// <summary>
    /// What starts a scripted game event.
    /// </summary>
    public enum GameEventTriggerType
    {
        Turn
        , FirstBlock
        , BeforeCombatWithBlock
        , CardPlayed
        , PlayedAllCards
        , Record
        , DrawCard
        , AllInstancesOfPlayCard
    }
}
