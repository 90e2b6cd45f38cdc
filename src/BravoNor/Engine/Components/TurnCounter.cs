/*
 * A component that holds a single turn count. The count is zero after pooling and is copied by
 * value.
 */
namespace BravoNor.Engine.Components
{
	public class TurnCounter : Component, Poolable, DeepCopyable
	{
		public int Count;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			Count = 0;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			Count = ((TurnCounter)source).Count;
		}
	}
}
