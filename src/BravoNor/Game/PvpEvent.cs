/*
 * Events that drive the PvP match flow: mulligan start and exchange, game start, turn end, timers
 * ending or being added, game end and errors.
 */
namespace BravoNor.Game
{
    public enum PvpEvent
    {
        StartMulligans,
        StartGame,
        OpponentMulligan,
        PlayerMulligan,
        SentPlayerMulligan,
        MulliganTimerComplete,
        WaitForOpponentDelayComplete,
        TurnEnded,
        OpponentTurnTimerComplete,
        GameEnded,
        ErrorOccurred,
        NewTimerAdded,
        TimerWillEnd
    }
}
