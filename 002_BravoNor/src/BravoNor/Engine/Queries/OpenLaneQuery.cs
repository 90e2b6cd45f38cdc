using System;

namespace BravoNor.Engine.Queries
{

/// <summary>
/// PlayerFactionType null means the global queue is checked; set it to check that faction's queue
/// instead.
/// </summary>
public sealed class OpenLaneQuery : Query
{
    /// <summary>
    /// If null, then the global queue is checked. Otherwise, the queue for the faction is checked.
    /// </summary>
    public Type PlayerFactionType { get; set; }

    /// <summary>
    /// Allow teamup cards to shove warriors from the same faction.
    /// </summary>
    public bool IsForTeamupCard { get; set; } = false;
}
}
