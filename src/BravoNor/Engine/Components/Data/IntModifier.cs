/*
 * A pooled, copyable integer modifier that holds a group id, an original and an additive amount, a
 * duration and an activation time. ModifiableInt keeps lists of these and clones them field by
 * field.
 */
using BravoNor.Engine.Effects;
namespace BravoNor.Engine.Components.Data
{

	public class IntModifier : Poolable,DeepCopyable
	{
		public string GroupId;
		public int OriginalAmount;
		public int AdditiveAmount;
		public EffectDuration Duration;
		public ActivationTime ActivationTime;

		/// <summary>
		/// Restores the defaults of a fresh pooled instance: no group, both amounts zero, Permanent
		/// duration and Immediate activation.
		/// </summary>
		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			GroupId = null;
			OriginalAmount = 0;
			AdditiveAmount = 0;
			Duration = EffectDuration.Permanent;
			ActivationTime = ActivationTime.Immediate;
		}

		/// <summary>
		/// The source must be an IntModifier, or the cast throws InvalidCastException. Every field
		/// is copied, and the string is shared because strings are immutable.
		/// </summary>
		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			IntModifier modifierSource = (IntModifier)source;
			GroupId = modifierSource.GroupId;
			OriginalAmount = modifierSource.OriginalAmount;
			AdditiveAmount = modifierSource.AdditiveAmount;
			Duration = modifierSource.Duration;
			ActivationTime = modifierSource.ActivationTime;
		}
	}
}
