/*
 * Builds a pooled query that matches entities lacking the "cheats" custom tag. It wraps a
 * CustomTagQuery for that tag inside a NotQuery, both taken from the InstanceManager.
 */
namespace BravoNor.Engine.Queries
{
    public class CheatCardQuery
    {
        public const string CHEATS_TAG = "cheats";

        public static EntityQuery Create(InstanceManager instances)
        {
            var not = instances.Acquire<NotQuery>(true);

            not.Query = CreateTagQuery(instances);

            return not;
        }

        private static CustomTagQuery CreateTagQuery(InstanceManager instances)
        {
            var query = instances.Acquire<CustomTagQuery>(true);
            query.Tag = CHEATS_TAG;

            return query;
        }
    }
}
