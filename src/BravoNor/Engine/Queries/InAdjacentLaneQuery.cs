using System;
using System.Collections.Generic;
using BravoNor.Engine.Components;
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

    public struct CombatOrderExtents
    {
        public int LeftMost;
        public int RightMost;
    }

    /// <summary>
    /// Matches entities standing in a lane next to the self's lanes on the side given by Side.
    /// </summary>
    public override bool Matches(Entity entity, EntityQueryContext context)
    {
        var laneElement = entity.GetComponent<LaneElement>();
        var locations = GetLocationIds(context.GetSelfEntity());
        if (laneElement == null || !HasLocations(locations))
        {
            return false;
        }
        var extents = GetCombatOrderExtents(context, locations);
        foreach (int laneId in laneElement.LaneIds)
        {
            var lane = context.GetEntity(laneId).GetComponent<Lane>();
            if (IsAdjacent(Side, lane.CombatOrderIndex, extents.LeftMost, extents.RightMost))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The lanes an entity stands in; a lane is its own location. Null when it has none.
    /// </summary>
    public static List<int> GetLocationIds(Entity entity)
    {
        if (entity == null)
        {
            return null;
        }
        if (entity.HasComponent<Lane>())
        {
            return new List<int> { entity.Id };
        }
        var laneElement = entity.GetComponent<LaneElement>();
        return laneElement != null ? laneElement.LaneIds : null;
    }

    public static bool HasLocations(List<int> locations)
    {
        return locations != null && locations.Count > 0;
    }

    /// <summary>
    /// The lowest and highest combat order index among the given lanes.
    /// </summary>
    public static CombatOrderExtents GetCombatOrderExtents(EntityQueryContext context, List<int> locations)
    {
        var extents = new CombatOrderExtents { LeftMost = int.MaxValue, RightMost = int.MinValue };
        foreach (int laneId in locations)
        {
            int index = context.GetEntity(laneId).GetComponent<Lane>().CombatOrderIndex;
            extents.LeftMost = Math.Min(extents.LeftMost, index);
            extents.RightMost = Math.Max(extents.RightMost, index);
        }
        return extents;
    }

    /// <summary>
    /// Left is the index just below leftMost, Right the one just above rightMost, Any either.
    /// </summary>
    public static bool IsAdjacent(Direction side, int index, int leftMost, int rightMost)
    {
        bool left = index == leftMost - 1;
        bool right = index == rightMost + 1;
        switch (side)
        {
            case Direction.Left:
                return left;
            case Direction.Right:
                return right;
            default:
                return left || right;
        }
    }
}
}
