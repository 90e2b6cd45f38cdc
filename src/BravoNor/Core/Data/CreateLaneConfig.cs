/*
 * Game event config describing a lane by turn number, lane index, lane type and asset id; it has
 * no trigger or dismiss config.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Data
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class CreateLaneConfig : GameEventConfig
    {
        public int TurnNumber;
        public int LaneIndex;
        public LaneType LaneType;
        public string AssetId;
    }
}
