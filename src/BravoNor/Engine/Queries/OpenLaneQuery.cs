using System.Collections.Generic;
using BravoNor.Engine.Components;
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

    /// <summary>
    /// Matches lanes a fighter can still be played into. Globally, a lane is open when it holds no
    /// fighter. For a faction, it is open when that faction's player has no fighter there, or one
    /// fighter that a teamup card may join (the card played or the fighter there has teamup).
    /// </summary>
    public override bool Matches(Entity entity, EntityQueryContext context)
    {
        var lane = entity.GetComponent<Lane>();
        if (lane == null)
        {
            return false;
        }
        if (PlayerFactionType == null)
        {
            return lane.GetNumTotalFighters() == 0;
        }
        List<int> fighters = lane.GetFightersForPlayer(FindPlayerId(context));
        if (fighters == null || fighters.Count == 0)
        {
            return true;
        }
        if (fighters.Count >= Teamup.MAX_TEAMUP_CARDS_PER_LANE)
        {
            return false;
        }
        if (IsForTeamupCard)
        {
            return true;
        }
        var fighter = context.GetEntity(fighters[0]);
        var teamup = fighter != null ? fighter.GetComponent<Teamup>() : null;
        return teamup != null && teamup.IsActive();
    }

    private int FindPlayerId(EntityQueryContext context)
    {
        foreach (Entity candidate in context.Model.GetAllEntities())
        {
            if (candidate.HasComponent<Player>() && candidate.HasComponent(PlayerFactionType))
            {
                return candidate.Id;
            }
        }
        return VirtualEntityIds.INVALID_ID;
    }
}
}
