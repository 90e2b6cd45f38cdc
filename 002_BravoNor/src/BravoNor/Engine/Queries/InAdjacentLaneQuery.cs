namespace BravoNor.Engine.Queries
{

public sealed class InAdjacentLaneQuery : Query
{
    /// <summary>
    /// Any is the first member, so a newly created query defaults to either side.
    /// </summary>
    public enum Direction
    {
        Any,

        Left,

        Right
    }

    public Direction Side { get; set; }
}
}
