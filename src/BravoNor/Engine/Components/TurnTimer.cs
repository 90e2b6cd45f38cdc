/*
 * A component that stores a start time as a long, with no unit fixed here. The value is 0 after
 * pooling and is copied by value.
 */
namespace BravoNor.Engine.Components
{
	public class TurnTimer : Component, Poolable, DeepCopyable
	{
		public long StartTime;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			StartTime = 0;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			StartTime = ((TurnTimer)source).StartTime;
		}
	}
}
