/*
 * Phase effect bound to the zombie surprise phase start record type; it adds nothing else.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    public class SurprisePhaseStartEffect : PhaseEffect<ZombieSurprisePhaseStartRecord>
    {
    }
}
