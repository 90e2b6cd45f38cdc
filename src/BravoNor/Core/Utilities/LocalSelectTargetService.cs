/*
 * Checks that the play names at least one target and that each is in the current effect's valid
 * set. It then queues a select target effect that carries over the waiting choice's source, effect
 * entity and phase.
 */
using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Utilities
{
	/// <summary>
	/// Answers a target choice with the targets of the play, which must all be valid targets of
	/// the effect waiting on the choice.
	/// </summary>
	public class LocalSelectTargetService : LocalPlayService, SelectTargetService
	{
		[Inject]
		public TargetEntityFinder TargetFinder { protected get; set; }

		protected override ServiceFailure Validate(Play play)
		{
			ServiceFailure failure = ValidateBlockingEffect<ChooseTargetBlockingEffect>(play);
			if (failure != ServiceFailure.DidNotFail)
			{
				return failure;
			}
			if (!play.HasTargets())
			{
				return ServiceFailure.HasNoTarget;
			}
			PoolableList<int> validTargets = TargetFinder.FindValidTargetsFromCurrentEffect();
			// Every target is checked with no early exit, and one miss fails the whole play: with
			// valid targets 3 and 7, targets 3 and 9 give InvalidTarget. A repeated valid target
			// passes.
			bool allValid = true;
			foreach (int target in play.Targets)
			{
				allValid &= validTargets.Contains(target);
			}
			Instances.Return(validTargets);
			return allValid ? ServiceFailure.DidNotFail : ServiceFailure.InvalidTarget;
		}

		protected override void Apply(Play play)
		{
			var choice = (ChooseTargetBlockingEffect) GetBlockingEffect();
			var effect = Instances.Acquire<SelectTargetEffect>();
			effect.PlayerId = play.PlayerId;
			effect.SourceId = choice.SourceId;
			effect.EffectEntityId = choice.EffectEntityId;
			effect.Phase = choice.Phase;
			// The play's order in the target location becomes the selection's order in the lane.
			effect.OrderInLane = play.OrderInTargetLocation;
			foreach (int target in play.Targets)
			{
				effect.AddTarget(target);
			}
			Interrupt(effect);
		}
	}
}
