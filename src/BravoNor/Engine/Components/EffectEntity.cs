/*
 * Records which entity an effect entity came from, and offers a static reader for that source id.
 */
namespace BravoNor.Engine.Components
{
	public class EffectEntity : Component, Poolable, DeepCopyable
	{
		public int SourceId = VirtualEntityIds.INVALID_ID;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			SourceId = VirtualEntityIds.INVALID_ID;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			SourceId = ((EffectEntity)source).SourceId;
		}

		public static int GetSource(Entity effectEntity)
		{
			// Expects effectEntity to carry an EffectEntity component.
			return effectEntity.GetComponent<EffectEntity>().SourceId;
		}
	}
}
