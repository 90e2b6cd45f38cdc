/*
 * Kinds of play, each with an explicit number from None at 0 up to HorribleFailure at 13, so a new
 * kind takes 14.
 */
namespace BravoNor.Engine.Dtos
{
    // NEVER CHANGE VALUE ASSIGNMENTS, ONLY ADD NEW ONES

    public enum PlayType
    {
        None = 0,

        EndMainPhase = 1,

        EndSurprisePhase = 2,

        PlayCard = 3,

        Mulligan = 4,

        EndMulligan = 5,

        SelectTarget = 6,

        SelectRandomTarget = 7,

        Concede = 8,

        StartGame = 9,

        ForceEndTurn = 10,

        KeepSuperBlock = 11,

        PlaySuperBlock = 12,

        HorribleFailure = 13
    }
}
