using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /*  Indicates to the client that the player has ended their turn, and the player can no longer control their hero
     *  card or the zombies that are on the board. The client is free to end its turn.
     *
     *  \ingroup effects
     */
    public class PlayerPhaseEndEffect : PhaseEffect<PlayerPhaseEndRecord>
    {
    }
}
