using BravoNor.Engine;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Picks no entity: the provider of constraint types that act on none.
    /// </summary>
    public class NullContextEntityProvider : ContextEntityProvider
    {
        public Entity GetEntity(EntityQueryContext context)
        {
            return null;
        }
    }
}
