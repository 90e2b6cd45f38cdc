/*
 * States of the PvP match flow: play, the mulligan phases, each combination of waiting on the
 * server, the opponent and the timer during mulligans, opponent disconnection or reconnection,
 * game over and error.
 */
namespace BravoNor.Game
{
    public enum PvpState
    {
        Playing,
        Mulliganing,
        OpponentMulliganing,
        PlayerMulliganing,
        WaitingOnMulligansFromServer,
        WaitingOnMulligansFromServerAndOpponent,
        WaitingOnMulligansFromServerAndTimerIsUp,
        WaitingForOpponentToReconnect,
        WaitingOnMulligansFromServerAndOpponentAndTurnTimerComplete,
        OpponentDisconnected,
        GameOver,
        Error
    }
}
