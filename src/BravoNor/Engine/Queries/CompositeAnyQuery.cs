namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches when at least one child matches; with no children it matches nothing.
    /// </summary>
    public class CompositeAnyQuery : CompositeQuery
    {
        public override bool Matches(Entity entity, EntityQueryContext context)
        {
            for (int i = 0; i < Queries.Count; i++)
            {
                if (Queries[i].Matches(entity, context))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
