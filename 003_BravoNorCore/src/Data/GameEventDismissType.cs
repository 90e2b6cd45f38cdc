namespace BravoNor.Core.Data
{
    /// <summary>
    /// What ends a scripted game event's message.
    /// </summary>
    public enum GameEventDismissType
    {
        Tap,
        Card,
        WaitForSeconds,
        TapFightButton,
        Time,
        InputToScreen,
        DismissViaGameState
    }
}
