namespace BravoNor.Game
{
    /// <summary>
    /// Values are declared in game flow order, except MulliganPhase, which comes last even though
    /// it happens at the start.
    /// </summary>
    public enum Turn
    {
        StartingPhase,          // Displays the "Starting Game" message. Shuffle Decks. etc
        ZombieMainPhase,        // Zombies get to cast Spells without the Attack phase trigger
        PlantMainPhase,         // Plants get to cast Spells without the Attack phase trigger
        ZombieSurprisePhase,    // Zombies get to cast Spells with the Attack phase trigger. Attack phase does not happen
        CombatPhase,            // Plants, then Zombies get to cast Spells with the Attack Phase trigger, then Attack
        GameDonePhase,          // Used to signify a game over state
        MulliganPhase,          // Used to signify game start mulligans
    }
}
