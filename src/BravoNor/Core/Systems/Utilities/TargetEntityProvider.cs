using BravoNor.Engine;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Picks the target entity of the query context.
    /// </summary>
    public class TargetEntityProvider : ContextEntityProvider
    {
        public Entity GetEntity(EntityQueryContext context)
        {
            return context.GetTargetEntity();
        }
    }
}
