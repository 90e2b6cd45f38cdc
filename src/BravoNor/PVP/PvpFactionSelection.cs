/*
 * Shared holder for the chosen faction, written by the faction-select mediator.
 */
using BravoNor.Engine;

namespace BravoNor.PVP
{
    public class PvpFactionSelection
    {
        public FactionType SelectedFaction { get; set; }
    }
}
