namespace BravoNor.Core.Data
{
    /// <summary>
    /// What starts a scripted game event; a type without its own trigger falls to a card-played trigger.
    /// </summary>
    public enum GameEventTriggerType
    {
        CardPlayed,
        Turn,
        TurnNumber,
        FirstBlock,
        BeforeCombatWithBlock,
        PlayedAllCards,
        Record,
        OnRecord,
        DrawCard,
        OnCardDrawn,
        AllInstancesOfPlayCard
    }
}
