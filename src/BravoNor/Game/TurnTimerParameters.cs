/*
 * Flags carried on timer completion: whether the timer belonged to the local player and whether it
 * was for mulligans.
 */
namespace BravoNor.Game
{
    public struct TurnTimerParameters {
        public bool IsForLocalPlayer;
        public bool IsForMulligans;
    }
}
