/*
 * Lane positions; Any is set to -1 so that Front keeps 0 and Back 1.
 */
namespace BravoNor.Engine.Components
{
    public enum LaneOrder
    {
        Any = -1,
        Front,
        Back
    }
}
