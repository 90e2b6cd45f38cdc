/*
 * One scripted play: a card guid and the lane index it goes to.
 */
namespace BravoNor.Core.Data
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class ScriptedPlayEventConfig
    {
        public int CardGuid;
        public int LaneIndex;
    }
}
