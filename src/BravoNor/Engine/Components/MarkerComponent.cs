namespace BravoNor.Engine.Components
{
	/// <summary>
	/// A component that has no data but which is a marker for an entity. When it's present, the entity has a special designation.
	/// </summary>
	public class MarkerComponent : Component, Poolable, DeepCopyable
	{
		public void HandleReturnToPool(InstanceManager instanceManager)
		{
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
		}
	}
}
