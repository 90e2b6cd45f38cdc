/*
 * Holds how many cards to draw and copies that count onto a pooled DrawCardAbilityEffect when the
 * effect is built.
 */
using BravoNor.Engine.Effects;
namespace BravoNor.Engine.Components
{
	public class DrawCardEffectDescriptor : EffectDescriptor
	{
		public int DrawAmount = 0;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			// Reset matches the field initializer, so pooled and new instances start out equal.
			DrawAmount = 0;
		}

		public Effect ToEffect(InstanceManager instances, Entity effectEntity)
		{
			DrawCardAbilityEffect effect = instances.Acquire<DrawCardAbilityEffect>();
			effect.DrawAmount = DrawAmount;
			return effect;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			DrawAmount = ((DrawCardEffectDescriptor)source).DrawAmount;
		}
	}
}
