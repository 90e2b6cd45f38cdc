/*
 * Holds the settings of a card-creation effect and copies them onto a pooled CreateCardEffect when
 * the effect is built.
 */
using BravoNor.Engine.Effects;
namespace BravoNor.Engine.Components
{
	public class CreateCardEffectDescriptor : EffectDescriptor, Poolable, DeepCopyable
	{
		public int CardGuid = VirtualEntityIds.INVALID_ID;
		public bool ForceFaceDown;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			// Restores the same defaults as the field initializers, so a reused instance matches a
			// fresh one.
			CardGuid = VirtualEntityIds.INVALID_ID;
			ForceFaceDown = false;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			CardGuid = ((CreateCardEffectDescriptor)source).CardGuid;
			ForceFaceDown = ((CreateCardEffectDescriptor)source).ForceFaceDown;
		}

		public Effect ToEffect(InstanceManager instances, Entity effectEntity)
		{
			CreateCardEffect effect = instances.Acquire<CreateCardEffect>();
			effect.CardGuid = CardGuid;
			effect.ForceFaceDown = ForceFaceDown;
			return effect;
		}
	}
}
