/*
 * Supplies the context's effect entity exactly as GetEffectEntity returns it.
 */
using BravoNor.Engine;

namespace BravoNor.Core.Systems.Utilities
{
	public class EffectEntityProvider : ContextEntityProvider
	{
		public Entity GetEntity (EntityQueryContext context)
		{
			return context.GetEffectEntity();
		}
	}
}
