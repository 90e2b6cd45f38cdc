using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
	/// <summary>
	/// Shows an ability being taken from its target, in turn with the other
	/// animations; a target with no view shows nothing.
	/// </summary>
	public class AbilityRemovedRecordProcessor
	{
		[Inject]
		public EntityViewMapper EntityViewMapper { private get; set; }

		[Inject]
		public EffectAnimationQueue EffectAnimationQueue { private get; set; }

		[Inject]
		public EffectAnimationFactory EffectAnimationFactory { private get; set; }

		public virtual void ProcessRecord(AbilityRemovedRecord record)
		{
			var target = EntityViewMapper.GetViewObject<AbilityGrantableTarget>(record.GetEntityId(RecordKey.TargetId));
			if (target == null)
			{
				return;
			}
			var abilityType = record.GetValue(RecordKey.GrantableAbilityType, default(GrantableAbilityType));
			EffectAnimationQueue.AddAnimation(target.CreateAbilityRemovedAnimation(EffectAnimationFactory, abilityType));
		}
	}
}
