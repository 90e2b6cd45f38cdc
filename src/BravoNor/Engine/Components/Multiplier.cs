/*
 * Abstract base holding an integer Divider that defaults to 1, with virtual pool reset and deep
 * copy so subclasses can add their own fields.
 */
namespace BravoNor.Engine.Components
{
	public abstract class Multiplier : Component, Poolable, DeepCopyable
	{
		public const int DEFAULT_DIVIDER = 1;
		public int Divider = DEFAULT_DIVIDER;

		public virtual void HandleReturnToPool(InstanceManager instanceManager)
		{
			Divider = DEFAULT_DIVIDER;
		}

		public virtual void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			Divider = ((Multiplier)source).Divider;
		}
	}
}
