namespace BravoNor.Core.Data
{
    /// <summary>
    /// What takes a game event's message off the screen.
    /// </summary>
    public enum GameEventDismissType
    {
        Tap
        , Card
        , WaitForSeconds
        , TapFightButton
        , Time
        , InputToScreen
        , DismissViaGameState
    }
}
