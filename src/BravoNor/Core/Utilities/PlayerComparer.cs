/*
 * Builds one query context from the effect and reuses it for each candidate player, changing only
 * its self id. It stops at the first player the query matches.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Matches when a player of the faction (any player for All) satisfies the query, judged in
    /// the effect's context with that player as self.
    /// </summary>
    public class PlayerComparer : EffectComparer
    {
        private readonly FactionType Faction;
        private readonly EntityQuery Query;
        private readonly PlayerEntityFinder Finder;
        private readonly InstanceManager Instances;

        public PlayerComparer(FactionType faction, EntityQuery query, PlayerEntityFinder finder, InstanceManager instances)
        {
            Faction = faction;
            Query = query;
            Finder = finder;
            Instances = instances;
        }

        public bool Matches(Effect effect)
        {
            // All takes every player, and any other faction only that faction's players; with no
            // players the result is false.
            var players = Faction == FactionType.All ? Finder.FindPlayerEntities() : Finder.FindPlayerEntitiesOfFaction(Faction);
            EntityQueryContext context = effect.ToEntityQueryContext(Instances);
            // The finally block returns the pooled context on every exit, including the early true
            // and an exception thrown by the query.
            try
            {
                foreach (Entity player in players)
                {
                    context.SelfId = player.Id;
                    if (Query.Matches(player, context))
                    {
                        return true;
                    }
                }
                return false;
            }
            finally
            {
                Instances.Return(context);
            }
        }
    }
}
