namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches when every child matches; with no children it matches everything.
    /// </summary>
    public class CompositeAllQuery : CompositeQuery
    {
        public override bool Matches(Entity entity, EntityQueryContext context)
        {
            for (int i = 0; i < Queries.Count; i++)
            {
                if (!Queries[i].Matches(entity, context))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
