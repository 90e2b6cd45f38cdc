/*
 * Finds the source of the context's effect entity by looking up its EffectEntity SourceId in the
 * context. It returns null when there is no effect entity or no EffectEntity component.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems.Utilities
{
	public class EffectEntitySourceProvider : ContextEntityProvider
	{
		public Entity GetEntity (EntityQueryContext context)
		{
			Entity effectEntity = context.GetEffectEntity();
			return effectEntity == null ? null : GetSource(effectEntity, context);
		}

		private Entity GetSource (Entity entity, EntityQueryContext context)
		{
			EffectEntity effect = entity.GetComponent<EffectEntity>();
			return effect == null ? null : context.GetEntity(effect.SourceId);
		}
	}
}
